/*
 * Builds the uniform screen from two roster panels and one uniform list, and turns their events
 * into the scene's callbacks. A selection change in either panel or in the list reruns
 * OnCheckEquipEnable. The list's equip action gathers the qualifying rosters into a slot bitmask
 * and raises onEquipUniform.
 */
using System;
using UnityEngine;

public class TeamUniformSceneUI : UIManager
{
    #region field
    
    [SerializeField] private RosterUniformUI uiRosterA;
    [SerializeField] private RosterUniformUI uiRosterB;
    [SerializeField] private TeamUniformListUI uiUniforms;
    #endregion

    #region constructor, destructor

    public TeamUniformSceneUI() { }

    #endregion

    #region UIManager

    public override void Init()
    {
        // The slot count is reserved before base.Init, and the three Adds fill indexes 0 to 2.
        NewBases(3);

        base.Init();

        Add<RosterUniformUI>(0, uiRosterA.gameObject, gameObject, true, false);
        uiRosterA.onSelect = OnSelectRoster;
        uiRosterA.onUnEquip = UnEquipUniform;
        uiRosterA.onEndItem = OnExpireUniform;

        Add<RosterUniformUI>(1, uiRosterB.gameObject, gameObject, true, false);
        uiRosterB.onSelect = OnSelectRoster;
        uiRosterB.onUnEquip = UnEquipUniform;
        uiRosterB.onEndItem = OnExpireUniform;

        Add<TeamUniformListUI>(2, uiUniforms.gameObject, gameObject, true, false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        SetRosterUI();
        SetUniformUI();
    }

    public void Refresh()
    {
        Apply();
    }
    #endregion

    #region inner method

    private void SetRosterUI()
    {
        // The second argument is true when the roster isn't valid; panel A always shows the
        // default roster number and panel B the max one.
        uiRosterA.Apply(Roster.defRosterNo, !Singleton<RosterManager>.Inst.IsValidRoster(Roster.defRosterNo));
        uiRosterB.Apply(Roster.maxRosterNo, !Singleton<RosterManager>.Inst.IsValidRoster(Roster.maxRosterNo));
    }

    private void SetUniformUI()
    {
        uiUniforms.Apply(OnSelectUniform, OnDeleteUniform, OnEquipUniform, OnExpireUniform);
    }

    private void OnCheckEquipEnable()
    {
        bool enable = false;

        int invenID = uiUniforms.uSelectedInvenID;
        // Enabled only when a uniform is picked (id above 0) and a panel is selected, in use and
        // holding a different uniform.
        if (0 < invenID)
        {
            if (uiRosterA.isSelect && uiRosterA.isUsed && uiRosterA.invenID != invenID) enable = true;
            if (uiRosterB.isSelect && uiRosterB.isUsed && uiRosterB.invenID != invenID) enable = true;
        }

        uiUniforms.OnEquipEnable(enable);
    }
    #endregion

    #region event

    public System.Action<int> onDeleteUniform;
    public System.Action<int, int> unEquipUniform;
    public System.Action<Bit32Flag, int, bool> onEquipUniform;
    public System.Action<ItemData> onExpireUniform;

    private void OnSelectRoster()
    {
		OnCheckEquipEnable();
    }

    private void UnEquipUniform(int rosterNo, int invenID)
    {
        if (unEquipUniform != null) unEquipUniform(rosterNo, invenID);
    }

    private void OnSelectUniform()
    {
        OnCheckEquipEnable();
    }

    private void OnDeleteUniform(int invenID)
    {
        if (onDeleteUniform != null) onDeleteUniform(invenID);
    }

    private void OnEquipUniform(int invenID)
    {
        bool change = false;
        Bit32Flag xSlot = new Bit32Flag();
        // A roster qualifies by the same test as in OnCheckEquipEnable. Example: A holds 0 and B
        // holds 7, both selected and in use; equipping 5 sets both roster bits, and change is true
        // because B already had a uniform.
        if (uiRosterA.isSelect && uiRosterA.isUsed && uiRosterA.invenID != invenID)
        {
            if (0 < uiRosterA.invenID) change = true;
            xSlot.Active(uiRosterA.rosterNo);
        }
        if (uiRosterB.isSelect && uiRosterB.isUsed && uiRosterB.invenID != invenID)
        {
            if (0 < uiRosterB.invenID) change = true;
            xSlot.Active(uiRosterB.rosterNo);
        }

		// If no roster qualified, an empty mask is still passed on.
		if(onEquipUniform != null) onEquipUniform(xSlot, invenID, change);
    }

	private void OnExpireUniform(ItemData data)
	{
		if(onExpireUniform != null) onExpireUniform(data);
	}
    #endregion
}
