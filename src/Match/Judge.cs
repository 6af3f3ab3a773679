using UnityEngine;

namespace Match
{
	/// <summary>
	/// An umpire (home plate or a base): his body, his animator parameters and the call he
	/// signals - strike, ball, foul, hit, out or safe - for the turn result or the play at
	/// his base.
	/// </summary>
	public class Judge
	{
		public E_PLAYER_POSITION	position			{ get; private set; }
		public GameObject			playerObject		{ get; private set; }
		public PlayerParameter		parameter			{ get; private set; }
		public HeadLookController	HeadLookComponent	{ get; private set; }
		public Vector3				defaultPosition		{ get; private set; }
		public Quaternion			defaultRotation		{ get; private set; }
		/// <summary>The last call he made (out/safe at his base).</summary>
		public bool?				lastOut				{ get; private set; }

		public Judge()
		{
			parameter = new PlayerParameter();
		}

		public void Initialize(E_PLAYER_POSITION position, GameObject goPlayer, bool bLeft)
		{
			this.position = position;
			playerObject = goPlayer;
			if (goPlayer != null)
			{
				parameter.animator = goPlayer.GetComponent<Animator>();
				HeadLookComponent = goPlayer.GetComponent<HeadLookController>();
				if (HeadLookComponent == null) HeadLookComponent = goPlayer.AddComponent<HeadLookController>();
				defaultPosition = goPlayer.transform.position;
				defaultRotation = goPlayer.transform.rotation;
			}
		}

		public void SetDefaultPosition()
		{
			if (playerObject == null) return;
			playerObject.transform.position = defaultPosition;
			playerObject.transform.rotation = defaultRotation;
		}

		public void Reset()
		{
			Reset(true);
		}

		public void Reset(bool bPosition)
		{
			lastOut = null;
			parameter.Clear();
			if (bPosition) SetDefaultPosition();
		}

		static string P(E_PARAMETER_JUDGE p) { return p.ToString(); }

		/// <summary>The plate umpire's signal for the pitch.</summary>
		public void SetTurnResult(TurnResult result)
		{
			switch (result)
			{
				case TurnResult.Strike:		parameter.SetParameterTRIGGER(P(E_PARAMETER_JUDGE.tStrike)); break;
				case TurnResult.StrikeOut:	parameter.SetParameterTRIGGER(P(E_PARAMETER_JUDGE.tSO)); break;
				case TurnResult.Ball:
				case TurnResult.BaseOnBalls:
				case TurnResult.HitByPitch:	parameter.SetParameterTRIGGER(P(E_PARAMETER_JUDGE.tBall)); break;
				case TurnResult.Foul:		parameter.SetParameterTRIGGER(P(E_PARAMETER_JUDGE.tFoul)); break;
				case TurnResult.Out:		parameter.SetParameterTRIGGER(P(E_PARAMETER_JUDGE.tOut_Normal)); break;
				case TurnResult.Safe:		parameter.SetParameterTRIGGER(P(E_PARAMETER_JUDGE.tSafe_Normal)); break;
				default:					parameter.SetParameterTRIGGER(P(E_PARAMETER_JUDGE.tHit)); break;
			}
		}

		/// <summary>Out or safe at his base; a close play (compete) gets the dynamic signal.</summary>
		public void SetOut(bool bOut, bool isCompete)
		{
			lastOut = bOut;
			E_PARAMETER_JUDGE p = bOut ? (isCompete ? E_PARAMETER_JUDGE.tOut_Dynamic : E_PARAMETER_JUDGE.tOut_Normal)
										: (isCompete ? E_PARAMETER_JUDGE.tSafe_Dynamic : E_PARAMETER_JUDGE.tSafe_Normal);
			parameter.SetParameterTRIGGER(P(p));
		}

		public void Update()
		{
			if (HeadLookComponent != null && HeadLookComponent.enabled && playerObject != null)
			{
				Vector3 dir = HeadLookComponent.target - playerObject.transform.position;
				dir.y = 0f;
				if (dir.sqrMagnitude > 0.01f)
					playerObject.transform.rotation = Quaternion.Slerp(playerObject.transform.rotation, Quaternion.LookRotation(dir), Mathf.Clamp01(Time.deltaTime * 4f));
			}
		}
	}
}
