/*
 * Frame prefab part whose Load finds the title label, both button groups, both OK buttons, the
 * cancel button and their labels by child name. It then matches its panel depth to the nearest
 * parent panel. The OK, Cancel and Close handlers run whichever delegate the owner assigned, and
 * separate methods play the OK or cancel sound.
 */
using UnityEngine;

public class ClubBoxBaseFrameRC : MonoBehaviour
{
	/// <summary>
	/// Assigned by ClubBoxBaseFrameUI after Load; a null delegate makes its button do nothing.
	/// </summary>
	[HideInInspector] public EventDelegate	onClose;
	[HideInInspector] public EventDelegate	onOk;
	[HideInInspector] public EventDelegate	onCancel;

	[HideInInspector] public UILabel		label_Title;
	
	[HideInInspector] public GameObject		go_OneBtnGroup;
	[HideInInspector] public GameObject		go_TwoBtnGroup;

	[HideInInspector] public UIButton		button_OK_1;
	[HideInInspector] public UILabel		label_OKName_1;
	[HideInInspector] public UIButton		button_OK_2;
	[HideInInspector] public UILabel		label_OKName_2;
	[HideInInspector] public UIButton		button_Cancel;
	[HideInInspector] public UILabel		label_CancelName;

	public void Load()
	{
		label_Title			=	GameObjectUtil.FindChildComponentByName< UILabel >( transform, "Label_TItle" );
		
		go_OneBtnGroup		=	GameObjectUtil.FindChildByName( gameObject, "OneBtnGroup" );
		// Each button group has its own OK button and label, found under that group only; the
		// owner writes the same text to both labels.
		button_OK_1			=	GameObjectUtil.FindChildComponentByName< UIButton >( go_OneBtnGroup.transform, "Button_OK" );
		label_OKName_1		=	GameObjectUtil.FindChildComponentByName< UILabel >( button_OK_1 != null ? button_OK_1.transform : null, "Label_Text" );

		go_TwoBtnGroup		=	GameObjectUtil.FindChildByName( gameObject, "TwoBtnGroup" );
		button_OK_2			=	GameObjectUtil.FindChildComponentByName< UIButton >( go_TwoBtnGroup.transform, "Button_OK" );
		label_OKName_2		=	GameObjectUtil.FindChildComponentByName< UILabel >( button_OK_2 != null ? button_OK_2.transform : null, "Label_Text" );

		// Cancel is searched from the frame root, not inside a button group.
		button_Cancel		=	GameObjectUtil.FindChildComponentByName< UIButton >( transform, "Button_Cancel" );
		label_CancelName	=	GameObjectUtil.FindChildComponentByName< UILabel >( button_Cancel != null ? button_Cancel.transform : null, "Label_Text" );

		SetDepth();
	}

	/// <summary>
	/// The frame's panel copies the depth of the nearest parent panel, so it draws at the box's
	/// depth. It needs transform.parent to be set, which is why Load runs after the frame is
	/// attached.
	/// </summary>
	void SetDepth()
	{
		// Set Depth
		UIPanel panel		=	NGUITools.FindInParents<UIPanel> (transform.parent.gameObject);
		if (null != panel)
		{
			UIPanel panel2	=	gameObject.GetComponent<UIPanel>();
			if (null != panel2)
			{
				panel2.depth	=	panel.depth;
			}
		}
	}

	public void OnOK()
	{
		if( onOk != null ) onOk.Execute();
	}

	public void OnCancel()
	{
		if( onCancel != null ) onCancel.Execute();
	}

	public void OnClose()
	{
		if( onClose != null ) onClose.Execute();
	}

	public void OnOkSound()
	{
		AppSound.PlayUISound( UIEffectSound.Ok, true );
	}

	public void OnCancelSound()
	{
		AppSound.PlayUISound( UIEffectSound.Cancel, true );
	}
}
