/*
 * Hosts the six team-creation sub-screens. Init reserves the UI slots and loads a fixed background
 * texture. ActiveUI and InActiveUI map each TeamCreateSubScene.Type to a fixed slot index 0–5 and
 * a prefab. Sub-scenes call ActiveUI on Enter to get their panel and InActiveUI on Exit to hide
 * it.
 */
using UnityEngine;

public class TeamCreateSceneUI : UIManager
{
	[SerializeField]
	private UITexture texture_SceneBG;

	public override void Init()
	{
		// The slot count matches the six indices used in ActiveUI and InActiveUI.
		this.NewBases(6);
		base.Init();
		Texture2D texture = Resources.Load(string.Format("TeamCreate/TextureBG/{0}", "TC_BG_01")) as Texture2D;
		UIUtil.SetTexture(this.texture_SceneBG, texture, false);
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Returns null for a type without a case. The slot index for a type here must match the index
	/// used for it in InActiveUI.
	/// </summary>
	public UIBase ActiveUI(TeamCreateSubScene.Type type)
	{
		switch (type)
		{
		case TeamCreateSubScene.Type.TeamSelect:
			// TeamSelect takes its prefab from AppResc instead of a path under TeamCreate/.
			return base.Active<TeamSelectUI>(0, new UIResc(AppResc.prefab_TeamSelectUI), base.gameObject, false, true);
		case TeamCreateSubScene.Type.TeamName:
			return base.Active<TeamNameSelectSceneUI>(1, new UIResc("TeamCreate/TeamNameSelectSceneUI"), base.gameObject, false, true);
		case TeamCreateSubScene.Type.PlayerSelect:
			return base.Active<PlayerSelectSceneUI>(2, new UIResc("TeamCreate/PlayerSelectSceneUI"), base.gameObject, false, true);
		case TeamCreateSubScene.Type.TeamStaff:
			return base.Active<TeamCreateStaffSceneUI>(3, new UIResc("TeamCreate/TeamCreateStaffSceneUI"), base.gameObject, false, true);
		case TeamCreateSubScene.Type.TeamNation:
			return base.Active<TeamNationSelectSceneUI>(4, new UIResc("TeamCreate/TeamNationSelectSceneUI"), base.gameObject, false, true);
		case TeamCreateSubScene.Type.Final:
			return base.Active<TeamCreateFinalSceneUI>(5, new UIResc("TeamCreate/TeamCreateFinalSceneUI"), base.gameObject, false, true);
		}
		return null;
	}

	/// <summary>
	/// A type without a case is ignored.
	/// </summary>
	public void InActiveUI(TeamCreateSubScene.Type type)
	{
		switch (type)
		{
		case TeamCreateSubScene.Type.TeamSelect:
			base.Inactive<TeamSelectUI>(0);
			break;
		case TeamCreateSubScene.Type.TeamName:
			base.Inactive<TeamNameSelectSceneUI>(1);
			break;
		case TeamCreateSubScene.Type.PlayerSelect:
			base.Inactive<PlayerSelectSceneUI>(2);
			break;
		case TeamCreateSubScene.Type.TeamStaff:
			base.Inactive<TeamCreateStaffSceneUI>(3);
			break;
		case TeamCreateSubScene.Type.TeamNation:
			base.Inactive<TeamNationSelectSceneUI>(4);
			break;
		case TeamCreateSubScene.Type.Final:
			base.Inactive<TeamCreateFinalSceneUI>(5);
			break;
		}
	}
}
