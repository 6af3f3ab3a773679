/*
 * Lists the staff training slot rows and relays their actions upward. Apply binds row i to slot
 * index i + 1 and points each row's actions at this object's relay methods, which pass them on to
 * the public actions the scene sets. Update polls every row's countdown, and Init, Clear and
 * Refresh pass down to each row.
 */
using UnityEngine;

public class StaffTrainingSceneUI : UIBase
{
    #region Definition

    #endregion

    #region Value
    /// <summary>
    /// The order of the array sets the slot numbers: element 0 is slot 1.
    /// </summary>
    [SerializeField]
    StaffTrainingListItemUI[] item_slots;


    public System.Action<StaffTrainingSlot> onTrainingStart;
    public System.Action<byte> onTrainingEnd;
    public System.Action<byte> onTrainingCancel;
    public System.Action<byte> onTrainingQuickEnd;
    public System.Action<byte> onTrainingAddSlot;
    #endregion


    #region Property
    StaffTrainingManager trainingMgr
    {
        get { return Singleton<StaffTrainingManager>.Inst; }
    }
    #endregion


    #region Operation
    public override void Init()
    {
        base.Init();

        // Rows are initialised here so their fixed texts are set before any Apply.
        for ( int i = 0; i < item_slots.Length; ++i )
            item_slots[i].Init();
    }

    public override void Clear()
    {
        // Rows are cleared before the base Clear runs.
        for ( int i = 0; i < item_slots.Length; ++i )
            item_slots[i].Clear();

        base.Clear();
    }

    public void Apply()
    {
        for ( int i = 0; i < item_slots.Length; ++i )
        {
            // The index is cast to byte, starting at 1 to match the manager's slot numbering.
            item_slots[i].Apply( (byte)(i + 1) );
            // The actions are reassigned on every Apply, replacing the previous handlers rather
            // than adding to them.
            item_slots[i].onTrainingStart = OnTrainingStart;
            item_slots[i].onTrainingEnd = OnTrainingEnd;
            item_slots[i].onTrainingCancel = OnTrainingCancel;
            item_slots[i].onTrainingQuickEnd = OnTrainingQuickEnd;
            item_slots[i].onTrainingAddSlot = OnTrainingAddSlot;
        }
    }

    /// <summary>
    /// Each call advances every row's countdown; rows outside Ing return at once.
    /// </summary>
    public void Update()
    {
        for ( int i = 0; i < item_slots.Length; ++i )
            item_slots[i].UpdateTimer();
    }

    /// <summary>
    /// Redraws every row from its cached slot data without fetching the slots again from the
    /// manager.
    /// </summary>
    public void Refresh()
    {
        for ( int i = 0; i < item_slots.Length; ++i )
            item_slots[i].Refresh();
    }
    #endregion


    #region Event
    /// <summary>
    /// Each relay forwards only when the scene has assigned its action; otherwise the event is
    /// dropped.
    /// </summary>
    public void OnTrainingStart( StaffTrainingSlot slot )
    {
        if ( null != onTrainingStart )
            onTrainingStart( slot );
    }

    public void OnTrainingEnd( byte slotIndex )
    {
        if ( null != onTrainingEnd )
            onTrainingEnd( slotIndex );
    }

    public void OnTrainingCancel( byte slotIndex )
    {
        if ( null != onTrainingCancel )
            onTrainingCancel( slotIndex );
    }

    public void OnTrainingQuickEnd(byte slotIndex)
    {
        if (null != onTrainingQuickEnd)
            onTrainingQuickEnd(slotIndex);
    }

    public void OnTrainingAddSlot(byte slotIndex)
    {
        if (null != onTrainingAddSlot)
            onTrainingAddSlot(slotIndex);
    }
    #endregion
}
