/*
 * On Awake, instantiates the large frame prefab, attaches it, runs its Load, and passes the
 * inspector close delegate and title on to it. It then matches this object's own panel depth to
 * its parent panel, just as the frame does for itself. The title setters pass through to the frame
 * and do nothing before it exists.
 */
using UnityEngine;

public class ClubBoxBaseLargeFrameUI : MonoBehaviour
{
	ClubBoxBaseLargeFrameRC		boxRC;
	
	[Header("BoxUI")]
	[SerializeField]	int			titleStringID;	
	[SerializeField]	EventDelegate onClose;	
	[SerializeField]	EventDelegate onOk;	
	[SerializeField]	EventDelegate onCancel;	

	private void Awake()
	{
		Load();
	}
	
	private void Load()
	{
		// Load BoxUI
		if( null == boxRC )
		{
			GameObject loadRC = (GameObject)Resources.Load("BoxUI/ClubBoxBaseLargeFrameRC");
			boxRC = Instantiate(loadRC).GetComponent<ClubBoxBaseLargeFrameRC>();
			GameObjectUtil.AttachObject(gameObject, boxRC.gameObject);
			boxRC.Load();

			boxRC.onClose = onClose;

			SetTitle( titleStringID );
			// This depth copy targets this object's panel, while boxRC.Load handled the frame's
			// panel.
			SetDepth();
		}
	}

	private void OnDestroy()
	{
		boxRC									=	null;
	}

	void SetDepth()
	{
		// Set Depth
		UIPanel panel = NGUITools.FindInParents<UIPanel>(transform.parent.gameObject);
		if (null != panel)
		{
			UIPanel panel2 = gameObject.GetComponent<UIPanel>();
			if (null != panel2)
			{
				panel2.depth = panel.depth;
			}
		}
	}

	public void SetTitle( int titleNo )
	{
		SetTitle( Manage.Utility.GetString( titleNo ) );
	}

	public void SetTitle(string title)
	{
		if (null != boxRC )
		{
			boxRC.SetTitle(title);
		}
	}
}
