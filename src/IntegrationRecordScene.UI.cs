/*
 * Drives the record scene's mode selector. Each of the four click handlers plays a sound, raises
 * onChange with its mode, updates the tooltip and calls uiGuide.Apply. The subscriber to onChange
 * decides what a mode switch does; this class only reports it. SetToggleGroup pushes a SetInfo's
 * mode back onto the toggles, and the Active/Inactive pairs open or close the inning-mode and
 * home-run child screens in slots indexed by UIType.
 */
using System;
using UnityEngine;
using Integration.Record;

public class IntegrationRecordSceneUI : UIManager
{
    /// <summary>
    /// Slot indices for the child screens; Max is the count of slots, not a screen.
    /// </summary>
    public enum UIType
    {
        InningMode = 0,
        HomerunRace,
        Max,
    }

    [SerializeField] private UIToggle[] toggle_ModeGroup = null;
    [SerializeField] private ToolTip uiTooltip = null;
    [SerializeField] private GuideMarkUI uiGuide = null;

    /// <summary>
    /// Stays null until a subscriber assigns it; ChangeMode then only plays the sound.
    /// </summary>
    public System.Action< IntegrationRecordSubScene.Type > onChange = null;

    public override void Init()
    {
        // Passes UIType.Max (2), which matches the two slot indices, InningMode (0) and
        // HomerunRace (1), used by the Active and Inactive methods; this call runs before
        // base.Init and SetStaticUI.
        NewBases( (int)UIType.Max );
        base.Init();
        SetStaticUI();
    }

    public override void Clear() { base.Clear(); }

    public void ChangeMode( IntegrationRecordSubScene.Type type )
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
        if(onChange != null) {
            onChange( type );
        }
    }

    /// <summary>
    /// Each click handler runs the same three steps with its own mode and guide argument. The
    /// callback fires before the tooltip changes.
    /// </summary>
    public void OnClickSeason()
    {
        ChangeMode( IntegrationRecordSubScene.Type.Season );
        SetTooltipUI( IntegrationRecordSubScene.Type.Season );
        uiGuide.Apply( 100, 1 );
    }

    public void OnClickAction()
    {
        ChangeMode( IntegrationRecordSubScene.Type.VersusAction );
        SetTooltipUI( IntegrationRecordSubScene.Type.VersusAction );
        uiGuide.Apply( 101, 1 );
    }

    public void OnClickSimul()
    {
		ChangeMode( IntegrationRecordSubScene.Type.VersusSimul );
        SetTooltipUI( IntegrationRecordSubScene.Type.VersusSimul );
        uiGuide.Apply( 102, 1 );
    }

    public void OnClickHomerun()
    {
        ChangeMode( IntegrationRecordSubScene.Type.HomerunRace );
        SetTooltipUI( IntegrationRecordSubScene.Type.HomerunRace );
        uiGuide.Apply( 103, 1 );
    }

    public void SetToggleGroup( SetInfo setInfo )
    {
        // btnGroup
        if ( null != toggle_ModeGroup && 0 < toggle_ModeGroup.Length )
        {
            int idx = 0;
            toggle_ModeGroup[ idx++ ].Set( IntegrationRecordSubScene.Type.Season == setInfo.modeType, true );
            toggle_ModeGroup[ idx++ ].Set( IntegrationRecordSubScene.Type.VersusAction == setInfo.modeType, true );
            toggle_ModeGroup[ idx++ ].Set( IntegrationRecordSubScene.Type.VersusSimul == setInfo.modeType, true );
            toggle_ModeGroup[ idx++ ].Set( IntegrationRecordSubScene.Type.HomerunRace == setInfo.modeType, true );
        }
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel( transform, "LabelGx_TogSeason", 940001);
        UIUtil.SetLabel( transform, "LabelGx_TogActionVersus", 940002);
        UIUtil.SetLabel( transform, "LabelGx_TogSimulVersus", 940003);
        UIUtil.SetLabel( transform, "LabelGx_TogHomerun", 940004);
    }

    /// <summary>
    /// The three record modes show the tooltip with their string ID looked up through GetString.
    /// HomerunRace hides the tooltip and returns before the show step.
    /// </summary>
    private void SetTooltipUI(IntegrationRecordSubScene.Type type)
    {

        int strID = 0;
        switch(type)
        {
            case IntegrationRecordSubScene.Type.Season:     strID = 940061;  break;
            case IntegrationRecordSubScene.Type.VersusAction:     strID = 940062;  break;
            case IntegrationRecordSubScene.Type.VersusSimul:  strID = 940063;  break;
            case IntegrationRecordSubScene.Type.HomerunRace:  
                UIUtil.SetActive( this.uiTooltip, false );
                return;
        }
        UIUtil.SetActive( this.uiTooltip, true );
        this.uiTooltip.SetString( Manage.Utility.GetString( strID ) );
    }

    public void FalseToolTip()
    {
        UIUtil.SetActive( this.uiTooltip, false );
    }

    public IntegrationRecordInningModeSceneUI ActiveRecordInningModeSceneUI()
    {
        UIResc resc = new UIResc( "IntegrationRecord/IntegrationRecordInningModeSceneUI" );
        // A null result is logged and still returned, so callers must check it.
        IntegrationRecordInningModeSceneUI ui = base.Active< IntegrationRecordInningModeSceneUI >( (int)UIType.InningMode, resc, null, false, true );
        if( null == ui ) {
            UnityEngine.Debug.LogErrorFormat( "[INTEGRATIN_RECORD] {0} active is failed!","IntegrationRecordInningModeSceneUI" );
        } 
        return ui;
    }

    public IntegrationRecordInningModeSceneUI InactiveRecordInningModeSceneUI()
    {
        return base.Inactive< IntegrationRecordInningModeSceneUI >( (int)UIType.InningMode );
    }

    public IntegrationRecordHomerunRaceSceneUI ActiveRecordHomerunRaceSceneUI()
    {
        UIResc resc = new UIResc( "IntegrationRecord/IntegrationRecordHomerunRaceSceneUI" );
        IntegrationRecordHomerunRaceSceneUI ui = base.Active< IntegrationRecordHomerunRaceSceneUI >( (int)UIType.HomerunRace, resc, null, false, true );
        if( null == ui ) {
            UnityEngine.Debug.LogErrorFormat( "[INTEGRATIN_RECORD] {0} active is failed!","IntegrationRecordHomerunRaceSceneUI" );
        } 
        return ui;
    }

    public IntegrationRecordHomerunRaceSceneUI InactiveRecordHomerunRaceSceneUI()
    {
        return base.Inactive<IntegrationRecordHomerunRaceSceneUI>( (int)UIType.HomerunRace );
    }
}
