/*
 * One row in the friend relation lists. Apply stores the friend, draws name, team logo, nation and
 * team colour, and shows the buttons that fit the tab. Each button handler plays a sound and
 * passes the stored friend to the matching Action, which FriendRelationSceneUI sets.
 */
using System;
using UnityEngine;

public class FriendRelationListItem : UIDragScrollView
{
	[SerializeField]
	Unit.StringUIs		stringUIs			= null;
	[SerializeField]
	UILabel				label_name			= null;
	[SerializeField]
	UISprite			sprite_logo			= null;
	[SerializeField]
	UISprite			sprite_nation		= null;
	[SerializeField]
	UISprite			sprite_teamColor	= null;

	[SerializeField]
	UIButton			btn_Cancel			= null;
	[SerializeField]
	UIButton			btn_Accept			= null;
	[SerializeField]
	UIButton			btn_Delete			= null;
	[SerializeField]
	UIButton			btn_Request			= null;

	public	Action<FriendData>		onCancel	= null;
	public	Action<FriendData>		onAccept	= null;
	public	Action<FriendData>		onDelete	= null;
	public	Action<FriendData>		onRequest	= null;

	FriendData						data		= null;

	public void Awake()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 900082);
		Unit.StringUIs.SetLabel(stringUIs, 1, 961036);
		Unit.StringUIs.SetLabel(stringUIs, 2, 961035);
	}

	public void Apply(FriendData _data, FriendRelationSceneUI.Type type)
	{
		data		= _data;
		
		UIUtil.SetLabel(label_name, data.friendName);
		
		// The logo is set only if the team table has an entry for the team id derived from
		// friendTeamNo. Otherwise the sprite keeps whatever a pooled row showed from earlier use.
		TeamListData teamdata = TeamListTBL.GetData(Manage.Utility.GetTeamIDFromTeamNO(data.friendTeamNo));
		if(teamdata != null)
			UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(sprite_logo), teamdata.teamLogo_Temp01, true);
		
		// Nation flags are shown only for the CYVERA project; other projects hide the sprite.
		if(Config.project == Config.ProjectType.CYVERA)
			Manage.Utility.SetNationIcon(sprite_nation, data.nation, true);
		else
			sprite_nation.gameObject.SetActive(false);

		// All four buttons are hidden first so a reused row keeps none from its last tab. Then
		// Receive shows Accept and Delete, Recommend shows Request, and any other type shows
		// Cancel.
		btn_Cancel.gameObject.SetActive(false);
		btn_Accept.gameObject.SetActive(false);
		btn_Delete.gameObject.SetActive(false);
		btn_Request.gameObject.SetActive(false);

		if(type == FriendRelationSceneUI.Type.Receive)
		{
			btn_Accept.gameObject.SetActive(true);
			btn_Delete.gameObject.SetActive(true);
		}
		else if(type == FriendRelationSceneUI.Type.Recommend)
		{
			btn_Request.gameObject.SetActive(true);
		}
		else
		{
			btn_Cancel.gameObject.SetActive(true);
		}

		// friendTeamNo is narrowed to byte here, while the logo lookup above uses it without
		// conversion.
		sprite_teamColor.color = Manage.Utility.GetTeamSymbolColor((byte)data.friendTeamNo);

	}

	public void OnCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// Uses the friend stored by the last Apply; if called before Apply, it passes null.
		onCancel(data);
	}

	public void OnAccept()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onAccept(data);
	}

	public void OnDelete()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onDelete(data);
	}


	public void OnRequest()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		onRequest(data);
	}
}
