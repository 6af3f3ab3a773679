/*
 * Tracks training slots and lobby-level training counters. Each TrainingSlotData binds one player
 * card to a slot and looks up its cost row by card kind and enchant step. It also runs an expire
 * timer that splits an active slot into in progress or complete. TrainingManager keeps the slots
 * in a singleton list filled through Add, which applies the player and, when a step is given,
 * activates the slot with that step and remaining time. A slot index with no entry in the list is
 * treated as locked.
 */
using System.Collections.Generic;

// -------------------------------------------------------------------------------
public class TrainingSlotData
{
    public TrainingSlotData(byte slotIndex)
    {
        this.slotIndex = slotIndex;
        // The timer must exist before Clear, because Clear resets it.
        xExpireTimer = new ExpireTimer();
        
        Clear();
    }

    private ExpireTimer xExpireTimer;

    public byte slotIndex { get; private set; }
    public int cardUID { get; private set; }
    public int enchantStep { get; private set; }
    public int trainingStep { get; private set; }
    /// <summary>
    /// Defaults to 1 when no cost row is loaded.
    /// </summary>
    public int trainingStepMax { get { return (data == null) ? 1 : data.trainingMaxCount; } }
    
    public PlayerBase player { get; private set; }
    public TrainingCostData data { get; private set; }
    public TrainingCostData.Cost cost { get; private set; }
    public ExpireTimer expireTimer { get { return xExpireTimer; } }

    // 활성 여부
    public bool isActive { get; private set; }

    // 마지막 훈련 여부
    public bool isTrained { get { return (isActive || 1 < trainingStep) ? true : false; } }

    // 진행 중 여부
    public bool isTraining { get { return (isActive && true != xExpireTimer.isExpire) ? true : false; } }

    // 완료 〉 보상 상태
    public bool isComplete { get { return (isActive && true == xExpireTimer.isExpire) ? true : false; } }

    // 빈 슬롯
    public bool isEmpty { get { return (cardUID == 0) ? true : false; } }


    ////////////////////////////////////////////////////////////////////////////
    // 구조체 초기화
    public void Clear()
    {
        cardUID = 0;
        enchantStep = 0;
        trainingStep = 0;

        player = null;
        data = null;
        cost = null;

        isActive = false;
        xExpireTimer.Active(0.0f);
    }

    // player
    public bool Apply(PlayerBase player)
    {
        if (player != null)
        {
            // Cards at enchant 10 or higher cannot be trained; the slot is emptied and false
            // returned.
            if (10 <= player.playerEnchant)
            {
                Clear();
                return false;
            }

            this.player = player;
            cardUID = player.uniqueID;
            enchantStep = player.playerEnchant;
            trainingStep = 1;

            cost = null;

            isActive = false;

            data = TrainingCostTBL.GetData(player.cardKind, enchantStep);
            // Cost is taken for step 1 right after the row is found, and the timer is reset so the
            // slot starts idle.
            cost = (data == null) ? null : data.GetCost(trainingStep);

            xExpireTimer.Active(0.0f);
        }

        // True only when a cost row was found; with a null player the slot's current data decides
        // the result.
        return (data != null) ? true : false;
    }

    public bool Active(int trainingStep, int remainTime)
    {
        // The step comes first because AdjustStep also loads the cost; if it fails, time and
        // training state stay untouched.
        if (AdjustStep(trainingStep) == false)
        {
            return false;
        }

        if (AdjustTime(remainTime) == false)
        {
            return false;
        }

        return true;
    }

    public bool Cancel()
    {
        if (player != null)
        {
            player.SetTrainingState(false);
        }

        Clear();
        return true;
    }

    public bool Finish(int enchant)
    {
        enchantStep = enchant;

        if (player == null)
            return false;

        // With enchant 0 the card's current enchant plus one is used instead, for example 4
        // becomes 5.
        if (enchantStep == 0)
        {
            enchantStep = player.playerEnchant + 1;
        }

        player.playerEnchant = enchantStep;

        // The cost row is reloaded for the new enchant step, while cost and trainingStep keep
        // their old values.
        data = TrainingCostTBL.GetData(player.cardKind, enchantStep);
        if (data == null)
            return false;

        return true;
    }


