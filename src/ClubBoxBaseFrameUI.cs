/*
 * Owner side of the club box frame. On Awake it loads the frame prefab and copies the inspector
 * delegates, title and button mode onto it. When isUseTab is set, it also loads the tab prefab and
 * registers tab events and names by index. The title, button-name and tab methods resolve string
 * IDs through Manage.Utility.GetString and do nothing while the matching frame is missing.
 */
using UnityEngine;

public class ClubBoxBaseFrameUI : MonoBehaviour
{
	/// <summary>
	/// Selects which button group is visible: one group, two groups, or neither.
	/// </summary>
	public enum Mode
	{
		OneButton,			//< Event OK
		TwoButton,			//< Event OK, Cancel
		NotButton,
	};

	ClubBoxBaseFrameRC		boxRC;
	ClubBoxTabFrameRC		tabRC;

	[Header("BoxUI")]
	[SerializeField]	int			titleStringID;	
	[SerializeField]	EventDelegate onClose;	
	[SerializeField]	EventDelegate onOk;	
	[SerializeField]	EventDelegate onCancel;

	[Header("TabUI")]
	[SerializeField]	bool		isUseTab;
	[SerializeField]	int			tabCount;
	[SerializeField]	EventDelegate[]	onTabs;
	[SerializeField]	int[]		tabNameIDs;

	[SerializeField]	Mode		boxMode		=	Mode.TwoButton;

	private void Awake()
	{
		Load();
	}

	/// <summary>
	/// Delegates, title and mode are applied after boxRC.Load, because they need the children it
	/// finds.
	/// </summary>
	private void Load()
	{
		// Load BoxUI
		if (null == boxRC)
		{
			GameObject loadRC = (GameObject)Resources.Load("BoxUI/ClubBoxBaseFrameRC");
			boxRC	=	Instantiate(loadRC).GetComponent<ClubBoxBaseFrameRC>();
			GameObjectUtil.AttachObject(gameObject, boxRC.gameObject);
			boxRC.Load();

			boxRC.onClose			=	onClose;
			boxRC.onOk				=	onOk;
			boxRC.onCancel			=	onCancel;

			SetTitle( titleStringID );
			ChangeMode(boxMode);
		}

		// Load TabUI
		if (isUseTab && null == tabRC)
		{
			GameObject loadRC		=	( GameObject)Resources.Load("BoxUI/ClubBoxTabFrameRC");
			tabRC					=	Instantiate(loadRC).GetComponent< ClubBoxTabFrameRC >();
			GameObjectUtil.AttachObject(gameObject, tabRC.gameObject);
			// Tabs are created from tabCount, but the loops below run over each array's own
			// length, so those lengths should match the tab count.
			tabRC.Load( tabCount );
			
			if ( null != onTabs )
			{
				for ( int Count = 0 ; Count < onTabs.Length ; ++Count )
				{
					RegistTabEvent( Count , onTabs[ Count ] );
				}
			}

			if ( null != tabNameIDs )
			{
				for ( int Count = 0 ; Count < tabNameIDs.Length ; ++Count )
				{
					SetTabName( Count , tabNameIDs[ Count ] );
				}
			}			
		}
	}

	private void OnDestroy()
	{
		boxRC			=	null;
		tabRC			=	null;
	}

	public void ChangeMode(Mode mode)
	{
		// Calls made before Awake has loaded the frame are ignored.
		if ( null == boxRC ) return;

		switch (mode)
		{
		case Mode.OneButton:
			if (null != boxRC.go_OneBtnGroup) boxRC.go_OneBtnGroup.SetActive(true);
			if (null != boxRC.go_TwoBtnGroup) boxRC.go_TwoBtnGroup.SetActive(false);
			break;
		case Mode.TwoButton:
			if (null != boxRC.go_OneBtnGroup) boxRC.go_OneBtnGroup.SetActive(false);
			if (null != boxRC.go_TwoBtnGroup) boxRC.go_TwoBtnGroup.SetActive(true);
			break;
		// NotButton hides both groups and leaves only the close path.
		case Mode.NotButton:
			if (null != boxRC.go_OneBtnGroup) boxRC.go_OneBtnGroup.SetActive(false);
			if (null != boxRC.go_TwoBtnGroup) boxRC.go_TwoBtnGroup.SetActive(false);
			break;
		}
	}

	public void SetTitle( int titleNo )
	{
		SetTitle( Manage.Utility.GetString( titleNo ) );
	}

	public void SetTitle(string title)
	{
		if (null != boxRC && null != boxRC.label_Title)
		{
			UIUtil.SetLabel(boxRC.label_Title, title);
		}
	}

	public void SetOKButtonName( int nameNO)
	{
		SetOKButtonName(Manage.Utility.GetString(nameNO));
	}

	/// <summary>
	/// Both OK labels are written, so the name is correct whichever mode is shown.
	/// </summary>
	public void SetOKButtonName(string name)
	{
		if ( null != boxRC )
		{
			if ( null != boxRC.label_OKName_1 )
			{
				UIUtil.SetLabel(boxRC.label_OKName_1, name);
			}
			if ( null != boxRC.label_OKName_2 )
			{
				UIUtil.SetLabel(boxRC.label_OKName_2, name);
			}
		}
	}

	public void SetCancelButtonName( int nameNO)
	{
		SetCancelButtonName(Manage.Utility.GetString(nameNO));
	}

	public void SetCancelButtonName(string name)
	{
		if (null != boxRC && null != boxRC.label_CancelName)
		{
			UIUtil.SetLabel(boxRC.label_CancelName, name);
		}
	}

	public void SetTabName( int tabNo , int nameNo )
	{
		SetTabName( tabNo, Manage.Utility.GetString(nameNo));
	}

	public void SetTabName(int tabNo, string name)
	{
		if (null != tabRC )
		{
			tabRC.SetTabName( tabNo , name );
		}
	}

	public void RegistTabEvent( int tabNo, EventDelegate onTab )
	{
		if (null != tabRC )
		{
			tabRC.RegistEvent( tabNo , onTab );
		}
	}
		
	public void OnSelectTab( int tabNo , bool bSelect = true )
	{
		if(  null != tabRC)
		{
			tabRC.OnSelectTab( tabNo , bSelect );
		}
	}
}
