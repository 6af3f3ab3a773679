/*
 * MatchStart sub-scene that runs a short countdown before play. Enter shows the start panel with
 * both teams and the starting time. Each Execute call takes away the frame time and updates the
 * timer, and when the time reaches zero it starts the match once through the scene. Back presses
 * are absorbed with a sound and a message.
 */
using Manage;
using UnityEngine;
public class TurnVersusStart : TurnVersusSubScene
{
    private TurnVersusStartUI   ui              = null;
    private bool                bGameStart      = false;
    /// <summary>
    /// Seconds left before the match starts. Time.deltaTime is taken away each Execute call, so at
    /// 60 frames per second it reaches zero after about 300 frames.
    /// </summary>
    private float               currStartTime   = 5.0f;

    public            TurnVersusStart(TurnVersusScene root, bool bRootScene, bool bBackScene) : 
        base(root, TurnVersusSubScene.Type.MatchStart, bRootScene, bBackScene)
    {   
    }

    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);
        
        ui = sceneUI.ActiveUI(TurnVersusSubScene.Type.MatchStart) as TurnVersusStartUI;
        ui.Apply();
        ui.RefreshTime(currStartTime);

        
        MainBottomUI.Active(MainBottomUI.Type.Default, Utility.GetString(915050), null);//Versus
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(TurnVersusSubScene.Type.MatchStart);
        ui = null;
        
        base.Exit();
    }

    /// <summary>
    /// Returns true so the back press counts as handled and the countdown cannot be left this way.
    /// </summary>
    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        MessageUI.Active(912031, 1.0f, true);
        
        return true;
    }

    /// <summary>
    /// ui is used without a check, so Execute must only run after Enter has set it.
    /// </summary>
    public override void Execute()
    {
        currStartTime -= Time.deltaTime;
        ui.RefreshTime(currStartTime);

        // The bGameStart latch lets OnMatchStart run only once. Execute can still be called on
        // later frames while currStartTime keeps going below zero.
        if(currStartTime <= 0.0f && !bGameStart)
        {
            bGameStart = true;
            scene.OnMatchStart();
        }
    }
}
