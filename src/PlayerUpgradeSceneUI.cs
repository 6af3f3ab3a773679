/*
 * Tab bar view for the player upgrade screen: it fills the four tab titles from the string table
 * and relays button clicks to callbacks that PlayerUpgradeScene assigns in Enter. Each tab handler
 * plays the menu select sound and then calls its callback only if one is set. The toggles are only
 * ever switched on, to mirror the tab the scene has opened.
 */
using UnityEngine;

public class PlayerUpgradeSceneUI : UIBase 
{
    #region Label
    [SerializeField]
    private UILabel label_EnchantTitle;                           ///< 강화화면
    [SerializeField]
    private UILabel label_TrainingTitle;                          ///< 훈련화면
    [SerializeField]
    private UILabel label_AwakenTitle;                            ///< 각성화면
    [SerializeField]
    private UILabel label_LimitBreak;                             ///< 한계돌파
    #endregion Label

    #region Toggle
    [SerializeField]
    private UIToggleGx toggle_Enchant;
    [SerializeField]
    private UIToggleGx toggle_Training;
    [SerializeField]
    private UIToggleGx toggle_Awaken;
    [SerializeField]
    private UIToggleGx toggle_LimitBreak;
    #endregion Toggle

    #region Event
    /// <summary>
    /// onBackScene returns bool so the scene's OnBack fits it, though OnClick_Back discards the
    /// result. The tab callbacks mix dgOnClickTap and System.Action, both taking no arguments and
    /// returning nothing.
    /// </summary>
    public dgOnIsEvent onBackScene;
    public dgOnClickTap onClickEnchant;
    public dgOnClickTap onClickTraining;
    public System.Action onClickAwaken;
    public System.Action onClickLimitBreak;
    #endregion Event

    #region Base

    /// <summary>
    /// Titles are set once in Start, not in Init, so calling Init again does not reload them.
    /// </summary>
    void Start()
    {
        UIUtil.SetLabel(label_EnchantTitle, 925501);
        UIUtil.SetLabel(label_TrainingTitle, 925601);
        UIUtil.SetLabel(label_AwakenTitle, 925662);
        UIUtil.SetLabel(label_LimitBreak, 973001);
    }

    public override void Init()
    {
        base.Init();


    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Sets only the given tab's toggle on and never turns the others off; None matches no case and
    /// changes nothing, and a missing toggle is skipped.
    /// </summary>
    public void Apply(TeamManage.PlayerUpgrade.SceneState state)
    {
        switch (state)
        {
            case TeamManage.PlayerUpgrade.SceneState.Enchant :  
                if (null != toggle_Enchant) 
                    toggle_Enchant.value = true;    
                break;
            case TeamManage.PlayerUpgrade.SceneState.Training :  
                if (null != toggle_Training) 
                    toggle_Training.value = true;    
                break;
            case TeamManage.PlayerUpgrade.SceneState.Awaken :  
                if (null != toggle_Awaken) 
                    toggle_Awaken.value = true;    
                break;
            case TeamManage.PlayerUpgrade.SceneState.LimitBreak :  
                if (null != toggle_LimitBreak) 
                    toggle_LimitBreak.value = true;    
                break;
        }
    }
    #endregion Base

    #region Event

    public delegate bool dgOnIsEvent();

    /// <summary>
    /// Unlike the tab handlers, the back button plays no sound.
    /// </summary>
    public void OnClick_Back()
    {
        if (null != onBackScene)
            onBackScene();
    }

    public delegate void dgOnClickTap();

    public void OnClick_PlayerEnchantTap()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickEnchant)
            onClickEnchant();
    }

    public void OnClick_PlayerTrainingTap()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickTraining)
            onClickTraining();
    }

    public void OnClick_PlayerAwakenTap()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickAwaken)
            onClickAwaken();
    }

    public void OnClick_PlayerLimitBreakTap()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickLimitBreak)
            onClickLimitBreak();
    }

    #endregion Event
}
