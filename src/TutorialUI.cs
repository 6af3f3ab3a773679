/*
 * Runs one tutorial as a sequence of pooled TutorialItemUI steps. Awake builds the TutorialAction
 * for the manager's current tutorial and routes its completion to OnNextStep. Apply builds one
 * item per step row, and Play shows the item at the manager's sub-index, so both depend on Awake
 * having created the action. The manager's CurrentTutorialSubIndex is the shared cursor that
 * OnNextStep, Hide and OnNextPlay move forward. Finishing the last step either sends a completion
 * request or ends the tutorial locally.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialUI : UIBase
{
    [SerializeField] GameObjectPool pool;
    [SerializeField] GameObject pool_parent;
    [SerializeField] GameObject btn_Skip;
    TutorialAction action = null;

    public bool bHide = false;
    public List<TutorialItemUI> ItemList = new List<TutorialItemUI>();
    int CurrentIndex = 0;
    int CompleteCount = 0;

    public static TutorialUI Open(object ob, bool bPlay = true)
    {
        TutorialUI ui = MainUI.ActiveUI<TutorialUI>(UI.TutorialUI, new UIResc("Tutorial/TutorialUI"));
        if (ui != null)
        {
            ui.Apply(ob, bPlay);
        }
        return ui;
    }
    
    void Awake()
    {
        action = TutorialAction.Get(Singleton<TutorialManager>.Inst.CurrentTutorial, this);
        // Finishing an action advances the tutorial through OnNextStep, the same path a pressed
        // step takes.
        action.CompleteAction = OnNextStep;
        // The skip button is shown only in a full build.
        UIUtil.SetActive(btn_Skip, Singleton<TutorialManager>.Inst.isFullBuild);
    }

    void Apply(object ob, bool bPlay)
    {
        List<TutorialStepData> data = TutorialStepTBL.GetData(Singleton<TutorialManager>.Inst.CurrentTutorial);

        CurrentIndex = Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex;
        // Index of the last step, so 5 rows give a CompleteCount of 4.
        CompleteCount = data.Count - 1;

        // Returns earlier items to the pool before building new ones, so ItemList index i matches
        // row i.
        pool.Remove(pool_parent);
        ItemList.Clear();

        for (int i = 0; i < data.Count; i++)
        {
            GameObject go = pool.AddChild(pool_parent);
            ItemList.Add(go.GetComponent<TutorialItemUI>());
            go.GetComponent<TutorialItemUI>().Apply(data[i], this);
            // Setting the callbacks after Apply is enough, because Apply leaves the item hidden
            // and it cannot be pressed until Play shows it.
            go.GetComponent<TutorialItemUI>().onNext = OnNextStep;
            go.GetComponent<TutorialItemUI>().onAction = OnAction;
        }

        if (bPlay)
        {
            Play();
        }

        // The action receives the caller's object after the items exist, even when playback is
        // deferred.
        action.SetData(ob);
    }

    public void Play()
    {
        ItemList[Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex].gameObject.SetActive(true);
        action.Resume();
        bHide = false;
    }
    
    public void OnSkip()
    {
        OnReceiveComplete();
    }

    /// <summary>
    /// Hides the finished step. At the last index, the server is asked to record completion only
    /// when this tutorial is not yet complete, team creation is not in progress and this is not a
    /// full build; otherwise the tutorial ends locally at once. The sub-index advances in every
    /// case.
    /// </summary>
    void OnNextStep(int index)
    {
        ItemList[index].gameObject.SetActive(false);

        if (index == CompleteCount)
        {
            if (Singleton<TutorialManager>.Inst.IsComplete(Singleton<TutorialManager>.Inst.CurrentTutorial) == false
                && Singleton<TutorialManager>.Inst.isEnterTeamCreate == false &&  Singleton<TutorialManager>.Inst.isFullBuild == false)
            {
                DataGlobalProtocol.OnSend_R_TUTORIAL_COMPLETE((int)Singleton<TutorialManager>.Inst.CurrentTutorial);
            }
            else
            {
                OnReceiveComplete();
            }
        }
        else
        {
            ItemList[index + 1].gameObject.SetActive(true);
        }

        Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex = index + 1;
    }

    /// <summary>
    /// With bUpdate true, the cursor moves past the hidden step so a later Play shows the next one.
    /// With false, the cursor stays put and the action for this step starts instead.
    /// </summary>
    public void Hide(int index, bool bUpdate = true)
    {
        ItemList[index].gameObject.SetActive(false);
        bHide = true;

        if (bUpdate)
        {
            Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex = index + 1;
        }
        else
        {
            action.Play(index);
        }
    }

    public bool IsHide()
    {
        return bHide;
    }

    /// <summary>
    /// Hides whichever steps are visible, then advances the cursor by one and shows that step.
    /// </summary>
    public void OnNextPlay()
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].gameObject.activeSelf == true)
            {
                ItemList[i].gameObject.SetActive(false);
            }
        }

        Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex++;
        Play();       
    }

    /// <summary>
    /// Starts the step's action only after the previous one has ended, so presses during a running
    /// action are ignored.
    /// </summary>
    void OnAction(int index)
    {
        if (action.IsEnd() == true)
        {            
            action.Play(index);
        }
    }

    /// <summary>
    /// The action is driven every frame while this UI is active.
    /// </summary>
    void Update()
    {
        action.Update();
    }

    public void OnReceiveComplete()
    {
        Singleton<TutorialManager>.Inst.End(Singleton<TutorialManager>.Inst.CurrentTutorial);
    }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        return true;
    }

    public void OnClose()
    {
        this.gameObject.SetActive(false);
    }



}
