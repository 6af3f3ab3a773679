/*
 * Shows the current batter's name, photo and batting average during a match, and plays a home run
 * or grand slam effect, in response to the game states passed to OnEnter. Wait, info and lineup
 * states, inning changes and game end clear and hide everything. Batter admission and player
 * changes fill the panel from the attacking team's current batter unless there is no batter or the
 * batter's photo name is empty. The home-run state swaps the info group for the effect group.
 */
using UnityEngine;
using Unit;

using Manage;

public class StadiumDisplayUI : UIBase, Match.IGameStateUI
{
    /// <summary>
    /// Read through Match.Instance on each access, so it always reflects the current match.
    /// </summary>
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.Player batter { get { return gameMgr.attackTeam.curBatter; } }

    public GameObject infoGroup;
    public GameObject effGroup;

    [SerializeField] private UILabel playerFirstName;
    [SerializeField] private UILabel playerAVG;
    [SerializeField] private UILabel playerAVGTitle;

    [SerializeField] private UITexture playerPhoto;
    [SerializeField] private PlayerRecordUI recUI;

    [SerializeField] private GameObject effHR;
    [SerializeField] private GameObject effGS;

    public override void Init()
    {
        // The record helper is added at runtime and the average label is registered under B_AVG,
        // so recUI.Apply later fills playerAVG; Init must run before Apply, which uses recUI
        // without a null check.
        recUI = gameObject.AddComponent<PlayerRecordUI>();

        if (recUI != null)
        {
            recUI.AddUI(UnitEnum.PlayerRecord.B_AVG, playerAVG, null);
        }

        ClearDisplay();
    }

    public void Apply(PlayerBase baseData)
    {  
        // Null data hides the whole display instead of clearing its fields.
        if (baseData == null)
        {
            SetActive(false);
            return;
        }

        if (playerFirstName != null)
        {
            UIUtil.SetLabel(playerFirstName, baseData.name);
        }

        if (playerPhoto != null)
        {
            UIUtil.SetTexture(playerPhoto, Card.Utility.GetCardTexture(UnitEnum.Size.Large, baseData));
        }

        // The record shown comes from Manage.Utility.GetRecord(true), not from baseData.
        recUI.Apply(Manage.Utility.GetRecord(true));

        // Turns the title back on, since ClearDisplay hides it.
        UIUtil.SetActive(playerAVGTitle, true);

        ShowInfoUI(true);
        UIUtil.SetActive(this, true);
    }

    public void ShowInfoUI(bool bShow)
    {
        UIUtil.SetActive(infoGroup, bShow);
    }

    public void ShowEffUI(bool bShow)
    {
        UIUtil.SetActive(effGroup, bShow);
    }

    public void DeActiveEffect()
    {
        UIUtil.SetActive(effGS, false);
        UIUtil.SetActive(effHR, false);
    }

    /// <summary>
    /// Clears the player fields and turns both effects off first, then turns on exactly one: effGS
    /// for a grand slam, effHR otherwise.
    /// </summary>
    public void ShowHREffect(bool bGrandSlam)
    {
        ClearDisplay();
        DeActiveEffect();

        UIUtil.SetActive(effHR, (bGrandSlam == true) ? false : true);
        UIUtil.SetActive(effGS, (bGrandSlam == true) ? true : false);

        ShowEffUI(true);
    }

    /// <summary>
    /// Blanks the labels and photo and hides the average title, but leaves the info and effect
    /// groups for callers to show or hide.
    /// </summary>
    public void ClearDisplay()
    {
        if(playerFirstName != null)
        {
            playerFirstName.text = string.Empty;
        }

        if(playerAVG != null)
        {
            playerAVG.text = string.Empty;
        }

        if(playerPhoto != null)
        {
            playerPhoto.mainTexture = null;
        }

        if(playerAVGTitle != null)
        {
            UIUtil.SetActive(playerAVGTitle, false);
        }
    }

    public void OnEnter(Match.StateType type)
    {
        switch(type)
        {
            case Match.StateType.StartWait:
            case Match.StateType.Wait:
            case Match.StateType.MatchInfo:
            case Match.StateType.AttackLineupInfo:
            case Match.StateType.DefenseLineupInfo:
                ClearDisplay();
                ShowInfoUI(false);
                ShowEffUI(false);
                break;
            case Match.StateType.BatterAdmission:
            case Match.StateType.ChangePlayer:
                {
                    // With no batter, this gets the same reset as the waiting states.
                    if(Match.Instance.gameMgr.attackTeam.curBatter == null)
                    {
                        ClearDisplay();
                        ShowInfoUI(false);
                        ShowEffUI(false);
                    }
                    else
                    {
                        PlayerBase playerBase = Match.Instance.gameMgr.attackTeam.curBatter.playerBase;

                        // An empty photo name hides the display instead of showing the batter.
                        if (playerBase.playerData.playerPhoto.Equals(string.Empty))
                        {
                            ClearDisplay();
                            ShowInfoUI(false);
                            ShowEffUI(false);
                        }
                        else
                        {
                            Apply(playerBase);
                        }
                    }

                    break;
                }
            case Match.StateType.TurnEnd:
                DeActiveEffect();
                break;
            case Match.StateType.HomeRun:
                {
                    // ShowHREffect does not touch infoGroup, so the info group is hidden here
                    // explicitly.
                    ShowInfoUI(false);
                    ShowEffUI(true);
                    ShowHREffect(Match.Instance.gameMgr.gameInfo.turnResult == Match.TurnResult.Grandslam);
                    break;
                }
            case Match.StateType.ChangeInning:
            case Match.StateType.GameEnd:
                ClearDisplay();
                ShowInfoUI(false);
                ShowEffUI(false);
                break;
            case Match.StateType.None:
                ShowInfoUI(false);
                break;
        }
    }

    public void OnUpdate(Match.StateType type)
    {
        
    }

    public void OnExit(Match.StateType type)
    {

    }
}
