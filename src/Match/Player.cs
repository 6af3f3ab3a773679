using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// One player of a match: the card (playerBase), his lineup slot, his match status and
	/// records, and - while he is on the field - his body (playerObject), animator parameters,
	/// parts and AI.
	/// </summary>
	public class Player
	{
		public const float StaminaMax = 100f;

		public Player(PlayerBase playerBase, bool bTool)
		{
			this.playerBase = playerBase;
			this.bTool = bTool;
			lineupData = new LineupData(playerBase);
			playerStatus = new PlayerStatus();
			recorder = new PlayerRecorder(playerBase);
			batterRec = recorder.batterRecord;
			pitcherRec = recorder.pitcherRecord;
			totalRec = recorder.totalBatter;
			skillCaster = new SkillCaster(this);
			StaminaValue = StaminaMax;
			isChangable = true;
			if (playerBase != null && playerBase.playerData != null)
				playerStatus.Init(this);
		}

		public static implicit operator PlayerBase(Player p) { return p != null ? p.playerBase : null; }

		public Player(Player source) : this(source.playerBase, source.bTool)
		{
			isHomeTeam = source.isHomeTeam;
			playerRole = source.playerRole;
		}

		#region card and lineup
		public PlayerBase		playerBase		{ get; private set; }
		/// <summary>The overall rating of the card as it plays in this match.</summary>
		public int				realOverall		{ get { return playerBase != null ? playerBase.overall : 0; } }
		public bool				bTool			{ get; private set; }
		public int				playerID		{ get { return playerBase != null ? playerBase.uniqueID : 0; } }
		public int				playerNo		{ get { return playerBase != null ? playerBase.playerNO : 0; } }
		public LineupData		lineupData		{ get; private set; }
		public int				batterIdx		{ get { return lineupData.batter_idx; } }
		public PlayerPosition	batterPos		{ get { return lineupData.batter_pos; } }
		public int				pitcherIdx		{ get { return lineupData.pitcher_idx; } }
		public PlayerPosition	pitcherPos		{ get { return lineupData.pitcher_pos; } }
		public int				slotIndex		{ get { return isLineupPitcher ? pitcherIdx : batterIdx; } }
		/// <summary>Where he plays now: the pitcher slot for pitchers, else his field position.</summary>
		public PlayerPosition	position		{ get { return isLineupPitcher ? pitcherPos : batterPos; } }
		public bool				isPitcher		{ get { return playerBase != null && playerBase.isPitcher; } }
		public bool				isLineupPitcher	{ get { return pitcherPos == PlayerPosition.SP || pitcherPos == PlayerPosition.P; } }
		/// <summary>A bench player: neither in the batting order (a bench batter's slot is past it) nor on the mound.</summary>
		public bool				isLineupSubPlayer { get { return (batterIdx < 0 || lineupData.IsSubPosition()) && !isLineupPitcher; } }
		/// <summary>False once he left the game; a player taken out may not come back.</summary>
		public bool				isChangable		{ get; set; }
		public bool				isHomeTeam		{ get; set; }
		public bool				isSkillLock		{ get; set; }
		public List<int>		setEquipIDs		{ get; set; }

		public void ResetLineupData()
		{
			lineupData = new LineupData(playerBase);
		}

		public bool IsInFielder()
		{
			PlayerPosition p = position;
			return p == PlayerPosition.FB || p == PlayerPosition.SB || p == PlayerPosition.TB || p == PlayerPosition.SS;
		}

		public void AddSkill(int skillUID, bool isSynergy)
		{
			skillCaster.Add(skillUID, isSynergy);
		}
		#endregion

		#region status and records
		public PlayerStatus		playerStatus	{ get; private set; }
		public PlayerRecorder	recorder		{ get; private set; }
		public BatterRecord		batterRec		{ get; private set; }
		public PitcherRecord	pitcherRec		{ get; private set; }
		public BatterRecord		totalRec		{ get; private set; }
		/// <summary>Season records shown beside the lineup.</summary>
		public IRecord			sBatterRec		{ get { return recorder.seasonBatter; } }
		public IRecord			sPitcherRec		{ get { return recorder.seasonPitcher; } }
		public SkillCaster		skillCaster		{ get; private set; }

		public float			StaminaValue	{ get; set; }
		public int				StaminaReduce	{ get; set; }
		public float			StaminaRate		{ get { return Mathf.Clamp01(StaminaValue / StaminaMax); } set { StaminaValue = Mathf.Clamp01(value) * StaminaMax; } }
		public int				pitchCount		{ get; private set; }

		public void IncPitchCount(int count = 1)
		{
			pitchCount += count;
		}

		/// <summary>True below the warning rate of the stamina table; percent is the stamina left.</summary>
		public bool IsShowPitcherStaminaWarning(out int percent)
		{
			percent = Mathf.RoundToInt(StaminaRate * 100f);
			return isPitcher && percent <= 30;
		}
		#endregion

		#region on the field
		public E_PLAYER_POSITION	playerRole		{ get; set; }
		public E_RUN_STATE			runState		{ get; set; }
		public GameObject			playerObject	{ get; private set; }
		public GameObject			playerRootDummy	{ get; private set; }
		public GameObject			playerThrowHand	{ get; private set; }
		public GameObject			playerShadow	{ get; private set; }
		public GameObject			playerShadowPJ	{ get; private set; }
		public GameObject			playerNameCard	{ get; set; }
		public GameObject			playerBody		{ get; set; }
		public int					hitParamID		{ get; set; }
		public bool					isLeftHand		{ get; private set; }
		public PlayerParameter		parameter		{ get; private set; }
		public PlayerParts			parts			{ get; set; }
		public PlayerAIAttack		aiAttack		{ get; set; }
		public DefenseAI			aiDefense		{ get; set; }

		public bool isBatter	{ get { return playerRole == E_PLAYER_POSITION.ePP_BATTER; } }
		public bool isRunner	{ get { return playerRole >= E_PLAYER_POSITION.ePP_RUNNER_1B && playerRole <= E_PLAYER_POSITION.ePP_RUNNER_3B; } }
		public bool isDefender	{ get { return playerRole >= E_PLAYER_POSITION.ePP_P && playerRole < E_PLAYER_POSITION.ePP_DEF_MAX; } }

		public void Initialize(GameObject goPlayer, E_PLAYER_POSITION ePosition, bool bLeftThrow)
		{
			playerObject = goPlayer;
			playerRole = ePosition;
			isLeftHand = bLeftThrow;
			runState = E_RUN_STATE.None;
			if (parameter == null)
				parameter = new PlayerParameter();
			if (parts == null)
				parts = new PlayerParts { player = this };
			// a batter or runner on the field has his attack AI (the runner manager gives the batter
			// and the runners of a play their own)
			if (aiAttack == null && (isBatter || isRunner))
				new PlayerAIAttack(this, AttackAIManager.BaseOf(ePosition));
			if (goPlayer != null)
			{
				parameter.animator = goPlayer.GetComponent<Animator>();
				Transform t = goPlayer.transform;
				playerRootDummy = FindChild(t, "Bip01") ?? goPlayer;
				playerThrowHand = FindChild(t, bLeftThrow ? "Bip01 L Hand" : "Bip01 R Hand") ?? goPlayer;
				playerShadow = FindChild(t, "Shadow") ?? new GameObject("Shadow");
				playerShadowPJ = FindChild(t, "ShadowPJ") ?? new GameObject("ShadowPJ");
				playerBody = FindChild(t, "Bip01 Spine") ?? goPlayer;
			}
		}

		static GameObject FindChild(Transform t, string name)
		{
			Transform c = t.Find(name);
			return c != null ? c.gameObject : null;
		}

		public void Reset()
		{
			runState = E_RUN_STATE.None;
			parameter.Clear();
		}

		/// <summary>He leaves the field: his object stays in the player manager's cache (by player ID)
		/// for his next role, so it is only hidden here, not destroyed.</summary>
		public void ClearObject()
		{
			if (playerObject != null)
				playerObject.SetActive(false);
			playerObject = null;
			playerRootDummy = playerThrowHand = playerShadow = playerShadowPJ = null;
			parameter = null;
			aiAttack = null;
			aiDefense = null;
		}

		/// <summary>Time from the start of the pitching motion to the ball leaving the hand (s).</summary>
		public const float PITCH_RELEASE_TIME = 0.6f;
		float pitchMotionTime = -1f;

		/// <summary>
		/// The pitching motion the throw flag starts: at its release frame the motion raises the
		/// throw event (the pitch leaves the hand), and the flag is taken back.
		/// </summary>
		public void Update()
		{
			UpdateBatterHit();
			string flag = E_PARAMETER_DEFENDER.bPitcherThrow.ToString();
			if (!parameter.GetParameterBOOL(flag)) { pitchMotionTime = -1f; return; }
			if (pitchMotionTime < 0f) pitchMotionTime = 0f;
			pitchMotionTime += Time.deltaTime;
			if (pitchMotionTime < PITCH_RELEASE_TIME) return;
			parameter.SetParameterBOOL(flag, false);
			pitchMotionTime = -1f;
			Instance.gameMgr.OnAnimatorEvent(AnimatorEventType.Throw, this);
		}

		float hitMotionTime = -1f;

		/// <summary>
		/// The batter's swing (or bunt) that meets the ball: at the contact frame of the hit motion
		/// it raises the hit event (the ball leaves the bat), once, and the flag is taken back.
		/// </summary>
		void UpdateBatterHit()
		{
			string flag = E_PARAMETER_ATTACKER.bHit.ToString();
			if (Instance.gameMgr == null || Instance.gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_BATTER) != this || !parameter.GetParameterBOOL(flag)) { hitMotionTime = -1f; return; }
			if (hitMotionTime < 0f) hitMotionTime = 0f;
			hitMotionTime += Time.deltaTime;
			if (hitMotionTime < Singleton<GameGlobal>.Inst.hitMotionTime) return;
			parameter.SetParameterBOOL(flag, false);
			hitMotionTime = -1f;
			Instance.gameMgr.OnAnimatorEvent(AnimatorEventType.Hit, this);
		}

		public void SetActive(bool active)
		{
			if (playerObject != null) playerObject.SetActive(active);
		}

		/// <summary>Where his feet are, on the ground.</summary>
		public Vector3 GetFootStepPos_YZero()
		{
			Vector3 p = GetPosition();
			p.y = 0f;
			return p;
		}

		public Vector3 GetPosition()
		{
			return playerObject != null ? playerObject.transform.position : Vector3.zero;
		}

		public void SetPosition(Vector3 position, bool updateShadow = true, bool lookForward = false)
		{
			if (playerObject == null) return;
			playerObject.transform.position = position;
			if (lookForward) playerObject.transform.rotation = Quaternion.identity;
		}

		public void LookAt(Vector3 target)
		{
			if (playerObject == null) return;
			Vector3 dir = target - playerObject.transform.position;
			dir.y = 0f;
			if (dir.sqrMagnitude > 0.0001f)
				playerObject.transform.rotation = Quaternion.LookRotation(dir);
		}

		readonly List<PlayerStateMachineBase> stateMachines = new List<PlayerStateMachineBase>();

		/// <summary>The state machine behaviour watching the path, made for this player the first time.</summary>
		public T FindStateMachine<T>(string path) where T : PlayerStateMachineBase, new()
		{
			foreach (PlayerStateMachineBase sm in stateMachines)
				if (sm is T && sm.m_szHashPath == path) return (T)sm;
			T made = new T();
			made.SetPlayer(this);
			stateMachines.Add(made);
			return made;
		}

		/// <summary>Puts the shadow under the player's feet.</summary>
		public void UpdateShadow()
		{
			if (playerShadow != null && playerObject != null)
				playerShadow.transform.position = GetFootStepPos_YZero();
		}

		/// <summary>Sets the player's root back on the ground where the motion left him (keepHeight: only x/z).</summary>
		public void RepositionFootStep(bool keepHeight = true)
		{
			if (playerObject == null || playerRootDummy == null || playerRootDummy == playerObject) return;
			Vector3 root = playerRootDummy.transform.position;
			Vector3 p = playerObject.transform.position;
			playerObject.transform.position = new Vector3(root.x, keepHeight ? p.y : 0f, root.z);
			UpdateShadow();
		}

		public void PlayAnimationState(string state)
		{
			if (parameter.animator != null) parameter.animator.Play(state);
		}
		#endregion
	}
}
