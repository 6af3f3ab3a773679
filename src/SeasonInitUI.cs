/*
 * Shows the season initialisation popup. Open activates the shared UI instance and fills it from a
 * SeasonInfo. Apply looks up the action point reward data for the season level and shows one
 * reward per slot, and label[5] is visible only when no slot holds a valid item. OK only raises
 * onSeasonInit, while Cancel and the shut action close the popup.
 */
using UnityEngine;
using Unit;

public class SeasonInitUI : UIBase
{
    [SerializeField]
    private UILabel[] label;
    [SerializeField]
    private ItemUnitUX[] uxRewardItems;

    public dgOnUIEvent onSeasonInit;
    public dgOnUIEvent onCancel;

    public static SeasonInitUI Open( SeasonInfo sInfo )
    {
        SeasonInitUI ui = MainUI.ActiveUI<SeasonInitUI>( UI.SeasonInitUI, new UIResc( "Season/SeasonInitUI" ), true, false );
        if( ui != null )
        {
            ui.Apply( sInfo );
        }

        return ui;
    }


    public override void Init()
    {
        base.Init();

        // label must hold at least six entries, because indices 0 to 5 are used here and in Apply.
        UIUtil.SetLabel( label[0], 911624 );
        UIUtil.SetLabel( label[1], 911625 );
        UIUtil.SetLabel( label[2], 911626 );
        UIUtil.SetLabel( label[3], 900081 );
        UIUtil.SetLabel( label[4], 900082 );
        UIUtil.SetLabel( label[5], 911163 );

        for( int i = 0; i < uxRewardItems.Length; i++ )
        {
            uxRewardItems[i].Init( new UIResc( AppResc.uiItemUnit64R ), Singleton<ItemToolTip>.Inst );
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        AppSound.PlayUISound( UIEffectSound.Cancel );

        OnClose();
        return true;
    }

    public void Apply( SeasonInfo sInfo )
    {
        SeasonActionPointRewardData actionData = SeasonActionPointRewardTBL.GetData( sInfo.seasonLevel );
        if( actionData == null )
        {
            ItemUnit item = new ItemUnit();
            for( int i = 0; i < uxRewardItems.Length; i++ )
            {
                uxRewardItems[i].Apply( item, true, false );
            }

            UIUtil.SetActive( label[5], true );
        }
        else
        {
            int itemCount = 0;
            for( int i = 0; i < uxRewardItems.Length; i++ )
            {
                // Slot i takes the reward step for index i at the current action point. For
                // example, with three slots and only one valid step, itemCount ends at 1 and the
                // notice is hidden.
                SeasonActionPointRewardData.Step rewardStep = actionData.GetRewardStep( i, sInfo.actionPoint );
                if( rewardStep.rewardItem.isValid == true )
                {
                    ++itemCount;
                }

                uxRewardItems[i].Apply( rewardStep.rewardItem, true, false );
            }

            UIUtil.SetActive( label[5], ( 0 == itemCount ) ? true : false );
        }
    }

    // on event
    public void OnClose()
    {
        SetActive( false );
    }

    /// <summary>
    /// Does not close the popup; closing is left to the onSeasonInit handler.
    /// </summary>
    public void OnOk()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onSeasonInit != null )
        {
            onSeasonInit();
        }
    }

    public void OnCancel()
    {
        AppSound.PlayUISound( UIEffectSound.Cancel );

        if( onCancel != null )
        {
            onCancel();
        }

        // Closes after the callback, so the handler still runs while the popup is active.
        OnClose();
    }
}