    public bool AdjustStep(int trainingStep)
    {
        this.trainingStep = UnityEngine.Mathf.Max(1, trainingStep);  // int.MaxValue가 넘어옴 ...  간헐적으로 트레이닝 하는 중에 1회 훈련 상태정보 진입시 마다 실행
        if (data == null)
            return false;

        cost = data.GetCost(this.trainingStep);
        if (cost == null)
            return false;

        return true;
    }

    public bool AdjustTime(int remainTime)
    {
        // A remaining time of 0 marks the slot inactive. The timer restarts only for a nonzero
        // time, and the player's training flag follows isActive.
        isActive = (remainTime != 0) ? true : false;
        if (isActive)
        {
            xExpireTimer.Active(remainTime);
        }

        if (player != null)
        {
            player.SetTrainingState(isActive);
        }

        return true;
    }
}

// -------------------------------------------------------------------------------
public class TrainingLobbyData
{
    public TrainingLobbyData()
    {
        Clear();
    }

    public byte trainingCount { get; private set; }
    public bool isEvent { get; private set; }

    public void Clear()
    {
        trainingCount = 0;
        isEvent = false;
    }

    public void SetData(byte trainingCount, bool isEvent)
    {
        this.trainingCount = trainingCount;
        this.isEvent = isEvent;
    }
}

// -------------------------------------------------------------------------------
public class TrainingManager : Singleton<TrainingManager>
{
    public TrainingManager()
    {
        // 3 is only the initial capacity; Add sets no limit.
        lstData = new List<TrainingSlotData>(3);
        lobbyData = new TrainingLobbyData();
    }

    public bool isValid
    {
        get
        {
            return (0 < lstData.Count) ? true : false;
        }
    }

    public List<TrainingSlotData> lstData { get; private set; }
    public TrainingLobbyData lobbyData { get; private set; }


	public void Initialize()
    {
    }

    public void Destroy()
    {
        lstData.Clear();
        lobbyData.Clear();
    }

    public void Cleanup()
    {
        // Unlike Destroy, this keeps the lobby data.
        lstData.Clear();
    }

    public void Add(byte slotIndex, PlayerBase player, int trainingStep, int remainTime)
    {
        var data = new TrainingSlotData(slotIndex);

        if (player != null)
        {
            // The result of Apply is ignored, so a slot without a cost row is still added.
            data.Apply(player);
        }

        // A step of 0 leaves the slot applied but inactive.
        if (0 < trainingStep)
        {
            data.Active(trainingStep, remainTime);
        }
        lstData.Add(data);
    }

    public void Clean()
    {
        foreach (var data in lstData)
        {
            // Slots that are neither active nor past step 1 are emptied, but their entries stay in
            // the list.
            if (data != null && data.isTrained == false)
            {
                data.Clear();
            }
        }
    }

    public TrainingSlotData GetDataBySlotIDx(byte slotIndex)
    {
        foreach (var data in lstData)
        {
            if (data.slotIndex == slotIndex)
            {
                return data;
            }
        }

        return null;
    }

    public TrainingSlotData GetDataByCardUID(int UID)
    {
        foreach (var data in lstData)
        {
            if (data.cardUID == UID)
            {
                return data;
            }
        }

        return null;
    }

    // 슬롯 잠금 여부
    public bool CheckLockState(byte slotIdx)
    {
        foreach (var data in lstData)
        {
            if (data.slotIndex == slotIdx)
            {
                // Any entry for the index, even an empty slot, means the slot is unlocked.
                return false;
            }
        }
        
        return true;
    }


    public void SetTrainingLobbyData(byte trainingCount, bool isEvent)
    {
        lobbyData.SetData(trainingCount, isEvent);
    }
}
