/*
 * Builds a scrollable strip of team emblems from SurvivalTeamSelectTBL and treats whichever emblem
 * is centered as the chosen team. Init wires UICenterOnChild to OnCenterTeam and creates the
 * emblem pool. Apply rebuilds one item per table row and schedules centering on the user's own
 * team. Each new centering updates selectTeamID, the name label and the emblem sizes. OK reports
 * selectTeamID, which is 0 if no emblem has been centered yet.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SurvivalSelectTeamUI : UIBase
{
    [SerializeField]
    private Unit.StringUIs stringUIs;
    [SerializeField]
    private UILabel label_TeamName;
    [SerializeField]
    private UIScrollView uiScrollView;
    [SerializeField]
    private UIGrid uiGrid;
    [SerializeField]
    private UICenterOnChild centerOnChild;


    private GameObjectPool goPool;
    private List<SurvivalSelectTeamItemUI> lstItemUI;
    private int selectTeamID;

    public Action<int> onClickOK;

    public override void Init()
    {
        base.Init();

        centerOnChild.onCenter = OnCenterTeam;

        GameObject goEmblem = UIManager.LoadOBJ(new UIResc("Survival/SurvivalSelectTeamItemUI"));
        goPool = GameObjectPool.MakeComponent(base.gameObject, goEmblem, 10, 10);
        lstItemUI = new List<SurvivalSelectTeamItemUI>();

        selectTeamID = 0;

        SetStaticUIs();
    }

    private void SetStaticUIs()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 917004);
        Unit.StringUIs.SetLabel(stringUIs, 1, 917006);
    }

    public void Apply()
    {
        Dictionary<int, SurvivalTeamSelectData> dicData = SurvivalTeamSelectTBL.GetDicData();
        if (null != dicData)
        {
            SetEmblemUI(dicData);
        }
    }

    private void SetEmblemUI(Dictionary<int, SurvivalTeamSelectData> dicData)
    {
        goPool.Remove(uiGrid.gameObject);
        lstItemUI.Clear();

        foreach (KeyValuePair<int, SurvivalTeamSelectData> pair in dicData)
        {
            GameObject go = goPool.AddChild(uiGrid.gameObject);
            if (null != go)
            {
                SurvivalSelectTeamItemUI selectTeamItem = go.GetComponent<SurvivalSelectTeamItemUI>();
                selectTeamItem.Apply(pair.Value);
                lstItemUI.Add(selectTeamItem);

                if(pair.Value.teamID == Singleton<UserBase>.Inst.TeamNo)
                {
                    // The coroutine waits 0.1 s, so by the time CenterOn runs the grid has already
                    // been repositioned by the calls after this loop.
                    StartCoroutine(doUpdateMyTeam(go));
                }
            }
        }

        uiScrollView.ResetPosition();
        uiGrid.Reposition();
    }

    private IEnumerator doUpdateMyTeam(GameObject goCenter)
    {        
        yield return new WaitForSeconds(0.1f);

        if (goCenter != null && centerOnChild != null)
        {
            centerOnChild.CenterOn(goCenter.transform);
        }
    }

    private void SetTeamName()
    {
        // The byte cast keeps only the low 8 bits of selectTeamID.
        string teamName = Manage.Utility.GetTeamName((byte)selectTeamID, UnitEnum.Language.Korean, UnitEnum.Length.Full);
        UIUtil.SetLabel(label_TeamName, teamName);
    }

    private void SetEmblemSize()
    {
        for (int i = 0; i < lstItemUI.Count; ++i)
        {
            Vector3 scale = new Vector3();
            if (selectTeamID == lstItemUI[i].teamID)
            {
                // The chosen emblem is drawn at full size and every other emblem at 0.4.
                scale = new Vector3(1.0f, 1.0f);
            }
            else
            {
                scale = new Vector3(0.4f, 0.4f);
            }

            lstItemUI[i].SetEmeblemSize(scale);
        }
    }

    private void OnCenterTeam(GameObject currObj)
    {
        SurvivalSelectTeamItemUI selectTeamUI = currObj.GetComponent<SurvivalSelectTeamItemUI>();
        // Centering again on the team that is already chosen is ignored, so the sound and resizing
        // do not repeat.
        if (selectTeamUI.teamID == selectTeamID)
        {
            return;
        }

        AppSound.PlayUISound(UIEffectSound.Ok);
        selectTeamID = selectTeamUI.teamID;

        SetTeamName();
        SetEmblemSize();
    }

    public void OnClickOK()
    {
        if (onClickOK != null)
        {
            onClickOK(selectTeamID);  
        }
    }
}
