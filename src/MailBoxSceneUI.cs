/*
 * Drives the mailbox's tab bar for mail, inventory and exchange. TapCategory gives each tab's
 * index into the label and toggle arrays and its slot in the base UIManager. The Active methods
 * load each tab's panel from its resource path into its slot and turn its toggle on, and the
 * Inactive methods release the slot. Tab clicks play a sound and pass the sub-scene type to
 * stateChangeAction, which must be assigned before any click.
 */
using UnityEngine;

public class MailBoxSceneUI : UIManager
{
    [SerializeField]
    private UILabel[] label;

    [SerializeField]
    private UIToggle[] toggle;

    public enum TapCategory
    {
        Mail,
        Inven,
        Exchange
    }

    public System.Action<MailBoxSubScene.Type, bool> stateChangeAction;

    public override void Init()
    {
        // Reserves one base slot per tab before base initialization.
        NewBases(3);
        base.Init();

        this.SetTapTitle(TapCategory.Mail);
        // Only the inventory tab starts with a count; the other two get no suffix.
        this.SetTapTitle(TapCategory.Inven, global::Item.Utility.GetInvenItemCount());
        this.SetTapTitle(TapCategory.Exchange);
    }

    public void SetTapTitle(TapCategory type, int count = 0)
    {
        switch(type)
        {
            case TapCategory.Mail:
                UIUtil.SetLabel(this.label[(int)type], Manage.Utility.GetString(981009) + this.GetCountString(count));
                break;
            case TapCategory.Inven:
                UIUtil.SetLabel(this.label[(int)type], Manage.Utility.GetString(981002) + this.GetCountString(count));
                break;
            case TapCategory.Exchange:
                UIUtil.SetLabel(this.label[(int)type], Manage.Utility.GetString(981033) + this.GetCountString(count));
                break;
        }
    }

    /// <summary>
    /// Counts of zero or less give no suffix, counts from 1 to 99 show as they are, and anything
    /// larger is capped: 5 gives (5) and 150 gives (99+).
    /// </summary>
    private string GetCountString(int count)
    {
        if(0 >= count)
        {
            return string.Empty;
        }
        else if(99 >= count)
        {
            return string.Format("({0})", count);
        }

        return "(99+)";
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public InventoryGroupUI ActiveInventoryUI()
    {
        // Toggle indices 0, 1 and 2 follow TapCategory order.
        UnitBase unitBase = this.Active<InventoryGroupUI>((int)TapCategory.Inven, new UIResc("MailBox/InventoryGroupUI"), base.gameObject, false, true);
        this.toggle[1].value = true;
        return unitBase as InventoryGroupUI;
    }

    public void InActiveInventoryUI()
    {
        this.Inactive<InventoryGroupUI>((int)TapCategory.Inven);
    }

    public MailGroupUI ActiveMailUI()
    {
        UnitBase unitBase = this.Active<MailGroupUI>((int)TapCategory.Mail, new UIResc("MailBox/MailGroupUI"), base.gameObject, false, true);
        this.toggle[0].value = true;
        return unitBase as MailGroupUI;
    }

    public void InActiveMailUI()
    {
        this.Inactive<MailGroupUI>((int)TapCategory.Mail);
    }

    public ItemExchangeUI ActiveExchangeUI()
    {
        // Unlike the other two, the exchange toggle is switched on before its panel is activated.
        this.toggle[2].value = true;
        return this.Active<ItemExchangeUI>((int)TapCategory.Exchange, new UIResc("MailBox/ItemExchangeUI"), base.gameObject, false, true);
    }

    public void InActiveExchangeUI()
    {
        this.Inactive<ItemExchangeUI>((int)TapCategory.Exchange);
    }


    public void OnMail()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        this.stateChangeAction(MailBoxSubScene.Type.Mail, false);
    }

    public void OnInven()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        this.stateChangeAction(MailBoxSubScene.Type.Inventory, false);
    }

    public void OnExchange()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        this.stateChangeAction(MailBoxSubScene.Type.Exchange, false);
    }
}
