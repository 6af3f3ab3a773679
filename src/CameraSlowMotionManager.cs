/*
 * Runs one slow-motion effect at a time by changing Time.timeScale. StartSlowMotion loads a table
 * entry for a kind, then either arms a delay phase or enters the play phase at once. The owner
 * must call Update every frame to advance the phases. An Auto entry ends by itself once playTime
 * passes; for other types, StopSlowMotion(kind) starts an end delay of delayTime_End that
 * Update_End counts down. EndData restores the time scale saved at start and clears curData, which
 * lets the next StartSlowMotion run.
 */
using UnityEngine;
using Match;

public class CameraSlowMotionManager
{
    private CameraSlowMotionData curData { get; set; }
    private bool bDelayCheck;
    private bool bPlayCheck;
    private float oriTimeScale;
    private float elapsedTime;
    private bool bUpdatePlay;
    private bool bUpdateEnd;

    public CameraSlowMotionManager()
    {

    }

    public void Update()
    {
        Update_Play();
        Update_End();
    }

    private void Update_Play()
    {
        if (!bUpdatePlay)
            return;

        if (null == curData)
            return;

        if (bDelayCheck)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= curData.delayTime)
            {
                bDelayCheck = false;
                bPlayCheck = true;
                elapsedTime = 0f;
                Time.timeScale = curData.timeScale;
            }
        }
        else if (bPlayCheck)
        {
            // Time.deltaTime is scaled by the slowed time scale, so the play phase is measured in
            // game time: with timeScale 0.5 and playTime 1, it lasts about 2 real seconds.
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= curData.playTime)
            {
                bPlayCheck = false;
                elapsedTime = 0f;
                // For non-Auto entries the slowed time scale stays in place after playTime, until
                // StopSlowMotion is called.
                if (curData.type == CameraSlowMotionType.Auto)
                {
                    EndData();
                }
            }
        }
    }

    private void Update_End()
    {
        if (!bUpdateEnd)
            return;

        elapsedTime += Time.deltaTime;
        if (elapsedTime >= curData.delayTime_End)
        {
            bUpdateEnd = false;
            EndData();
        }
    }

    public void StartSlowMotion(CameraSlowMotionKind kind)
    {
        // A start while another effect is active is ignored, so oriTimeScale keeps the value from
        // before the first effect.
        if (null != curData)
            return;

        curData = CameraSlowMotionTBL.Inst.GetSlowMontionData(kind);

        if (null == curData)
            return;

        Debug.LogError("slow start!!!!!!!!!!!");
        // Saved here so that EndData can put it back.
        oriTimeScale = Time.timeScale;
        elapsedTime = 0f;

        if (curData.delayTime != 0f)
        {
            bDelayCheck = true;
            bPlayCheck = false;
        }
        else
        {
            bDelayCheck = false;
            bPlayCheck = true;
            Time.timeScale = curData.timeScale;
        } 

        bUpdatePlay = true;
    }

    public void StopSlowMotion(CameraSlowMotionKind kind)
    {
        if (null == curData)
            return;

        // Only the kind that is running can be stopped this way; a different kind leaves it
        // active.
        if (kind != curData.kind)
            return;

        if (curData.type == CameraSlowMotionType.Auto)
        {
            EndData();
        }
        else
        {
            // elapsedTime is shared with Update_Play, so it is reset here to make the end delay
            // count from this call.
            bUpdateEnd = true;
            elapsedTime = 0f;
        }
    }

    public void StopSlowMotion()
    {
        if (null != curData)
            EndData();
    }

    private void EndData()
    {
        Debug.LogError("slow end!!!!!!!!!!!");
        elapsedTime = 0f;
        curData = null;
        bUpdateEnd = false;
        // EndData leaves bUpdatePlay untouched, but Update_Play returns early on
        // null data.
        Time.timeScale = oriTimeScale;
    }
}
