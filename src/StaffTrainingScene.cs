/*
 * Controls the staff training sub-scene inside team management. Enter activates the scene UI,
 * wires its five actions to the handlers here, keeps it hidden, sets the bottom bar, clears any
 * reservation and requests training info. Adjust later shows the UI and fills it. Each handler
 * passes its slot or index unchanged to the matching sceneProtocol send, and Exit deactivates the
 * UI.
 */
using UnityEngine;

/// <summary> 스탭트레이닝 서브씬. </summary>
public class StaffTrainingScene : TeamManageSubScene
{
    #region Definition


    #endregion


    #region Value
    /// <summary>
    /// Static, so it outlives scene instances; Reservation sets it and CheckReservation, called on
    /// every Enter, clears it again.
    /// </summary>
    static public StaffBase reservationStaff = null;

    public StaffTrainingScene( TeamManageScene root
        , bool bRootScene, bool bBackScene )
        : base( root, Type.StaffTraining, bRootScene, bBackScene )
    {
    }

    public StaffTrainingSceneUI uiTrainingScene { get; private set; }
    #endregion


    #region Property


    #endregion


    #region Operation
    public override void Enter()
    {
        uiTrainingScene = sceneUI.ActiveStaffTrainingSceneUI();
        uiTrainingScene.onTrainingStart = OnTrainingStart;
        uiTrainingScene.onTrainingEnd = OnTrainingEnd;
        uiTrainingScene.onTrainingCancel = OnTrainingCancel;
        uiTrainingScene.onTrainingQuickEnd = OnTrainingQuickEnd;
        uiTrainingScene.onTrainingAddSlot = OnTrainingAddSlot;
        // The UI stays hidden until Adjust runs, after the info request.
        uiTrainingScene.SetActive( false );

        // BottomUI 수정
        MainBottomUI.Active( MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName( Type.StaffManage ) );

        CheckReservation();

        sceneProtocol.OnSend_R_STAFF_TRAINING_INFO();
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
        sceneUI.InactiveStaffTrainingSceneUI();
    }

    /// <summary>
    /// Relies on Enter having set uiTrainingScene; Apply also rewires every row's actions.
    /// </summary>
    public override void Adjust()
    {
        uiTrainingScene.SetActive( true );
        uiTrainingScene.Apply();
    }

    public void OnTrainingStart( StaffTrainingSlot slot )
    {
        sceneProtocol.OnSend_R_STAFF_TRAINING_START( slot );
    }

    public void OnTrainingEnd( byte slotIndex )
    {
        sceneProtocol.OnSend_R_STAFF_TRAINING_END( slotIndex );
    }

    public void OnTrainingCancel( byte slotIndex )
    {
        sceneProtocol.OnSend_R_STAFF_TRAINING_CANCEL( slotIndex );
    }

    public void OnTrainingQuickEnd(byte slotIndex)
    {
        sceneProtocol.OnSend_R_STAFF_TRAINING_QUICK_FINISH( slotIndex );
    }

    public void OnTrainingAddSlot(byte slotIndex)
    {
        sceneProtocol.OnSend_R_STAFF_TRAINING_SLOT_ADD( slotIndex );
    }


    static public void Reservation( StaffBase staff )
    {
        reservationStaff = staff;
    }

    /// <summary>
    /// Discards any staff set through Reservation.
    /// </summary>
    void CheckReservation()
    {
        reservationStaff = null;
    }
    #endregion


    #region Event


    #endregion
}
