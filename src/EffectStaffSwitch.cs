/*
 * Plays the staff switch effect, showing a card's previous kind beside its new kind, with labels,
 * emblems, backgrounds and kind effects for each. Open activates the UI through MainUI. Init then
 * builds the front card once, and Apply stores the new card, asks it for its switched-from card
 * and fills every view from the pair. If either card is missing, the effect closes at once.
 * Closing hides this UI and the switch box and refreshes any open staff detail box with the new
 * card. Close requests through Shuts or OnClose are ignored until five seconds after Apply.
 */
using UnityEngine;
using Unit;
using UnitEnum;
using System;

public class EffectStaffSwitch : UIBase
{
    [SerializeField]
    private GameObject root_Front;

    [SerializeField]
    private StaffFrontCardUI prefab_Front;

    [SerializeField]
    private UISprite sprite_CurrEmblem;

    [SerializeField]
    private UISprite sprite_PrveEmblem;

    [SerializeField]
    private UISprite sprite_CurrInfoEm;

    [SerializeField]
    private UISprite sprite_PrveInfoEm;

    [SerializeField]
    private UISprite sprite_CurrCardMainBG;

    [SerializeField]
    private UISprite sprite_CurrCardTopBar;

    [SerializeField]
    private UISprite sprite_PrveCardMainBG;

    [SerializeField]
    private UISprite sprite_PrveCardTopBar;

    [SerializeField]
    private StringUIs stringUIs;

    [SerializeField]
    private GameObject eff_Prve;

    [SerializeField]
    private GameObject eff_Curr;

    //==========================================================================
    private StaffFrontCardUI uiFront;

    /// <summary>
    /// Set by Apply and checked by IsCloseTime. Before any Apply it holds the DateTime default, so
    /// the elapsed time is huge and closing is allowed.
    /// </summary>
    private DateTime startTime;

    /// <summary>
    /// stBase is the card after the switch and PrveBase is the card returned by GetSwtichStaffBase.
    /// The fill methods below read them and run only after Apply has set them.
    /// </summary>
    private StaffBase stBase;
    private StaffBase PrveBase;

    //==========================================================================
    #region MainMethods
    //==========================================================================
    public override void Init()
    {
    
        base.Init();

        if (null == uiFront)
        {
            uiFront = MakeUI<StaffFrontCardUI>(root_Front, new UIResc("StaffCard/StaffFrontCardUI", prefab_Front), true, false);
        }
    }
    public override void Clear()
    {
        base.Clear();
    }
    public override bool Shuts()
    {
        // Before five seconds have passed nothing is closed here, yet true is still returned.
        if (IsCloseTime())
        {
            Close();
        }
        return true;
    }


    //==========================================================================
    public void Apply(StaffBase sBase)
    {
        if (null != sBase)
        {
            startTime = System.DateTime.Now;
            stBase = sBase;

            // A null result means there is no before card, and control falls through to Close.
            PrveBase = sBase.GetSwtichStaffBase();

            if (null != PrveBase)
            {
                AppSound.PlayUISound(UIEffectSound.Staff_Switch);
                SetLabel();
                SetCard();
                SetEmblem();
                SetCardBackBG();
                ActiveEffect();
                return;
            }

            

        }
        // Reached when sBase is null or yields no switched-from card; the effect closes without
        // playing the switch sound.
        Close();

        return;
    }
    //==========================================================================
    private void SetCard()
    {

        if (null != uiFront)
        {
            uiFront.Apply(stBase);

            if (null != uiFront.unit_StaffBase)
            {
                // The card's emblem and main image are hidden; SetEmblem and SetCardBackBG show
                // those for both cards in their own sprites.
                uiFront.unit_StaffBase.SetActiveEmblem(false);
                uiFront.unit_StaffBase.SetActiveMainIMG(false);
            }

            
        }
    }

    
    private void SetLabel()
    {
        StringUIs.SetLabel(stringUIs, 0, 974011);
        StringUIs.SetLabel(stringUIs, 1, 925626);
        // Slots 2 to 5 pair previous and new values: kind names go in 2 and 3, effect labels in 4
        // and 5.
        StringUIs.SetLabel(stringUIs, 2, StaffCard.Utility.GetKind(PrveBase.kind));
        StringUIs.SetLabel(stringUIs, 3, StaffCard.Utility.GetKind(stBase.kind));
        StringUIs.SetLabel(stringUIs, 4, StaffCard.Utility.GetEffectLabel(PrveBase.kind));
        StringUIs.SetLabel(stringUIs, 5, StaffCard.Utility.GetEffectLabel(stBase.kind));
    }
    private void SetEmblem()
    {
        StaffCard.Utility.SetCardIcon(sprite_PrveEmblem, StaffCard.Utility.GetKindEmblemIMG(PrveBase.emblem));
        StaffCard.Utility.SetCardIcon(sprite_CurrEmblem, StaffCard.Utility.GetKindEmblemIMG(stBase.emblem));

        StaffCard.Utility.SetCardIcon(sprite_PrveInfoEm, StaffCard.Utility.GetKindEmblemIMG(PrveBase.emblem));
        StaffCard.Utility.SetCardIcon(sprite_CurrInfoEm, StaffCard.Utility.GetKindEmblemIMG(stBase.emblem));
    }

