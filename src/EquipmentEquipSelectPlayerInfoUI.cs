/*
 * Shows the selected player's card, equipped slots, stat comparison and the detail view of one
 * equipment, and passes every button action on them to listeners as delegates carrying the
 * equipment. Apply refreshes all parts from a setInfo, while SetSelected refreshes only the stat
 * comparison and the detail view. Private On methods sit between the child views and the public
 * delegates, so child callbacks are wired in Init or in each Apply while listeners can be attached
 * at any time. Each of these methods does nothing when its delegate is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentEquipSelectPlayerInfoUI : UIBase
{
    [SerializeField] PlayerCardGroupUI uiPlayerCard;
    public System.Action<int> onPlayerEquip;

    [SerializeField] AddStatUnitUI uiAddStatUnits;

    [SerializeField] EquipSlotListUI uiEquipSlotList;
    public System.Action<EquipBase> onEquipExpUp;
    public System.Action<EquipBase> onEquipTranscend;
    public System.Action<EquipBase> onEquipDetail;
    public System.Action<EquipBase> onUnEquip;
    public System.Action<EquipBase> onEquipCancel;
    public System.Action<EquipBase> onEquipTuning;
    public System.Action<EquipType, EquipBase> onSelectEquip;

	[SerializeField] EquipDetailViewItemUI uiDetailViewItem;
	[SerializeField] UISprite sprite_Shihouette;
    
    /// <summary>
    /// Each entry is given its position in the array during Init.
    /// </summary>
    [SerializeField] EquipmentPlayerStatItemUI[] uiStatCompares;

    public override void Init()
    {
        base.Init();

        if (null != uiAddStatUnits)
        {
            uiAddStatUnits.Init();
        }

        if (null != uiDetailViewItem)
        {
            // The detail view's buttons are wired to the forwarding methods once here; its content
            // changes later through SetDeatilView.
            uiDetailViewItem.Init();
            uiDetailViewItem.onEquipExpUp = OnEquipExpUp;
			uiDetailViewItem.onEquipTranscend = OnEquipTranscend;
			uiDetailViewItem.onEquipDetail = OnEquipDetail;
			uiDetailViewItem.onUnEquip = OnUnEquip;
			uiDetailViewItem.onEquipCancel = OnEquipCancel;
            uiDetailViewItem.onEquipTuning = OnEquipTuning;
        }

        // uiPlayerCard is a serialized nested object rather than a component, so it is initialized
        // explicitly here.
        uiPlayerCard.Initialize();

        if (uiStatCompares != null)
        {
            int idx = 0;
            foreach (var uiStatCompare in uiStatCompares)
            {
                uiStatCompare.Initialize(idx++);
            }
        }
    }

    public void Apply(PlayerEquipManage.SetInfo setInfo)
    {
        // SetEquipInfos and SetPlayerSilhouette read setInfo.selPlayer directly, so setInfo must
        // not be null.
        SetPlayerBase(setInfo);
		SetEquipInfos(setInfo.selPlayer);
        SetPlayerSilhouette(setInfo.selPlayer);
        SetPlayerStat(setInfo);
        SetDeatilView(setInfo);
    }

    public void SetSelected(PlayerEquipManage.SetInfo setInfo)
    {
        SetPlayerStat(setInfo);
        SetDeatilView(setInfo);
    }

    public void SetActiveEquipSlotList(bool active)
    {
        uiEquipSlotList.SetActive(active);
    }

    void OnClickPlayerEquip(int itemID)
    {
        if (onPlayerEquip != null)
        {
            onPlayerEquip(itemID);
        }
    }

    void OnEquipExpUp(EquipBase equipBase)
    {
        if (null != onEquipExpUp)
        {
            onEquipExpUp(equipBase);
        }
    }

    void OnEquipTranscend(EquipBase equipBase)
    {
        if (null != onEquipTranscend)
        {
            onEquipTranscend(equipBase);
        }
    }

    void OnEquipDetail(EquipBase equipBase)
    {
        if (null != onEquipDetail)
        {
            onEquipDetail(equipBase);
        }
    }

    void OnUnEquip(EquipBase equipBase)
    {
        if (null != onUnEquip)
        {
            onUnEquip(equipBase);
        }
    }

    void OnEquipCancel(EquipBase equipBase)
    {
        if (null != onEquipCancel)
        {
            onEquipCancel(equipBase);
        }
    }

    void OnEquipTuning(EquipBase equipBase)
    {
        if (null != onEquipTuning)
        {
            onEquipTuning(equipBase);
        }
    }

    void OnSelectEquip(EquipType equipType, EquipBase equipBase)
    {
        if (null != onSelectEquip)
        {
            onSelectEquip(equipType, equipBase);
        }
    }

    void SetPlayerBase(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != setInfo && null != setInfo.selPlayer && null != uiPlayerCard)
        {
            uiPlayerCard.Apply(setInfo.selPlayer);
        }
    }

    void SetPlayerStat(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != uiAddStatUnits)
        {
            uiAddStatUnits.Apply(setInfo);
        }

        if (uiStatCompares != null)
        {
            foreach (var uiStatCompare in uiStatCompares)
            {
                // Every compare entry gets the same player and the equipment in changeSrcEquip.
                uiStatCompare.Apply(setInfo.selPlayer, setInfo.changeSrcEquip);
            }
        }
    }

    void SetEquipInfos(PlayerBase player, ItemData itemData = null)
    {
        // The slot buttons are wired again on every call, to the same forwarding methods the
        // detail view uses.
        uiEquipSlotList.Apply(player, OnEquipExpUp, OnEquipTranscend, OnEquipTuning, OnUnEquip, OnSelectEquip);
    }

    void SetPlayerSilhouette(PlayerBase player)
    {
        if (player != null)
        {
            UIUtil.SetSprite(sprite_Shihouette, player.isPitcher ? "TM_Playerpitcher" : "TM_Playerbatter");
        }
    }

    void SetDeatilView(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != uiDetailViewItem)
        {
            // The detail view is hidden unless isEquipModeItem is set, but it receives
            // equipModeEQBase either way.
            uiDetailViewItem.SetActive(setInfo.isEquipModeItem);
            uiDetailViewItem.Apply(setInfo.equipModeEQBase);
        }
    }

    /// <summary>
    /// Builds a six-slot array of item units in which slot i holds the first equipment in the
    /// player's list whose table type matches i. Slots without a match stay null. If two items
    /// match slot 2, the earlier one in the list wins, because later matches find the entry already
    /// filled.
    /// </summary>
    ItemUnitEx[] GetItemUnitList(PlayerBase playerBase)
    {
        List<EquipUnit> equipList = playerBase.GetEquipList();
        ItemUnitEx[] itemUnits = new ItemUnitEx[6];
        System.Array.Clear(itemUnits, 0, 6);
        if (0 >= equipList.Count)
        {
            return itemUnits;
        }
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < equipList.Count; j++)
            {
                if (EquipListTBL.IsMatchType(i, equipList[j].equipData.uniqueID) && itemUnits[i] == null)
                {
                    itemUnits[i] = equipList[j].itemUnit;
                }
            }
        }
        return itemUnits;
    }

    /// <summary>
    /// Serialized holder for the player card area. Initialize loads the DualCardItem prefab under
    /// playerCardRoot only once, and Apply ignores a null player.
    /// </summary>
    [System.Serializable]
    public class PlayerCardGroupUI
    {
        [SerializeField] GameObject root;
        [SerializeField] GameObject playerCardRoot;
        DualCardItem uiPlayerCard;

        public void Initialize()
        {
            if (null == uiPlayerCard)
            {
                uiPlayerCard = UIUtil.GetPrefab<DualCardItem>(playerCardRoot, new UIResc("PlayerCard/DualCardItem"));
            }
        }

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        public void Apply(PlayerBase pb)
        {
            if (null == pb)
            {
                return;
            }

            if (null != uiPlayerCard)
            {
                uiPlayerCard.Apply(pb);
            }
        }
    }

    [System.Serializable]
    public class EquipSlotListUI
    {
        [SerializeField] GameObject root;
        [SerializeField] PlayerEquipSlotListItemUI[] uiEquipInfoItems;

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        /// <summary>
        /// Pairs slot views with equipment through a counter that advances only for non-null views,
        /// so a null entry shifts every later view up one slot. The six-entry array supports at
        /// most six non-null views.
        /// </summary>
        public void Apply(PlayerBase player, System.Action<EquipBase> onEquipExpUp, System.Action<EquipBase> onEquipTranscend,
                          System.Action<EquipBase> onEquipTuning, System.Action<EquipBase> onEquipUnEquip, System.Action<EquipType, EquipBase> onSelectEquip)
        {
            if (null == player)
            {
                return;
            }

            if (null != uiEquipInfoItems && 0 < uiEquipInfoItems.Length)
            {
                int idx = 0;

                EquipUnit[] equipSortData = GetEquipUnitList(player);

                foreach (var uiEquipInfo in uiEquipInfoItems)
                {
                    if (null != uiEquipInfo)
                    {
                        // Each slot view receives its slot index and the player's role before its
                        // equipment is applied.
                        uiEquipInfo.Initialize(idx, player.isPitcher);
                        uiEquipInfo.Apply(equipSortData[idx]);
                        uiEquipInfo.onClickExpUp = onEquipExpUp;
                        uiEquipInfo.onClickTranscend = onEquipTranscend;
                        uiEquipInfo.onClickTuning = onEquipTuning;
                        uiEquipInfo.onClickUnEquip = onEquipUnEquip;
                        uiEquipInfo.onSelectEquip = onSelectEquip;
                        idx++;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same slot matching as GetItemUnitList but keeps the EquipUnit itself; for a
        /// player with no equipment, all six entries are null.
        /// </summary>
        EquipUnit[] GetEquipUnitList(PlayerBase playerBase)
        {
            List<EquipUnit> equipList = playerBase.GetEquipList();
            EquipUnit[] itemUnits = new EquipUnit[6];
            System.Array.Clear(itemUnits, 0, 6);
            if (0 >= equipList.Count)
            {
                return itemUnits;
            }
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < equipList.Count; j++)
                {
                    if (EquipListTBL.IsMatchType(i, equipList[j].equipData.uniqueID) && itemUnits[i] == null)
                    {
                        itemUnits[i] = equipList[j];
                    }
                }
            }
            return itemUnits;
        }
    }
}
