/*
 * MVP popup shown after a match. The static Open activates the shared UI slot through MainUI,
 * fills the card and description, and stores the continue callback. The OK button closes the box
 * and then runs that callback, while the close button and Shuts only close it. Close is static and
 * works by UI id, so it needs no instance.
 */
using UnityEngine;

public class SeasonMatchResultMVPBoxUI : UIBase
{
    [SerializeField] Unit.StringUIs stringUIs;
    [SerializeField] UILabel label_Desc;
    [SerializeField] GameObject root_Card;
    [SerializeField] FrontCardItem frontCard;

    public dgOnUIEvent onClickNext { get; set; }

    public override void Init()
    {
        base.Init();
        Initialize();
    }
    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        Close();
        return true;
    }

    /// <summary>
    /// Sets the three static labels by StringUIs index and always returns true. Init calls it on
    /// every initialization.
    /// </summary>
    public bool Initialize()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 911513);
        Unit.StringUIs.SetLabel(stringUIs, 1, 911515);
        Unit.StringUIs.SetLabel(stringUIs, 2, 910901);
        return true;
    }

    /// <summary>
    /// With a null pBase the card and description keep their previous contents. Otherwise the
    /// FrontCard prefab is loaded from Resources and passed to UIUtil.GetPrefab under root_Card,
    /// and the result is stored in frontCard.
    /// </summary>
    public void Apply(PlayerBase pBase, int round, bool isAllStar)
    {
        if (pBase != null)
        {
            frontCard = UIUtil.GetPrefab<FrontCardItem>(root_Card, Resources.Load<GameObject>("PlayerCard/FrontCard"), false);
            frontCard.Apply(pBase);

            // All-star matches use a fixed description. Other matches format string 911514 with
            // the round number.
            if (isAllStar)
            {
                UIUtil.SetLabel(label_Desc, 911818);
            }
            else
            {
                UIUtil.SetLabel(label_Desc, Manage.Utility.GetStringFormat(911514, round));
            }
        }

    }

    /// <summary>
    /// If ActiveUI returns null, nothing is applied and null is returned to the caller.
    /// </summary>
    static public SeasonMatchResultMVPBoxUI Open(PlayerBase pBase, int round, bool isAllStar, dgOnUIEvent onClick)
    {
        var ui = MainUI.ActiveUI<SeasonMatchResultMVPBoxUI>(UI.SeasonMatchResultMVPBoxUI,
            new UIResc("Season/SeasonMatchResultMVPBoxUI"), true);
        if (null != ui)
        {
            ui.Apply(pBase, round, isAllStar);
            ui.onClickNext = onClick;
        }

        return ui;
    }

    /// <summary>
    /// Plays the cancel sound on every close, including the one triggered by OK.
    /// </summary>
    static public void Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MainUI.InactiveUI<SeasonMatchResultMVPBoxUI>(UI.SeasonMatchResultMVPBoxUI);
    }

    /// <summary>
    /// The box is closed before the callback runs, so a following page opens with the popup already
    /// hidden.
    /// </summary>
    public void OnClickOk()
    {
        Close();

        if (onClickNext != null)
        {
            onClickNext();
        }
    }

    public void OnClickClose()
    {
        Close();
    }

}
