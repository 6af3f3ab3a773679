/*
 * Runs the team-uniform sub-scene. On Enter it activates the uniform UI, hooks its delete,
 * unequip, equip and expire callbacks, and fills it; on Exit it unhooks them and releases the UI.
 * Each user action takes two steps. The first handler looks up the item, stores the ids in the tmp
 * fields and opens a confirmation box whose callback is the same-named MsgID overload. That
 * overload sends the stored ids only on Ok. Expiry skips the server and zeroes the item locally.
 */
using UnityEngine;

public class TeamUniformScene : TeamManageSubScene, EquipManageScene.IRefresh
{
	private TeamUniformSceneUI uiEquipScene = null;

	/// <summary>
	/// These hold only the latest pending request; a second request made before the box is answered
	/// overwrites them.
	/// </summary>
	private int tmpDeleteInvenID = 0;
	private int tmpUnEquipRosterNo = 0;
	private int tmpUnEquipInvenID = 0;
	private int tmpEquipInvenID = 0;
	private Bit32Flag tmpEquipSlot = new Bit32Flag();

	public TeamUniformScene(TeamManageScene root, bool bRootScene, bool bBackScene) : base(root, Type.TeamUniform, bRootScene, bBackScene) {}

	#region override

	private ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }

	public override void Enter()
	{
		base.Enter();

		// The bottom bar uses the equipment-management scene name, not this scene's.
		MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(Type.EquipManage));
		AppScene.Change((int)sceneType);
		
		uiEquipScene = sceneUI.ActiveTeamUniformUI();
		if (null != uiEquipScene)
		{
			uiEquipScene.onDeleteUniform = OnDeleteUniform;
			uiEquipScene.unEquipUniform = UnEquipUniform;
			uiEquipScene.onEquipUniform = OnEquipUniform;
			uiEquipScene.onExpireUniform = OnExpireUniform;
			
			uiEquipScene.Apply();
		}
	}

	public override void Exit()
	{
		// The callbacks are cleared before the UI is released, so the UI's null checks stop it
		// calling back into this scene.
		if (null != uiEquipScene)
		{
			uiEquipScene.onDeleteUniform = null;
			uiEquipScene.unEquipUniform = null;
			uiEquipScene.onEquipUniform = null;
			uiEquipScene.onExpireUniform = null;
			
			uiEquipScene = null;
			sceneUI.InactiveTeamUniformUI();
		}
		
		base.Exit();
	}

	public override bool OnBack() { return false; }

	public override void Adjust() {}

	#endregion

	#region Refresh

	public void Refresh()
	{
		if (null != uiEquipScene)
			uiEquipScene.Refresh();
	}

	#endregion

	#region event

	private void OnDeleteUniform(int invenID)
	{
		// If no item has this id, no box opens and nothing is stored.
		if (itemMgr.GetItemByUniqueID(invenID, out ItemData item))
		{
			tmpDeleteInvenID = invenID;
			ItemTBLData data = ItemTBL.GetData(item.nItemID);
			MessageBoxUI.Open(MsgType.OkCancel, OnDeleteUniform, NotiType.Question, Manage.Utility.GetString(929001), Manage.Utility.GetStringFormat(929019, Manage.Utility.GetString(data.itemName)));
		}
	}

	private void OnDeleteUniform(MsgID msgID)
	{
		if (msgID == MsgID.Ok)
			sceneProtocol.OnSend_R_ITEM_DELETE(tmpDeleteInvenID, 1);
	}

	private void UnEquipUniform(int rosterNo, int invenID)
	{
		if (itemMgr.GetItemByUniqueID(invenID, out ItemData data))
		{
			// The item must already hold the slot bit for this roster.
			App.Utility.Assert(data.xEquipSlot[rosterNo]);

			tmpUnEquipRosterNo = rosterNo;
			tmpUnEquipInvenID = invenID;
			UniformBuffData buff = ManageUniformSpecTBL.GetBuffInfo(data.nItemEffValue);
			MessageBoxUI.Open(MsgType.OkCancel, UnEquipUniform, NotiType.Question, Manage.Utility.GetString(929001), Manage.Utility.GetStringFormat(929018, buff.GetName()));
		}
	}

	private void UnEquipUniform(MsgID msgID)
	{
		if (msgID == MsgID.Ok)
			sceneProtocol.OnSend_R_UNEQUIP_UNIFORM(tmpUnEquipRosterNo, tmpUnEquipInvenID);
	}
	
	private void OnEquipUniform(Bit32Flag xEquipSlot, int invenID, bool change)
	{
		if (itemMgr.GetItemByUniqueID(invenID, out ItemData item))
		{
			tmpEquipSlot = xEquipSlot;
			tmpEquipInvenID = invenID;
			UniformBuffData buff = ManageUniformSpecTBL.GetBuffInfo(item.nItemEffValue);
			// change picks the replace wording instead of the plain equip wording.
			MessageBoxUI.Open(MsgType.OkCancel, OnEquipUniform, NotiType.Question, Manage.Utility.GetString(929001), Manage.Utility.GetStringFormat(change ? 929017 : 929016, buff.GetName()));
		}
	}

	private void OnEquipUniform(MsgID msgID)
	{
		if (msgID == MsgID.Ok)
			sceneProtocol.OnSend_R_EQUIP_UNIFORM(tmpEquipSlot, tmpEquipInvenID);
	}
	
	private void OnExpireUniform(ItemData data)
	{
		App.Utility.Assert(data.isExpire);
		itemMgr.ChangeItemCount(data.nUniqueID, 0);
		Refresh();
	}
	#endregion
}
