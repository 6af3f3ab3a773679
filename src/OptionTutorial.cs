/*
 * Option sub-scene for replaying tutorials. Enter changes the scene, activates the tutorial list
 * UI and hooks its choice callback. Choosing a tutorial stores its table data and opens an
 * OK/Cancel box. OK starts the tutorial in TutorialManager, then, depending on its type, launches
 * an in-game match or loads the main menu scene.
 */
using UnityEngine;
using System;

public class OptionTutorial : OptionSubScene
{
	OptionTutorialUI ui;
	/// <summary>
	/// Kept from OnTutorial until OnStartTutorial, since the confirmation arrives later through the
	/// message box callback.
	/// </summary>
	TutorialInfoData data;
	public OptionTutorial(OptionScene root, bool bRootScene, bool bBackScene)
		:base(root, Type.tutorial, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		base.Enter();

		AppScene.Change ((int)sceneType);
		ui = sceneUI.ActiveUI (OptionSubScene.Type.tutorial) as OptionTutorialUI;
		ui.ontutorial = OnTutorial;
		ui.Apply();
	}

	public override void Exit()
	{
		sceneUI.InActiveUI (OptionSubScene.Type.tutorial);
		// Cleared so Refresh does nothing after exit.
		ui = null;

		base.Exit();
	}

	public void Refresh()
	{
		if (ui != null) 
		{
			ui.Apply();
		}
	}

	void OnTutorial(TutorialInfoTBL.TYPE type)
	{
		data = TutorialInfoTBL.GetData (type);
		// The message is string 992006 formatted with the tutorial's title.
		MessageBoxUI.Open (MsgType.OkCancel, OnStartTutorial, NotiType.Notification, null,
		                   Manage.Utility.GetStringFormat (992006, Manage.Utility.GetString (data.Title)));
	}

	void OnStartTutorial(MsgID id)
	{
		if (id == MsgID.Ok) 
		{
			Singleton<TutorialManager>.Inst.Start (data.type);

			switch (data.type) 
			{
				case TutorialInfoTBL.TYPE.InGame:
				{
					// The team's DH flag is passed to the tutorial match loader.
					TeamGroupData teamData = TeamGroupTBL.GetData( Singleton<UserBase>.Inst.TeamNo );
					if(data != null)
					{
						TutorialLoader.Start (Singleton<TutorialManager>.Inst.matchDataMgr, Singleton<UserBase>.Inst.TeamNo, teamData.teamIsWithDH);
					}
					break;
				}
				case TutorialInfoTBL.TYPE.Roaster:
				case TutorialInfoTBL.TYPE.Enchant:
				case TutorialInfoTBL.TYPE.Training:
				{
					AppScene.Load (SceneType.MainMenuScene, true);
					break;
				}
				// Other types are only started in the manager, without a scene change.
				default:
					break;
			}
		}
	}
}
