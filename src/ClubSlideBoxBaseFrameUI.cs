/*
 * Builds a sliding box on Awake by instantiating the ClubSlideBoxBaseFrameRC prefab under this
 * object and handing it the delegates set in the inspector. It drives the slide with a
 * TweenPosition. Title and close text are passed on to the instantiated box, and each finished
 * tween run is reported through onFinish.
 */
using UnityEngine;
using Manage;

public class ClubSlideBoxBaseFrameUI : MonoBehaviour
{
	ClubSlideBoxBaseFrameRC boxRC;

	[SerializeField]
	private TweenPosition tweenPos;

	[SerializeField]
	private EventDelegate onClose;

	[SerializeField]
	private EventDelegate onAction;

	[SerializeField]
	private EventDelegate onBgAction;

	[SerializeField]
	private int fromX;

	[SerializeField]
	private int endX;

	public System.Action onFinish;

	private void Awake()
	{
		Load();
	}

	private void Load()
	{
		// The null check keeps a repeated Load from instantiating a second box.
		if( null == boxRC )
		{
			GameObject box = Resources.Load( "BoxUI/ClubSlideBoxBaseFrameRC" ) as GameObject;
			boxRC = Instantiate( box ).GetComponent<ClubSlideBoxBaseFrameRC>();
			// Attaching comes before boxRC.Load because the box reads its parent's panel depth
			// during Load.
			GameObjectUtil.AttachObject( gameObject, boxRC.gameObject );
			boxRC.Load();
			boxRC.onClose = onClose;
			boxRC.onAction = onAction;
			boxRC.onBgAction = onBgAction;

			SetTween();
		}
	}

	private void SetTween()
	{
		if( null != tweenPos )
			EventDelegate.Add( tweenPos.onFinished, OnTweenFinish );
	}

	public void SetTitle(int title)
	{
		SetTitle( Utility.GetString(title) );
	}

	public void SetTitle( string title )
	{
		if( null != boxRC )
		{
			boxRC.SetTitle( title );
		}
	}

	public void SetLabelClose( int title )
	{
		SetLabelClose( Utility.GetString( title ) );
	}

	public void SetLabelClose( string title )
	{
		if( null != boxRC )
		{
			boxRC.SetLabelClose( title );
		}
	}

	public void StartTween()
	{
		tweenPos.PlayForward();
	}

	public void StopTween()
	{
		tweenPos.PlayReverse();
	}

	public void OnTweenFinish()
	{
		if( null != onFinish )
			onFinish();
	}

	public bool IsEndTween()
	{
		// With no box instantiated, the tween counts as ended.
		if( null == boxRC )
			return true;

		return boxRC.transform.localPosition.x == endX;
	}
}
