/*
 * Shows the select step for a chosen destination card: a stat comparison, either the head-specific
 * info panel or the general one, and the staff info box. Enter and Exit toggle visibility. Apply
 * has to run after Enter, because Enter clears the stat view flags that Apply sets. Buttons play a
 * sound and raise optional delegates.
 */
using UnityEngine;

public class StaffRosterSelectStepUI : UIBase, IState
{
    [SerializeField]
    StaffRosterSelectInfoUI infoUI;
    [SerializeField]
    StaffRosterHeadSelectInfoUI headInfoUI;
    [SerializeField]
    StaffStatCompareUI compareUI;
    [SerializeField]
    StaffInfoBoxUI staffInfoBox;

    public dgOnUIEvent onEnterEvent;
    public System.Action<int> onClickSkillInfo;
    public System.Action onClickExpUp;
    public System.Action onClickTranscent;
    public System.Action onClickTraining;

    private bool isAllStat = false;
    private bool isPitcher = false;
    private StaffRosterSetInfo setInfo;

    public void Enter()
    {
        SetActive(true);

        isAllStat = false;
        isPitcher = false;

        if (null != onEnterEvent)
        {
            onEnterEvent();
        }
    }

    public void Execute()
    {
    }

    public void Exit()
    {
        SetActive(false);
    }
    
    public void Apply(StaffRosterSetInfo setInfo)
    {
        this.setInfo    = setInfo;
        // Only Manager and Head destinations let OnClickStatBox flip the comparison. isPitcher
        // starts true only for a Pitcher destination, so those two start with isPitcher false.
        isAllStat       = (setInfo.destType == StaffPosition.Manager || setInfo.destType == StaffPosition.Head) ? true : false;
        isPitcher       = (setInfo.destType == StaffPosition.Pitcher) ? true : false;

        compareUI.Apply(this.setInfo, isPitcher);

        if (setInfo.destType == StaffPosition.Head)
        {
            headInfoUI.SetActive(true);
            infoUI.SetActive(false);

            // The skill click handler is handed over before Apply so the head panel gets it.
            // destStaff.staff may be null when destType came from the selected slot.
            headInfoUI.onClickSkillInfo = onClickSkillInfo;
            headInfoUI.Apply(this.setInfo.destStaff.staff, setInfo);
            staffInfoBox.Apply(this.setInfo.destStaff.staff, setInfo.rosterNo, false);
        }
        else
        {
            headInfoUI.SetActive(false);
            infoUI.SetActive(true);
            infoUI.Apply(this.setInfo.destStaff.staff);
            staffInfoBox.Apply(this.setInfo.destStaff.staff, setInfo.rosterNo, false);
        }
    }

    public void OnClickStatBox()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        
        if (isAllStat == false)
        {
            return;
        }

        // Each accepted click flips the view and reapplies the comparison using the stored
        // setInfo.
        isPitcher = !isPitcher;
        compareUI.Apply(setInfo, isPitcher);
    }

    public void OnClickExpUp()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickExpUp)
        {
            onClickExpUp();
        }
    }

    public void OnClickTranscent()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickTranscent)
        {
            onClickTranscent();
        }
    }

    public void OnClickTraining()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onClickTraining)
        {
            onClickTraining();
        }
    }
}