    private void SetCardBackBG()
    {
        StaffCard.Utility.SetCardBG(sprite_CurrCardMainBG, StaffCard.Utility.GetKindMainIMG(stBase, UnitEnum.CardKind.FrontCard));
        StaffCard.Utility.SetCardBG(sprite_PrveCardMainBG, StaffCard.Utility.GetKindMainIMG(PrveBase, UnitEnum.CardKind.FrontCard));

        StaffCard.Utility.SetCardIcon(sprite_CurrCardTopBar, StaffCard.Utility.GetKindTopBarIMG(stBase, UnitEnum.CardKind.FrontCard));
        StaffCard.Utility.SetCardIcon(sprite_PrveCardTopBar, StaffCard.Utility.GetKindTopBarIMG(PrveBase, UnitEnum.CardKind.FrontCard));

    }

    private void ActiveEffect()
    {
        if (null != uiFront)
        {
            // Builds a kind background effect under each effect root from the same front-card
            // prefab; the first shows the previous kind and the second the new one. This runs only
            // when the front card exists.
            EffectStaffKindCardBGUI effBG = UIUtil.GetPrefab<EffectStaffKindCardBGUI>(eff_Prve, StaffCard.Utility.GetEffectKindBG(UnitEnum.CardKind.FrontCard), false);

            if (null != effBG)
            {
                effBG.Apply(PrveBase.kind);
            }


            effBG = UIUtil.GetPrefab<EffectStaffKindCardBGUI>(eff_Curr, StaffCard.Utility.GetEffectKindBG(UnitEnum.CardKind.FrontCard), false);

            if (null != effBG)
            {
                effBG.Apply(stBase.kind);
            }
        }
         

    }

    //==========================================================================
    #endregion MainMethods

    //==========================================================================
    #region DelegatesUpdate

    public void Close()
    { 
        UIUtil.SetActive(this, false);

        // Also hides the switch box UI if MainUI has one.
        StaffSwitchBoxUI box = MainUI.GetUI<StaffSwitchBoxUI>(UI.StaffSwitchBoxUI);

        if(null != box)
        {
            UIUtil.SetActive(box, false);
        }

        StaffDetailBoxUI detailBox = MainUI.GetUI<StaffDetailBoxUI>(UI.StaffDetailBoxUI);
        if(null != detailBox)
        {
            // The detail box is refreshed with the stored card so it shows the new kind; with no
            // stored card it is left as is.
            if(null != stBase)
            {
                detailBox.Apply(stBase);
            }
        }

    }

    public void OnClose()
    {
        if(IsCloseTime())
        {
            Close();
        }
        
    }

    private bool IsCloseTime()
    {

        // Example: a close request 3 seconds after Apply is ignored, while one at 6 seconds
        // closes.
        if ((System.DateTime.Now - startTime).TotalSeconds < 5)
        {
            return false;
        }

        return true;


    }

    #endregion DelegatesUpdate
    //==========================================================================
    #region Static

    //==========================================================================
    public static EffectStaffSwitch Open(StaffBase sBase)
    {
        var ui = MainUI.ActiveUI<EffectStaffSwitch>(
                                   UI.StaffCardSwitch,
                                   new UIResc("EffectUI/EffectStaffSwitch"),
                                   true, false);

        if (null != ui)
        {
            // A null card closes the UI before Init and returns null instead of the UI.
            if(sBase == null)
            {
                ui.Close();
                return null;
            }
            ui.Init();
            ui.Apply(sBase);
        }

        return ui;
    }
    #endregion Static
    //==========================================================================
}
