/*
 * On Awake, instantiates the BoxBaseFrameRC prefab from Resources, attaches it under this object,
 * and registers the inspector CloseEvent as its close callback. It also applies the inspector
 * title ID.
 */
using UnityEngine;

public class BoxBaseFrameUI : MonoBehaviour
{
    [SerializeField]
	EventDelegate CloseEvent;

	[SerializeField]
	int titleStringID;

    private BoxBaseFrameRC BaseFrameRC;

	/// <summary>
	/// Reads the frame's label, so it is only valid after Awake has loaded the frame.
	/// </summary>
	public UILabel Title
	{
		get { return BaseFrameRC.Title; }
	}

	private void Awake()
	{
		Load();
	}

	private void Load()
	{
		if( BaseFrameRC == null )
		{
			GameObject loadRC = (GameObject)Resources.Load( "BoxUI/BoxBaseFrameRC" );
			BaseFrameRC = Instantiate( loadRC ).GetComponent< BoxBaseFrameRC >();
			GameObjectUtil.AttachObject( gameObject, BaseFrameRC.gameObject );
			BaseFrameRC.onClose.Add( CloseEvent );
			// Applies the inspector title; SetTitleStringID afterwards sets the label again.
			UIUtil.SetLabel( Title, titleStringID );
		}
	}

	/// <summary>
	/// Before the frame exists, only the ID is stored, and Load applies it later when Awake runs.
	/// </summary>
	public void SetTitleStringID( int stringID )
	{
		titleStringID		=	stringID;
		if( BaseFrameRC != null ) UIUtil.SetLabel( Title, titleStringID );
	}
	
	public void SetTitleString( string title)
	{
		UIUtil.SetLabel(BaseFrameRC.Title, title);

	}
	public void SetTitleString(int title)
	{
		UIUtil.SetLabel(BaseFrameRC.Title, title);
	}

}
