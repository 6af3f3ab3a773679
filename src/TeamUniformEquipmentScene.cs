/*
 * Runs the team uniform sub-scene. Enter activates its UI, binds the UI's equip, unequip, delete
 * and expiry callbacks, and registers a refresh for when the shop closes; Exit undoes both. Each
 * equip, unequip or delete request first looks up the item, stores its ids in the tmp fields and
 * opens an OkCancel box. The MsgID overload of the same name then sends the matching protocol with
 * those stored values, so only the latest request of each kind is remembered. When an item
 * expires, its count is set to zero locally and the UI is refreshed.
 */
using Manage;
public class TeamUniformEquipmentScene : TeamManageSubScene, EquipManageScene.IRefresh
{
    private TeamUniformEquipmentSceneUI uniformSceneUI;

    private int tmpEquipInvenID;
    private int tmpUnEquipRosterNo;
    private int tmpUnEquipInvenID;
    private int tmpDeleteInvenID;
    /// <summary>
    /// These fields hold values between a prompt and its answer; tmpEquipSlot starts as an empty
    /// flag set.
    /// </summary>
    private Bit32Flag tmpEquipSlot = new Bit32Flag();

    public TeamUniformEquipmentScene(TeamManageScene root, bool bRootScene, bool bBackScene) : base(root, Type.TeamUniform, bRootScene, bBackScene)
    {
    }

    private ItemManager itemMgr
    {
        get
        {
            return Singleton<ItemManager>.Inst;
        }
    }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(TeamManageSubScene.Type.EquipManage));
        AppScene.Change((int)sceneType);

        uniformSceneUI = sceneUI.ActiveTeamUniformEquipmentSceneUI();

        if (null != uniformSceneUI)
        {
            // Apply runs before the callbacks are bound, so events raised during Apply do not
            // reach this scene.
            uniformSceneUI.Apply();
            uniformSceneUI.onEquipUniform = OnEquipUniform;
            uniformSceneUI.onExpireUniform = OnExpireUniform;
            uniformSceneUI.onUnEquipUniform = UnEquipUniform;
            uniformSceneUI.onDeleteUniform = OnDeleteUniform;
            uniformSceneUI.OnCloseBoxs();
        }

        // The refresh is registered under the key "UniformEquipment", which Exit removes. When the
        // shop closes, this scene is refreshed.
        RefreshUI.Register("UniformEquipment", RefreshType.Shop_Close, OnRefreshUniformEquipment);
    }

    public override void Exit()
    {

        if (null != uniformSceneUI)
        {
            // The reference is cleared before the UI is deactivated, so any later Refresh call
            // does nothing.
            uniformSceneUI = null;
            sceneUI.InactiveTeamUniformEquipmentSceneUI();
        }

        RefreshUI.Remove("UniformEquipment");
        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    public override void Adjust()
    {

    }

    public void Refresh()
    {
        if (uniformSceneUI != null)
        {
            uniformSceneUI.Refresh();
        }
    }

    private void OnEquipUniform(Bit32Flag xEquipSlot, int invenID, bool change)
    {
        ItemData data = null;
        // An unknown item id is ignored and no prompt is opened.
        if (itemMgr.GetItemByUniqueID(invenID, out data) == false)
        {
            return;
        }

        tmpEquipSlot = xEquipSlot;
        tmpEquipInvenID = invenID;

        UniformBuffData buffInfo = ManageUniformSpecTBL.GetBuffInfo(data.nItemEffValue);

        // change selects the prompt wording for replacing a worn uniform rather than filling an
        // empty slot.
        MessageBoxUI.Open(MsgType.OkCancel, OnEquipUniform, NotiType.Question,
            Utility.GetString(929001), Utility.GetStringFormat(change ? 929017 : 929016, buffInfo.GetName()));
    }

    private void OnEquipUniform(MsgID msgID)
    {
        if (msgID != MsgID.Ok)
        {
            return;
        }

        sceneProtocol.OnSend_R_EQUIP_UNIFORM(tmpEquipSlot, tmpEquipInvenID);
    }

    private void UnEquipUniform(int rosterNo, int invenID)
    {
        ItemData data = null;
        if (itemMgr.GetItemByUniqueID(invenID, out data) == false)
        {
            return;
        }

        // The item must already be flagged as equipped in this roster's slot.
        App.Utility.Assert(data.xEquipSlot[rosterNo]);
        tmpUnEquipRosterNo = rosterNo;
        tmpUnEquipInvenID = invenID;

        UniformBuffData buffInfo = ManageUniformSpecTBL.GetBuffInfo(data.nItemEffValue);

        MessageBoxUI.Open(MsgType.OkCancel, UnEquipUniform, NotiType.Question,
            Utility.GetString(929001), Utility.GetStringFormat(929016, Utility.GetString(929054)));
    }

    private void UnEquipUniform(MsgID msgID)
    {
        if (msgID != MsgID.Ok)
        {
            return;
        }

        sceneProtocol.OnSend_R_UNEQUIP_UNIFORM(tmpUnEquipRosterNo, tmpUnEquipInvenID);
    }

    private void OnDeleteUniform(int invenID)
    {
        ItemData data = null;
        if (itemMgr.GetItemByUniqueID(invenID, out data) == false)
        {
            return;
        }

        tmpDeleteInvenID = invenID;
        ItemTBLData itemTB = ItemTBL.GetData(data.nItemID);

        MessageBoxUI.Open(MsgType.OkCancel, OnDeleteUniform, NotiType.Question,
            Utility.GetString(929001), Utility.GetStringFormat(929019, Utility.GetString(itemTB.itemName)));
    }

    private void OnDeleteUniform(MsgID msgID)
    {
        if (msgID != MsgID.Ok)
        {
            return;
        }

        // Deletes a quantity of 1 of the stored item.
        sceneProtocol.OnSend_R_ITEM_DELETE(tmpDeleteInvenID, 1);
    }

    private void OnExpireUniform(ItemData data)
    {
        // Expects an item that has already expired. Its count is set to 0 locally and the UI is
        // redrawn.
        App.Utility.Assert(data.isExpire);

        itemMgr.ChangeItemCount(data.nUniqueID, 0);
        Refresh();
    }

    private void OnRefreshUniformEquipment()
    {
        Refresh();
    }
}
