/*
 * Queues staff-skill activation events and plays them one at a time as a banner. The banner shows
 * the skill with a colour and background that match its buff type. ShowEventUI only enqueues.
 * OnUpdate starts the next event when nothing is playing, and Play sets isPlaying so later events
 * wait until InActive clears it and hides the banner. In AI games events start only during the
 * Throw state; in other games they start in any state where this UI is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStaffSkillEventUI : UIBase, Match.IGameStateUI
{
    [SerializeField] GameObject go_DebuffBG;
    [SerializeField] GameObject go_BuffBG;
    [SerializeField] GameObject go_BothBG;
    [SerializeField] UISprite sprite_ImageBG;

    [SerializeField] Unit.StaffSkillUI unit_staffSkill;

    class EventData
    {
        public FieldType userType;
        public int skillID;

        public EventData(FieldType _user, int _ID)
        {
            userType = _user;
            skillID = _ID;
        }
    }

    /// <summary>
    /// Limits the banner to one event at a time; Play sets it and only InActive clears it.
    /// </summary>
    bool isPlaying = false;
    Queue<EventData> queIDs = new Queue<EventData>();

    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public override void Init()
    {
        base.Init();

        InActive();
    }

    public void Play()
    {
        // Callers check that the queue is non-empty first, since Dequeue throws on an empty queue;
        // the event is removed before the skill lookup, so an ID with no table row is consumed
        // without showing anything.
        EventData data = queIDs.Dequeue();

        isPlaying = true;

        StaffSkillListData skillData = StaffSkillListTBL.GetData(data.skillID);
        if (skillData == null)
            return;

        if (unit_staffSkill != null)
            unit_staffSkill.Apply(data.skillID);

        // Maps the buff type to a colour-table index; any other buff type keeps index 0.
        int colorType = 0;
        switch (skillData.buffType)
        {
            case StaffSkillBuffType.Buff: colorType = 17; break;
            case StaffSkillBuffType.Debuff: colorType = 28; break;
            case StaffSkillBuffType.Both: colorType = 21; break;

        }
        UIUtil.SetColor(sprite_ImageBG, ContentsColorTBL.GetColor(colorType));

        UIUtil.SetActive(unit_staffSkill, true);
        // One background matches each of the three buff types, so at most one is shown, in step
        // with the colour chosen above.
        UIUtil.SetActive(go_DebuffBG, (skillData.buffType == StaffSkillBuffType.Debuff));
        UIUtil.SetActive(go_BuffBG, (skillData.buffType == StaffSkillBuffType.Buff));
        UIUtil.SetActive(go_BothBG, (skillData.buffType == StaffSkillBuffType.Both));
    }

    public void InActive()
    {
        isPlaying = false;

        UIUtil.SetActive(unit_staffSkill, false);
        UIUtil.SetActive(go_DebuffBG, false);
        UIUtil.SetActive(go_BuffBG, false);
        UIUtil.SetActive(go_BothBG, false);
    }

    /// <summary>
    /// 스킬 발동 이벤트 발생
    /// </summary>
    /// <param name="args"> 0:FieldType // 1:SkillIndex</param>
    public void ShowEventUI(params object[] args)
    {
        if (args == null || args.Length <= 0)
            return;

        // args[0] must unbox to FieldType and args[1] to int, or the casts throw
        // InvalidCastException.
        FieldType user = (FieldType)args[0];
        int skillID = (int)args[1];

        queIDs.Enqueue(new EventData(user, skillID));
    }
    //---------------------------------------------------------------------------
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        if (!isActive)
            return;
    }
    public void OnUpdate(Match.StateType state)
    {
        if (!isActive)
            return;

        // AI games hold queued events until the Throw state; other games start them on any update
        // while this UI is active.
        if (gameMgr.isAIGame)
        {
            if (state == Match.StateType.Throw)
            {
            if (!isPlaying &&
                queIDs.Count > 0)
                    Play();
            }
        }
        else
        {
            if (!isPlaying &&
            queIDs.Count > 0)
                Play();
        }
           
    }
    public void OnExit(Match.StateType state)
    {
        switch (state)
        {
            case Match.StateType.PitchAndSteal:
                break;
        }
    }
    public void SetActive(Match.StateType state)
    {
        bool bActive = false;
        // Manual games show the banner only in the pitching and throwing states, AI games show it
        // in every state, and any other game mode hides it.
        if (gameMgr.isManualGame)
        {
            switch (state)
            {
                case Match.StateType.PitchAndSteal:
                case Match.StateType.ThrowWait:
                case Match.StateType.ThrowStart:
                case Match.StateType.Throw: 
                    bActive = true; 
                    break;
            }
        }
        else if(gameMgr.isAIGame)
        {
            bActive = true; 
        }

        SetActive(bActive);
    }
}
