/*
 * Drives the steps of a tutorial. The abstract TutorialAction loads the step list for a tutorial
 * type, queues a sub-index for each not-yet-reached step whose action is 1, and reports finished
 * steps through CompleteAction. Get picks the concrete action for a type. TutorialAction_Enchant
 * stages players from TutorialEnchantTBL, and each Play dequeues the next step. A step either
 * finishes with Stop or opens an enchant effect and calls Pause; Update then waits for the effect
 * to close, resumes, redraws and plays on.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class TutorialAction_Enchant : TutorialAction
{
    /// <summary>
    /// Play casts each dequeued sub-index to this enum, so the nth queued action step runs as the
    /// nth member.
    /// </summary>
    public enum Type
    {
        goTeamManagement,
        goEnchant,
        PlayerSelect1,
        PlayerSelect2,
        Enchant,
        EnchantEnd,
        PlayerSelect3,
        PlayerSelect4,
        EnchantSuccess,
        EnchantSuccessEnd,
        Max
    }

    private PlayerEnchantScene enchantScene;
    private List<PlayerBase> enchantlist=new List<PlayerBase>();
    public TutorialAction_Enchant(TutorialInfoTBL.TYPE type,TutorialUI parent)
        :base(type,parent)
    {

    }
    public override void Play(int index)
    {
        // The step comes from the queue rather than from index; index is only what is reported
        // back through CompleteAction.
        currentType = queue.Dequeue();
        currentIndex=index;
        switch((Type)currentType)
        {
            case Type.goTeamManagement:
                // Hides the tutorial UI and loads the team management scene, then returns without
                // calling Stop or Pause.
                parent.Hide(index,true);
                AppScene.Load(SceneType.TeamManageScene, 0, false);
                Log.LogSystem.OnSend_TutorialEnchant_Log(1);
                return;
            case Type.goEnchant:
                (ActionObject as TeamManageSceneManager).Change(TeamManageSubScene.Type.PlayerEnchant, false);
                SetPlayer();
                Log.LogSystem.OnSend_TutorialEnchant_Log(2);
                break;
            case Type.PlayerSelect1:
                SetlectPlayer(0);
                break;
            case Type.PlayerSelect2:
                SetlectPlayer(1);
                break;
            case Type.Enchant:
                SetEnchant(false);
                Pause();
                Log.LogSystem.OnSend_TutorialEnchant_Log(3);
                return;
            case Type.EnchantEnd:                
                break;
            case Type.PlayerSelect3:
                SetlectPlayer(0);
                break;
            case Type.PlayerSelect4:
                SetlectPlayer(1);
                break;
            case Type.EnchantSuccess:
                SetEnchant(true);
                Pause();
                Log.LogSystem.OnSend_TutorialEnchant_Log(4);
                return;
            case Type.EnchantSuccessEnd:                
                break;
        }
        currentIndex=index;
        Stop();
    }

    public override void Update()
    {
        // Only the two paused enchant steps poll; the wait ends when the enchant effect UI reports
        // IsClose.
        if(currentType==(int)Type.Enchant||currentType==(int)Type.EnchantSuccess)
        {
            if( MainUI.GetUI<EffectPlayerEnchant>(UI.CardDraft).IsClose())
            {
                // Resume resets currentType, which also keeps this check from firing again before
                // Play sets the next step.
                Resume();
                //화면을 강제로 다시 그림.
                enchantScene.uiScene.Apply(enchantlist, null, null);
                Play(Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex);
            }
        }
    }


    private void SetPlayer()
    {
        enchantScene=ActionObject as PlayerEnchantScene;
        List<TutorialEnchantData> temp= TutorialEnchantTBL.GetData();
        for (int i = 0; i < temp.Count; i++)
        {
            // Unique IDs are the 1-based table positions, and playerEnchant is taken from
            // EnchantMaterial.
            PlayerBase p=new PlayerBase(i+1, temp[i].PlayerID);
            p.playerEnchant = temp[i].EnchantMaterial;
            enchantlist.Add(p);
        }
        // The first player starts at 50 enchant points, and SetlectPlayer raises this to 100 at
        // PlayerSelect3.
        enchantlist[0].playerEnchantPoint = 50;
        enchantScene.uiScene.Apply(enchantlist, null, null);
    }

    /// <summary>
    /// 0이면 첫번째 슬롯 1이면 두번째슬롯
    /// </summary>
    /// <param name="index"></param>
    private void SetlectPlayer(int index)
    {
        if(currentType==(int)Type.PlayerSelect3)
        {
            enchantlist[0].playerEnchantPoint =100;
        }
        // Index 0 fills only the first slot; any other index fills both slots with the first and
        // second players.
        if (index == 0)
        {
            enchantScene.uiScene.Apply(enchantlist, enchantlist[0], null);
        }
        else
        {
            enchantScene.uiScene.Apply(enchantlist, enchantlist[0], enchantlist[1]);
        }
    }

    /// <summary>
    /// false면 실패 연출, true면 성공 연출
    /// </summary>
    /// <param name="bSuccess"></param>
    private void SetEnchant(bool bSuccess)
    {
        if(!bSuccess)
        {
            EffectPlayerEnchant.Open(enchantlist[0], enchantlist[1], enchantlist[0], bSuccess);
        }
        else
        {
            // The success result is a new player with the same playerID and uniqueID plus 100,
            // while the list's first player gains one enchant level; uniqueID 1, for example,
            // gives a result with uniqueID 101.
            PlayerBase item = new PlayerBase(enchantlist[0].uniqueID+100 , enchantlist[0].playerID);
            enchantlist[0].playerEnchant++;
            EffectPlayerEnchant.Open(item, enchantlist[1], enchantlist[0], bSuccess);
        }
        // The second player is removed as the consumed material, so the former third entry becomes
        // the second for the later selection steps.
        enchantlist.RemoveAt(1);
        enchantScene.uiScene.Apply(enchantlist, null, null);       
                       
    }
    
}
public abstract class TutorialAction
{
    protected TutorialUI parent;
    protected List<TutorialStepData> list=new List<TutorialStepData>();
    //튜토리얼 컨텐츠 한개를 진행하는 종합적인 객체
    protected object ActionObject = null;
    //튜토리얼 소행순서의 단계수
    protected Queue<int> queue=new Queue<int>();
    
    //튜토리얼이 동작하는 단계수
    protected int currentIndex = 0;
    public int currentType = -1;
    
    public Action<int> CompleteAction;

    public abstract void Play(int index);
    public abstract void Update();

    public TutorialAction(TutorialInfoTBL.TYPE type, TutorialUI _parent)
    {
        this.parent = _parent;
        list = TutorialStepTBL.GetData(type);
        int subIndex = 0;
        // Only steps with action 1 get a sub-index, and steps at list positions below
        // CurrentTutorialSubIndex advance the counter without being queued. For example, with a
        // saved index of 2 and action steps at positions 0, 1 and 3, only sub-index 2 is queued.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].action == 1)
            {
                if (Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex>i)
                    subIndex++;
                else
                    queue.Enqueue(subIndex++);
            }
        }
    }

    /// <summary>
    /// currentIndex is zero after Stop and after Resume, and also before the first Play.
    /// </summary>
    public bool IsEnd()
    {
        return currentIndex == 0;
    }
    /// <summary>
    /// 튜토리얼 컨텐츠를 중지
    /// </summary>
    protected void Stop()
    {
        // CompleteAction must be assigned before a step finishes; it receives the index that was
        // passed to Play.
        CompleteAction(currentIndex);
        currentIndex = 0;
        currentType = -1;
    }
    /// <summary>
    /// 다시 재개 가능
    /// </summary>
    protected void Pause()
    {
        // Reports completion but keeps currentIndex and currentType, so Update can still recognise
        // the paused step.
        CompleteAction(currentIndex);
        
    }
    /// <summary>
    /// 정지한뒤 나중에 다시 재개시 해주는 부분
    /// </summary>
    public void Resume()
    {
        currentIndex = 0;
        currentType = -1;
    }

    /// <summary>
    /// 튜토리얼 종류에 맞는 액션을 생성
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ui"></param>
    /// <returns></returns>
    public static TutorialAction Get(TutorialInfoTBL.TYPE type, TutorialUI ui)
    {
        TutorialAction item=null;
        // A type without a case returns null.
        switch(type)
        {
            case TutorialInfoTBL.TYPE.Roaster:
                item = new TutorialAction_Roaster(type, ui);
                break;
            case TutorialInfoTBL.TYPE.Enchant:
                item = new TutorialAction_Enchant(type, ui);
                break;
            case TutorialInfoTBL.TYPE.Training:
                item = new TutorialAction_Training(type, ui);
                break;
            case TutorialInfoTBL.TYPE.InGame:
                item = new TutorialAction_InGame(type, ui);
                break;
        }
        return item;
    }
    /// <summary>
    /// Stores the object that Play casts ActionObject to; it must be of the matching type before
    /// the step that uses it runs.
    /// </summary>
    public void SetData(object ob)
    {
        ActionObject = ob;
    }
}
