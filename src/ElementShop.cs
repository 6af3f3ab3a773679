/*
 * Drives a single shop entry. ApplyElementShop stores the GoodsData and fills the item icon,
 * price, tag, state badges, agent timer, background edge and player-list button. Adjust refreshes
 * the price, tag, badges and timer without touching the icon, edge, player-list button or club
 * limit. Apply_Goods decides whether the front state panel flips to a back face through an
 * Animation, and counts the bottom badges so their grid can be repositioned. For agent goods, a
 * coroutine re-runs ApplyAgentTimer every second and moves the stored goods from Ing to CoolTime
 * to None as its timer expires.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class ElementShop : MonoBehaviour
{
    public delegate void dgOnClickEventElement(GoodsData data);
    /// <summary>
    /// Receives the stored goodsData when the element is clicked; if nothing is attached, a click
    /// only plays the sound.
    /// </summary>
    public dgOnClickEventElement onClick_ShopElement;

    [SerializeField]
    UISprite sprite_Edge;

    [SerializeField]
    UISprite sprite_Border;

    [SerializeField]
    UISprite sprite_Effect;

    [SerializeField]
    UISprite sprite_Effeft_x;

    [SerializeField]
    UILabel label_Effeft;

    [SerializeField]
    GoodsEventUI eventUI;

    [SerializeField]
    Unit.ItemUnitUI itemUI;

    [SerializeField]
    GoodsPriceUI priceUI;

    int idx;

    [SerializeField]
    UIGrid gridBottom;

    [SerializeField]
    GameObject stateUI;

    [SerializeField]
    GoodsStateUI stateUI_Front;

    [SerializeField]
    GoodsStateUI stateUI_Back;

    [SerializeField]
    Animation stateAni;

    [SerializeField]
    GameObject mileageUI;

    [SerializeField]
    GameObject bonusUI;
    
    [SerializeField]
    GameObject totalCountUI;
    
    [SerializeField]
    UILabel label_Mileage;

    [SerializeField]
    UILabel label_Bonus;
    
    [SerializeField]
    UILabel label_totalCount;

    [SerializeField]
    UIButton btn_PlayerList;

    [SerializeField]
    GameObject go_LimitGroup;

    [SerializeField]
    UILabel label_LimitText;

    /// <summary>
    /// Only ApplyElementShop assigns this; Adjust, the timer, the edge delay and both click
    /// handlers all read this reference.
    /// </summary>
    public GoodsData goodsData { get; private set; }
    public int goodsID
    {
        // Reads 0 until ApplyElementShop has stored goods.
        get { return goodsData == null ? 0 : goodsData.goodsID; } 
    }
    
    void OnDisable()
    {
        if (null != sprite_Edge) {
			// Clears any rotation left on the edge sprite, so a re-enabled element starts from the
			// identity rotation.
			sprite_Edge.transform.localRotation = Quaternion.identity;
        }
    }
    
    public void ApplyElementShop(GoodsData goods)
    {
        goodsData = goods;
        // Writes into the passed object itself, so the first price slot becomes the selected one
        // for every holder of this GoodsData.
        goodsData.selSlotIndex = 0;

        if(itemUI != null)
        {
            itemUI.SetToolTip(null, false);
            // The icon prefab is set before Apply so that the item is drawn with the 128 icon
            // prefab, with its tooltip turned off.
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128), false);
			itemUI.Apply(new ItemUnit(goods.itemUID, 0), true);
        }
        Apply_Goods(goods);
        ApplyAgent(goods);

        ApplyEdge(goods);

        SetPlayerListBtn();

        // The club limit group starts hidden and empty; a caller shows it afterwards through
        // SetClubLimitActive and SetClubLimitText.
        SetClubLimitActive(false);
        SetClubLimitText(null);
    }

    void ApplyEdge(GoodsData goods)
    {
        UIUtil.SetActive(sprite_Edge, false); //별이 반짝이는 EFFECT 무조건 감추고

        // Cancelling first leaves only one pending show when the element is re-applied within 0.3
        // seconds.
        CancelInvoke("InvokeEdgeShow");
        Invoke("InvokeEdgeShow", 0.3f); //비활성화 후 다시 활성화했을 때 별이 반짝이는 EFFECT 재생이 꼬이는 문제를 방지하고자 강제로 딜레이 줌.

        UIUtil.SetActive(sprite_Border, goods.order == 0 ? true : false); //0순위 TB_SHOP_GOODS 는 제일 상단의 상품인데, 테두리를 추가로 부여해준다.
		// The border colour comes from one of two colour table entries, chosen by Config.isCPBL.
		UIUtil.SetColor(sprite_Border, Config.isCPBL==true?ContentsColorTBL.GetColor(21):ContentsColorTBL.GetColor(15));
    }

    void InvokeEdgeShow()
    {
        // After the delay, the edge shows only for goods with isBackground, tinted by
        // backGroundType; it reads goodsData at that moment, so a re-apply during the delay uses
        // the newer goods.
        UIUtil.SetActive(sprite_Edge, goodsData.isBackground);
        if(goodsData.isBackground)
            UIUtil.SetColor(sprite_Edge, CommonShopColorTBL.GetColor(goodsData.backGroundType));
    }

    void ApplyAgent(GoodsData goods)
    {
        // The agent sprite follows IsAgent, while the cross sprite and label are cleared here and
        // then set again by the timer pass that follows.
        UIUtil.SetActive(sprite_Effect, goods.IsAgent());
        UIUtil.SetActive(sprite_Effeft_x, false);
        UIUtil.SetLabel(label_Effeft, string.Empty);
        ApplyAgentTimer();
    }

    void ApplyAgentTimer()
    {
        // Only agent goods change state here: an expired Ing becomes CoolTime with a new
        // nEndSaleTime, and an expired CoolTime becomes None with nEndSaleTime 0 and a cleared
        // label.
        if(goodsData.eventType == GoodsEventType.Agent)
        {
            switch (goodsData.goodsState)
            {
                case GoodsState.CoolTime:
                    if(goodsData.expireTimer.isExpire)
                    {
                        goodsData.goodsState = GoodsState.None;
                        goodsData.nEndSaleTime = 0;
                        UIUtil.SetActive(sprite_Effeft_x, false);
                        UIUtil.SetLabel(label_Effeft, string.Empty);
                    }
                    else
                    {
                        UIUtil.SetActive(sprite_Effeft_x, true);
                        UIUtil.SetLabel(label_Effeft, Manage.Utility.GetStringFormat(938035, goodsData.expireTimer.ToString()));
                    }
                    
                    break;
                case GoodsState.Ing:
                    if (goodsData.expireTimer.isExpire)
                    {
                        RuleFutureData futureData = RuleFutureTBL.GetData(goodsData.itemUID);
                        // Returning here skips the StartCoroutine below, so the once-per-second
                        // refresh stops for this element.
                        if (futureData == null)
                            return;

                        // Converts the rule's nStartMinute into seconds; for example, 30 minutes
                        // gives nEndSaleTime 1800.
                        TimeSpan timeSpan = new TimeSpan(0, 0, futureData.nStartMinute, 0);

                        goodsData.goodsState = GoodsState.CoolTime;
                        goodsData.nEndSaleTime = (int)timeSpan.TotalSeconds;
                    }
                    else
                    {
                        // While on sale, only the remaining time label is updated; the cross
                        // sprite keeps its current state.
                        UIUtil.SetLabel(label_Effeft, Manage.Utility.GetStringFormat(938036, goodsData.expireTimer.ToString()));
                    }
                    break;
            }
        }
        
        // Each pass schedules the next one, so the refresh repeats every second while coroutines
        // run on this object; each ApplyAgent call starts one more such chain.
        StartCoroutine(doUpdateTimer(1f));
    }

    IEnumerator doUpdateTimer(float fSecond)
    {
        yield return new WaitForSeconds(fSecond);
        ApplyAgentTimer();
    }

    public void OnClick_ShopElement()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if(onClick_ShopElement != null)
        {
            onClick_ShopElement(goodsData);
        }
    }
    
    void Apply_Goods(GoodsData goods)
    {
        // The price always shows slotData[0], so the goods need at least one slot.
        priceUI.Apply(goods, goods.slotData[0]);
        eventUI.Apply(goods);

        // Without both state faces, the badges below are skipped, so mileage, bonus and total
        // count keep whatever they showed before.
        if (null == stateUI_Front || null == stateUI_Back)
            return;
        
        int nEventCount = 0; //이벤트 유형 (무료상품, 누적구매 등) 재생effect 존재여부. 
        // Apply returns true when the front face has a state to show; only then is the flip
        // prepared and possibly played.
        if (stateUI_Front.Apply(goods.eventType, goods) == true)
        {
            Setup_Ani();
            Apply_AnimationState(goods);
            nEventCount++;
        }
        else
        {
            HideItemState();
        }
        if (ApplyMileage(goods) == true)
        {
            nEventCount++;
        }
        if (ApplyBonus(goods) == true)
        {
            nEventCount++;
        }
        if (ApplyTotalCount(goods) == true)
        {
            nEventCount++;
        }

        // Repositioning happens only when at least one of the four checks returned true; otherwise
        // the grid keeps its previous layout.
        if (nEventCount > 0)
        {
            gridBottom.repositionNow = true;
        }
    }
    
    public void Adjust(GoodsData goods)
    {
        // goodsData is not reassigned here, so the timer, the edge delay and the click handlers
        // keep acting on the object given to ApplyElementShop.
        priceUI.Apply(goods, goods.slotData[0]);

        Apply_Goods(goods);
        ApplyAgent(goods);

        eventUI.Apply(goods);
    }

    void HideItemState()
    {
        UIUtil.SetActive(stateUI, false);
        UIUtil.SetActive(stateUI_Front, false);
        UIUtil.SetActive(stateUI_Back, false);
    }

    void Setup_Ani()
    {
        // Without an Animation, the state panel is neither shown nor reset.
        if (null == stateAni)
            return;

        UIUtil.SetActive(stateUI, true);
        UIUtil.SetActive(stateUI_Front, true);
        UIUtil.SetActive(stateUI_Back, false);

        stateUI_Front.transform.localScale = Vector3.one;
        // Both faces call back into OnStopAnimation through onStopAni.
        stateUI_Front.onStopAni = OnStopAnimation;

        stateUI_Back.transform.localScale = Vector3.one;
        stateUI_Back.onStopAni = OnStopAnimation;

        // Rewind followed by Sample puts the animated objects at the clip's first frame at once,
        // before the next update.
        stateAni.Rewind();
        stateAni.Sample();
    }

    void Apply_AnimationState(GoodsData goods)
    {
        // The flip plays only for limited events still running, meaning the remaining time is
        // above zero and purchases are left; for example, limitCount 5 with limitNowCount 5 gives
        // no flip. Period and unlisted types never flip.
        switch(goods.eventType)
        {
            case GoodsEventType.Period:
                break;
            case GoodsEventType.FreeNormal:
            case GoodsEventType.FreeLuxury:
            case GoodsEventType.FreeForce:
                if (0.0f < goods.expireTimer.remainTime.TotalSeconds) 
                {
                    if(goods.limitNowCount < goods.limitCount)
                        OnPlayAnimation(GoodsEventType.Period, goods);
                }
                break;
            case GoodsEventType.PersonalCount:
                if (goods.isShowDate) {
                    if (0.0f < goods.expireTimer.remainTime.TotalSeconds) {
                        // This is the same test as limitNowCount < limitCount; for example, 5 - 3
                        // = 2 is above zero, so the flip plays.
                        if ((goods.limitCount - goods.limitNowCount) > 0)
                            OnPlayAnimation(GoodsEventType.Period, goods);
                    }
                }
                break;
            case GoodsEventType.TotalCount:
                if (goods.isShowDate) {
                    if (0.0f < goods.expireTimer.remainTime.TotalSeconds) {
                        if (goods.limitNowCount < goods.limitCount)
                            OnPlayAnimation(GoodsEventType.Period, goods);
                    }
                }
                break;
        }
    }

    void OnPlayAnimation(GoodsEventType type, GoodsData goods)
    {
        // The back face is filled with the Period state whatever the source event type is.
        UIUtil.SetActive(stateUI_Back, true);
        stateUI_Back.Apply(type, goods);
        stateAni.Play();
    }

    void OnStopAnimation()
    {
        // Stopping and then running Setup_Ani returns the panel to the front face at the first
        // frame. After that, the price of the stored goods' first slot is applied again.
        stateAni.Stop();
        Setup_Ani();
        
        if(goodsData != null)
            priceUI.Apply(goodsData, goodsData.slotData[0]);
    }

    void SetPlayerListBtn()
    {
        if(goodsData == null)
        {
			UIUtil.SetActive(btn_PlayerList, false);
            return;
        }
        // The button shows when either utility check classifies the item as a player-list item.
        if (Manage.Utility.IsMarketPlayerListItem(goodsData.itemUID) || Manage.Utility.IsRosterPlayerListItem(goodsData.itemUID))
        {
            UIUtil.SetActive(btn_PlayerList, true);
			UIUtil.SetButton(btn_PlayerList, true, Manage.Utility.GetString(936428));
        }
        else
        {
			UIUtil.SetActive(btn_PlayerList, false);
        }
    }

    public void OnClick_PlayerList()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Reads goodsData directly, so ApplyElementShop must have run before this click.
        PackagePlayerListBoxUI.Open(goodsData.itemUID, 0, null);
    }

    public void SetClubLimitActive(bool bActive)
    {
        // Does nothing when no limit group is assigned.
        if (go_LimitGroup == null)
            return;

        UIUtil.SetActive(go_LimitGroup, bActive);
    }

    public void SetClubLimitText(string limit)
    {
        if (label_LimitText == null)
            return;

        UIUtil.SetLabel(label_LimitText, limit);
    }

    bool ApplyMileage(GoodsData goods)
    {
        // Only the first slot's mileage decides this badge; the amount is formatted as money text
        // inside string 936505.
        if(goods.slotData[0].bonusMileage > 0)
        {
            UIUtil.SetActive(mileageUI, true);
            UIUtil.SetLabel(label_Mileage, string.Format(Manage.Utility.GetString(936505), Manage.Utility.GetMoneyText(goods.slotData[0].bonusMileage, false)));
            return true;
        }
        UIUtil.SetActive(mileageUI, false);

        return false;
    }

    bool ApplyTotalCount(GoodsData goods)
    {
        if(goods.eventType == GoodsEventType.TotalCount)
        {
            UIUtil.SetActive(totalCountUI, true);
            // Shows the remaining count and the total; for example, limitCount 100 with
            // limitNowCount 30 gives 70 and 100.
            UIUtil.SetLabel(label_totalCount, string.Format(Manage.Utility.GetString(936363), goods.limitCount - goods.limitNowCount, goods.limitCount));
            return true;
        }
        UIUtil.SetActive(totalCountUI, false);
        return false;
    }

    bool ApplyBonus(GoodsData goods)
    {
        if(goods.slotData[0].hasBonusItem())
        {
            UIUtil.SetActive(bonusUI, true);
            // PayBack goods show tagTitle in place of the bonus item name.
            if (goods.eventType == GoodsEventType.PayBack)
                UIUtil.SetLabel(label_Bonus, goods.tagTitle);
            else
            {
                string bonus = string.Format(Manage.Utility.GetString(936507), Manage.Utility.GetItemName(goods.slotData[0].bonusItemUID, goods.slotData[0].bonusCount, true));
                // Newlines are replaced with spaces so the bonus text stays on one line in the
                // badge.
                UIUtil.SetLabel(label_Bonus, bonus.Replace(System.Environment.NewLine, " "));
            }
            return true;
        }
        UIUtil.SetActive(bonusUI, false);
        return false;
    }
}
