/*
 * Shows the transcend step for one piece of equipment. It displays the required materials with
 * owned counts, the current and next equipment with grade, main stat and tuning stats, the
 * success-rate text and the cost. Apply stores the target and fills each part in turn from lookup
 * tables. The materialItems list it builds is shared with the material description and with
 * OnClickTranscend, which turns it into the request handed to onTranscend. Init must run first so
 * the list exists and the material slots start hidden.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using static Net.GProtocol;
using Net;

public class EquipTranscendInfoUI : UIBase
{
	/// <summary>
	/// Receives the target equipment's unique ID and one entry per required material.
	/// </summary>
	public System.Action<int, List<TranscendItemInfo>> onTranscend;
    
    [SerializeField] private Unit.StringUIs stringUIs;
    
    //  강화 재료별 이미지와 개수
    [SerializeField] private Unit.ItemUnitUI[] materialItemList; // 강화 재료별 이미지 리스트
    /// <summary>
    /// Indexed in parallel with materialItemList and label_ItemCount, so index i in each array
    /// belongs to material i.
    /// </summary>
    [SerializeField] private UIToggle[] tog_ItemList;
    [SerializeField] private UILabel[] label_ItemCount; // 재료별 개수

    //  강화대상 (강화전 ==> 강화후)    
    [SerializeField] private UILabel   label_ItemName;  //  강화대상 이름
    [SerializeField] private UITexture texture_CurrEquipItem;   // 강화대상 이미지
    [SerializeField] private UISprite  sprite_CurrGradeIcon;  //  강화대상 강화 전 등급
    [SerializeField] private UILabel   label_CurrGradeStat; //  강화전 속성((추가능력치))
    [SerializeField] private UILabel   label_CurrGradeTuningStat;   //  강화 전 튜닝 능력치
    [SerializeField] private GameObject goCurrEffTuning;    //  강화전 튜닝일때 튜닝 이펙트

    [SerializeField] private UITexture texture_NextEquipItem;   //  강화대상 강화 후 이미지
    [SerializeField] private UISprite  sprite_NextGradeIcon;  //  강화대상 강화 후 등급
    [SerializeField] private UILabel   label_NextGradeStat;    //  강화 후 속성((추가능력치))    
    [SerializeField] private UILabel   label_NextGradeTuningStat;   //  강화 후 튜닝 능력치
    [SerializeField] private UISprite  sprite_Random;       //  강화 후 장비가 ? 물음표인 이미지 파일
    [SerializeField] private GameObject goNextEffTuning;    //  강화 후 튜닝일때 튜닝 이펙트

    [SerializeField] private UILabel label_RandomDesc;  //  강화후 랜덤 일때 설명문구.
    
    [SerializeField] private UILabel label_ProbResult;  //  강화 성공확률    
    
    [SerializeField] private UISprite  sprite_CostIcon; //  비용 아이콘
    [SerializeField] private UILabel   label_CostValue;  //  비용 결과 값

    [SerializeField] private UILabel   label_matItemName;   //재료 아이템 이름 표시
    [SerializeField] private UILabel   label_matItemGetDesc;    //재료 아이템 획득 정보 표시

    private EquipBase targetItemData;  // 강화 대상 아이템    

    /// <summary>
    /// Filled from the upgrade table for the target's grade and type, and null when that lookup
    /// returns null.
    /// </summary>
    private List<EquipPartsTranscendData> materialItems;   //필요 강화 재료들
        
    public override void Init()
	{
		base.Init();

        materialItems = new List<EquipPartsTranscendData>();

        // All slots start hidden, so slots that SetMaterialItemListInfo leaves unfilled never show
        // up.
        for (int i = 0; i < materialItemList.Length; i++)
        {
            materialItemList[i].SetActive(false);
        }

        SetStaticUI();
	}

    public override void Clear()
    {
        materialItems.Clear();
        base.Clear();
    }

    private void SetStaticUI()
    {
        // Fixed headings by slot index, set once in Init because they do not depend on the target.
        Unit.StringUIs.SetLabel(stringUIs, 0, 929189);  //  "강화 사항"
        Unit.StringUIs.SetLabel(stringUIs, 1, 929167);  //  "초월 사항"
        Unit.StringUIs.SetLabel(stringUIs, 2, 929168);  //  "초월 성공 확률"
        Unit.StringUIs.SetLabel(stringUIs, 3, 929169);  //  "초월비용"
    }

    public void Apply(EquipBase data)
    {
        // A null target leaves the previous contents on screen.
        if (data == null) return;

        targetItemData = data;

        // Built first because SetSelectedMatItemDesc(0) at the end reads the list.
        SetMaterialItemListInfo();

        SetTranscendItemInfo();

        SetProbInfo();

        SetCostInfo();
        
        SetSelectedMatItemDesc(0);
    }

    public void Refresh()
    {
    }

    private void SetMaterialItemListInfo()
    {
        materialItems = Equip.Utility.GetUpgradeMaterialItems(targetItemData.grade, targetItemData.equipType);
        // On a null list the slots keep their earlier state and none are hidden.
        if (materialItems == null) return;

        int index = 0;
        foreach (EquipPartsTranscendData itemData in materialItems)
        {
            SetItemInfo(index, itemData.itemID, itemData.itemCount);
            index++;
        }

        // Hides the slots past the last material; two materials with three slots fill slots 0 and
        // 1 and hide slot 2.
        for (; index < materialItemList.Length; index++)
        {
            materialItemList[index].SetActive(false);
        }
    }

    private void SetItemInfo(int index, int itemID, int itemCount)
    {
        materialItemList[index].SetActive(true);
        materialItemList[index].SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
        materialItemList[index].SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
        materialItemList[index].Apply(new ItemUnit(itemID, itemCount), false);

        // The owned count is the inventory stack for this item ID, or 0 when none is held.
        int curItemCount = 0;
        ItemData item = Singleton<ItemManager>.Inst.GetItemByItemID(itemID);
        if (item != null)
        {
            curItemCount = item.nStackCount;
        }

        UILabel label       = label_ItemCount[index];
        // GetComponentInChildren also checks the slot's own object, so the widget dimmed below may
        // be the slot itself.
        UIWidget uiWidget   = materialItemList[index].GetComponentInChildren<UIWidget>();
        
        // Without a count label or widget, the icon is still shown but the count text and alpha
        // are not updated.
        if (label == null || uiWidget == null)
        {
            return;
        }

        string countString  = string.Empty;
        float colorA        = 1.0f;

        // With 2 owned of 4 needed, the label reads "2/4" with the owned part in markup and the
        // icon dims to alpha 0.5; 4 or more owned gives a plain count at full alpha.
        if (curItemCount >= itemCount)
        {
            countString = string.Format("{0}/{1}", curItemCount, itemCount);
        }
        else
        {
            countString = string.Format("[c][CE0030]{0}[-][474C54]/{1}", curItemCount, itemCount);            
            colorA      = 0.5f;
        }

        UIUtil.SetLabel(label, countString);
        UIUtil.SetColor(uiWidget, colorA);
    }

    private void SetTranscendItemInfo()
    {
        SetItemIcon();
        SetGradeInfo();
    }

    private void SetItemIcon()
    {
        UIUtil.SetTexture(texture_CurrEquipItem, Manage.Utility.GetItemIcon(targetItemData.itemID));        
        UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(targetItemData.itemID));

        // Without a table row for the target, only the next-item picture is hidden; the random
        // sprite and description keep their earlier state.
        PlayerEquipData targetData = EquipListTBL.GetData(targetItemData.equipID);
        if (targetData == null)
        {
            UIUtil.SetActive(texture_NextEquipItem, false);
            return;
        }

        if (targetData.transcendItemID <= 0)    //  다음 강화가 없으므로
        {
            UIUtil.SetActive(sprite_Random, true);
            UIUtil.SetActive(texture_NextEquipItem, false);

            UIUtil.SetActive(label_RandomDesc, true);
            
            string grade = string.Empty;
            string cateogry = string.Empty;

            // The description names the next equipment's grade and category: grade 4 selects
            // string 929125 and any other grade selects 929193. If the next row is missing, both
            // parts stay empty and are still formatted into 929190.
            int nextUpgradeID = Equip.Utility.GetUpgradeNextEquipID(targetItemData.equipID);
            PlayerEquipData upgradeEquipData = EquipListTBL.GetData(nextUpgradeID);
            if (upgradeEquipData != null)
            {
                grade = (upgradeEquipData.grade == 4) ? Manage.Utility.GetString(929125) : Manage.Utility.GetString(929193);
                cateogry = Equip.Utility.GetCurFilterName(upgradeEquipData.enum_EquipType);
            }

            UIUtil.SetLabel(label_RandomDesc, Manage.Utility.GetStringFormat(929190, grade, cateogry));
        }
        else
        {
            UIUtil.SetActive(sprite_Random, false);
            UIUtil.SetActive(label_RandomDesc, false);
            
            // A fixed transcend result is shown by its own icon; if its item row is missing, the
            // picture keeps its earlier state.
            ItemTBLData itemData = Equip.Utility.GetItemTBLDataByEquipID(targetData.transcendItemID);
            if (itemData == null)
            {
                return;
            }

            UIUtil.SetActive(texture_NextEquipItem, true);
            UIUtil.SetTexture(texture_NextEquipItem, Manage.Utility.GetItemIcon(itemData.uID));
        }
    }

    private void SetGradeInfo()
    {
        // The current grade icon comes from the item table, and the next one comes from the grade
        // table.
        SetGradeInfoUI(targetItemData.equipID, sprite_CurrGradeIcon, label_CurrGradeStat);

        int equipID = Equip.Utility.GetUpgradeNextEquipID(targetItemData.equipID);
        SetNextGradeInfoUI(equipID, sprite_NextGradeIcon, label_NextGradeStat);        
    }

    private void SetTuningInfoUI(UILabel label, EquipBase eqBase)
     {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Length = 0;

        // Counts the written stats so that ", " goes only between entries and fallback string
        // 932512 appears when none is valid. Valid stats 4 and 2 give "name +4, name +2".
        int writeCount = 0;
        if (eqBase != null)
        {
            foreach (AddStatData tuningStat in eqBase.tuningAddStat.listStat)
            {
                if (tuningStat.isValid)
                {
                    if (0 < writeCount)
                    {
                        stringBuilder.Append(", ");
                    }
                    stringBuilder.Append(string.Format("{0} +{1}", Manage.Utility.GetAddStatName(tuningStat.statType), tuningStat.statValue));
                    writeCount++;
                }
            }
        }

        if (writeCount <= 0)
        {
            stringBuilder.Append(Manage.Utility.GetString(932512));
        }

        UIUtil.SetLabel(label, stringBuilder.ToString());
    }
    
    private void SetNextGradeInfoUI(int equipID, UISprite sprite, UILabel label)
    {
        string statInfo = string.Empty;
        PlayerEquipData data = EquipListTBL.GetData(equipID);
        if (data == null)
        {
            return;
        }

        // Only the first addStat entry is shown, so the row needs at least one stat.
        statInfo = string.Format("{0} +{1}", Manage.Utility.GetAddStatName(data.addStat[0].statType), data.addStat[0].statValue);
        UIUtil.SetLabel(label, statInfo);

        EquipGradeData gradeData = EquipGradeTBL.GetData(data.grade);
        if (gradeData != null)
        {
            Equip.Utility.SetEquipGrade(sprite, gradeData.gradeIcon);
        }

        // Both the current and the next tuning labels list the target's present tuning stats.
        SetTuningInfoUI(label_NextGradeTuningStat, targetItemData);

        UIUtil.SetActive(goNextEffTuning, (targetItemData != null) ? targetItemData.isTuning : false);
    }
      
    private void SetGradeInfoUI(int equipID, UISprite sprite, UILabel label)
    {
        string statInfo = string.Empty;
        PlayerEquipData data = EquipListTBL.GetData(equipID);
        if (data == null)
        {
            return;
        }

        statInfo = string.Format("{0} +{1}", Manage.Utility.GetAddStatName(data.addStat[0].statType), data.addStat[0].statValue);
        UIUtil.SetLabel(label, statInfo);

		ItemTBLData itemData = Equip.Utility.GetItemTBLDataByEquipID(data.uniqueID);
		if (itemData != null)
        {
			Equip.Utility.SetEquipGrade(sprite, Manage.Utility.GetEquipGradeIconName(itemData));
		}

        SetTuningInfoUI(label_CurrGradeTuningStat, targetItemData);

        UIUtil.SetActive(goCurrEffTuning, (targetItemData != null) ? targetItemData.isTuning : false);
    }

    private void SetProbInfo()
    {        
        int probStrID = Equip.Utility.GetUpgradeProbStringID(targetItemData.grade, targetItemData.equipType);
        // A string ID of 0 means no probability text is configured, so 925549 is shown instead.
        UIUtil.SetLabel(label_ProbResult, probStrID == 0 ? 925549 : probStrID);
    }

    private void SetCostInfo()
    {
        int costItemID = 0;
        long costMoney = 0;
        
        // If no cost is found, the icon and amount keep whatever they showed before.
        if (!Equip.Utility.GetUpgradeCostInfo(targetItemData.grade, targetItemData.equipType, out costItemID, out costMoney))
        {
            return;
        }

        //  101 : def_cash_gold_0
        UIUtil.SetSprite(sprite_CostIcon, (costItemID == 101) ? "CASH_GOLD_001" : "CASH_GOLD_002");
        UIUtil.SetLabel(label_CostValue, Manage.Utility.GetMoneyText(costMoney));
    }

    private void SetSelectedMatItemDesc(int index)
    {
        if (materialItems == null || materialItems.Count == 0 || tog_ItemList.Length == 0)
        {
            return;
        }

        // index must lie within both materialItems and tog_ItemList.
        if (materialItems[index] == null || tog_ItemList[index] == null)
        {
            return;
        }

        // Turns the toggle on when the selection comes from code, so the highlighted slot matches
        // the description shown.
        if (!tog_ItemList[index].value)
        {
            tog_ItemList[index].value = true;
        }

        ItemTBLData itemTBLData = ItemTBL.GetData(materialItems[index].itemID);
        if (itemTBLData == null)
        {
            return;
        }

        UIUtil.SetLabel(label_matItemName, itemTBLData.itemName);
        UIUtil.SetLabel(label_matItemGetDesc, itemTBLData.itemDesc);
    }

    public void OnOpenMatItemListBox()
    {
        Debug.LogError("========= OnOpenMatItemListBox() is Clicked...!!!");
    }

    /// <summary>
    /// These three handlers map the first three toggles to indices 0, 1 and 2.
    /// </summary>
    public void OnSelectMaterialItem1()
    {
        SetSelectedMatItemDesc(0);
    }

    public void OnSelectMaterialItem2()
    {
        SetSelectedMatItemDesc(1);
    }

    public void OnSelectMaterialItem3()
    {
        SetSelectedMatItemDesc(2);
    }

    public void OnClickTranscend()
    {
        // The check uses the target's grade and type, the same keys that built materialItems.
        if (!Equip.Utility.IsPossibleTranscend(targetItemData.grade, targetItemData.equipType))
        {
            MessageUI.Active(929176);   //최대등급에 도달했거나 추가 초월이 불가능합니다.

            return;
        }

        List<TranscendItemInfo> targetItemList = new List<TranscendItemInfo>();

        for (int i = 0; i < materialItems.Count; i++)
        { 
            TranscendItemInfo material = new TranscendItemInfo();
            material.itemID = materialItems[i].itemID;
            material.count = materialItems[i].itemCount;

            // uID is filled only when the item is held; otherwise it keeps the default of a new
            // TranscendItemInfo.
            ItemData itemData = Singleton<ItemManager>.Inst.GetItemByItemID(materialItems[i].itemID);
            if (itemData != null)
            {
                material.uID = itemData.nUniqueID;
            }

            targetItemList.Add(material);
        }
               
        // Nothing is sent while no handler is set.
        if (onTranscend != null)
        {
            onTranscend(targetItemData.uniqueID, targetItemList);
        }
    }
}
