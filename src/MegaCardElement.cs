/*
 * Shows one card on the draft result. Apply builds the card view, its price, the good and
 * protected effects, and the per-card protect cost. The first tap on the card reveals the protect
 * or unprotect button and reports the card's uniqueID to the parent, which hides the buttons on
 * every other element; a second tap in a row switches the card view instead. Protect taps report
 * the current state to the parent, which then calls UpdateProtect to flip it.
 */
using UnityEngine;

//드래프트 에이전트 결과 카드 개별 표시
public class MegaCardElement : UIBase
{
    public dgOnUIEventArg1 onClickCard;
    public dgOnUIEventArg2 onClickProtect;

    [SerializeField] UILabel label_Price;
    [SerializeField] GameObject goCardRoot;
    [SerializeField] GameObject goEffectProtect;
    [SerializeField] GameObject goEffectGood;
    [SerializeField] GameObject btnProtect;
    [SerializeField] GameObject btnUnProtect;
    [SerializeField] UILabel label_Protect;
    [SerializeField] UILabel label_ProtectMoney;
    [SerializeField] UILabel label_UnProtect;
    [SerializeField] UISprite sprite_Money;
    [SerializeField] UILabel label_Protected;

    PlayerBase playerBase;
    DualCardItem uiCardItem;
    bool isProtect;

    RuleFutureData data;
    bool bClicked;

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_Protect, 938032);
        UIUtil.SetLabel(label_UnProtect, 938033);
        UIUtil.SetLabel(label_Protected, 938034);
        UIUtil.SetActive(btnProtect, false);
        UIUtil.SetActive(btnUnProtect, false);
        UIUtil.SetActive(label_Protected, false);
        UIUtil.SetActive(goEffectProtect, false);
        UIUtil.SetActive(goEffectGood, false);
    }

    public override void Clear()
    {
        // Only the tap flag is reset here; the protect state is replaced on the next Apply.
        bClicked = false;
        base.Clear();
    }

    public void Apply(DraftAgentInfo info, PlayerBase pb, bool bProtect, GameObject goCard_Prefeb)
    {
        data = info.tableData;
        playerBase = pb;
        isProtect = bProtect;
        uiCardItem = UIUtil.GetPrefab<DualCardItem>(
            goCardRoot, goCard_Prefeb, false);

        if (uiCardItem != null)
        {
            UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(pb.price));
            UIUtil.SetActive(goEffectGood, pb.isGoodCard);
            UIUtil.SetActive(goEffectProtect, isProtect);
            UIUtil.SetActive(label_Protected, isProtect);   // a card kept at the last reopen reads "Protected", as UpdateProtect shows it
            uiCardItem.Apply(pb);
            // The click event is registered with the card's uniqueID, but OnClickCard reports
            // playerBase.uniqueID whatever value it receives.
            uiCardItem.ApplyClickEvent(OnClickCard, pb.uniqueID);
            string money = string.Empty;
            switch ((E_GAME_MONEY)data.btProtectMoneyType)
            {
                case E_GAME_MONEY.eGM_POINT:
                    money = Manage.Utility.GetString(970214);
                    break;
                case E_GAME_MONEY.eGM_CASH:
                    money = Manage.Utility.GetString(970215);
                    break;
            }
            // Shows the price for protecting this single card, which is the unit that the reopen
            // cost multiplies by the protect count.
            UIUtil.SetLabel(label_ProtectMoney, Manage.Utility.GetStringFormat(938031, 
                money, Manage.Utility.GetMoneyText(data.nProtectMoneyAmount)));
            UIUtil.SetSprite(sprite_Money, data.btProtectMoneyType == 1 ? "CASH_GOLD_007" : "CASH_GOLD_008");
        }
    }

    public void ResetClick(int slotIndex = -1)
    {
        if (playerBase == null)
        {
            return;
        }

        // The element whose card has this uniqueID keeps its buttons and tap flag; all the others
        // reset.
        if (playerBase.uniqueID == slotIndex)
        {
            return;
        }

        bClicked = false;
        UIUtil.SetActive(btnProtect, false);
        UIUtil.SetActive(btnUnProtect, false);
    }

    public void UpdateProtect()
    {
        // Clearing bClicked means the next tap shows the buttons again instead of switching the
        // card view.
        bClicked = false;
        isProtect = !isProtect;
        UIUtil.SetActive(goEffectProtect, isProtect);
        UIUtil.SetActive(label_Protected, isProtect);
        UIUtil.SetActive(btnProtect, false);
        UIUtil.SetActive(btnUnProtect, false);
    }

    void OnClickCard(int slotIndex)
    {
        UIUtil.SetActive(btnProtect, !isProtect);
        UIUtil.SetActive(btnUnProtect, isProtect);

        if (onClickCard != null)
        {
            onClickCard(playerBase.uniqueID);
        }

        // bClicked is set only after this check, so OnSwitch runs from the second consecutive tap
        // onward; tapping another card resets it through ResetClick.
        if (uiCardItem != null && bClicked)
        {
            uiCardItem.OnSwitch();
        }

        bClicked = true;
    }

    public void OnClickProtect()
    {
        //protect true : 키핑 / false : 키핑 취소
        if (onClickProtect != null)
        {
            // Sends 1 when the card is already protected, which the parent reads as a request to
            // remove protection.
            onClickProtect(playerBase.uniqueID, isProtect ? 1 : 0);
        }
    }
}
