/*
 * Two panels of the occupy field screen. Each fills a pooled grid of items and forwards clicks to
 * public Action fields that the owner assigns. The bar lists every buff row from the buff table,
 * ticks a new-match countdown label in Update until the timer expires, and forwards new-match and
 * enter-game presses. The club panel lists a club's users, its emblem and, for the own club, the
 * club point, and it drives a selection popup from user clicks. Init must run before Apply: it
 * creates the pools when none is assigned in the inspector, plus the club panel's item list.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Manage;
using Club;

/// <summary>
/// Shows buff items, a new-match countdown and an enter-game button for the field index given to
/// Apply.
/// </summary>
public class ClubOccupyFieldBottomBarUI : UIBase
{
    [SerializeField] private UIScrollView sv;
    [SerializeField] private UIGrid grid;
    [SerializeField] private GameObjectPool goPool;
    [SerializeField] private GameObject goPrefab;
    [SerializeField] private UILabel label_NewMatch;
    [SerializeField] private UIButtonEx button_NewMatch;
    [SerializeField] private UIButtonEx button_EnterGame;

    /// <summary>
    /// Each callback is skipped when null. The new-match callback receives the field index stored
    /// by Apply.
    /// </summary>
    public System.Action<int> onClickNewMatch = null;
    public System.Action onClickEnterGame = null;
    public System.Action<ClubOccupyBuffData, bool> onClickBuff = null;


    private int fieldIdx;
    private bool isEnableNewMatch;
    /// <summary>
    /// Read by SetNewMatchLabel on every frame until its isExpire turns true.
    /// </summary>
    private Club.OccupyTimer newMatchTimer;

    /// <summary>
    /// Event
    /// </summary>
    public override void Init()
    {
        base.Init();

        // The pool is created on this object only when none is assigned in the inspector.
        if (null == goPool)
        {
            goPool = GameObjectPool.MakeComponent(base.gameObject, goPrefab, 4, 2);
        }
    }
    public override void Clear()
    {
        // The pool reference is dropped without calling ClearPool first.
        goPool = null;

        base.Clear();
    }

    private void Update()
    {
        // While a new match is locked, the label is refreshed every frame. SetNewMatchLabel sets
        // isEnableNewMatch once the timer expires, which ends the refresh.
        if (!isEnableNewMatch)
        {
            SetNewMatchLabel();
        }
    }

    public void Apply(int _fieldIdx, Club.OccupyTimer timer)
    {
        // Apply rebuilds the buff list on every call, while Refresh only replaces the timer.
        fieldIdx = _fieldIdx;

        SetBuff();
        SetNewMatchTimer(timer);
        SetEnterGameBtn();
    }

    public void Refresh(Club.OccupyTimer timer)
    {
        SetNewMatchTimer(timer);
    }

    /// <summary>
    /// Logic
    /// </summary>
    private void ClearPool()
    {
        // The grid is flagged for repositioning only when Remove reports that something was
        // removed.
        if (goPool.Remove(grid.gameObject))
            grid.repositionNow = true;
    }

    private void SetBuff()
    {
        ClearPool();

        SetList();
    }

    private void SetList()
    {
        // A null table list leaves the grid empty after ClearPool, and null rows are skipped.
        var list = ClubOccupyBuffTBL.GetList();
        if (null == list)
        {
            return;
        }

        for (int i = 0; i < list.Count; ++i)
        {
            if (null == list[i])
            {
                continue;
            }

            AddItem(list[i]);

            // The grid is repositioned after every added item, and the scroll view is reset once
            // at the end.
            if (null != grid)
            {
                grid.Reposition();
            }
        }

        if (null != sv)
        {
            sv.ResetPosition();
        }
    }

    private void AddItem(ClubOccupyBuffData data)
    {
        // Only pooled objects that carry ClubOccupyMatchBuffItemUI get data and the click hook.
        var dat = goPool.AddChild(grid.gameObject);
        if (null != dat)
        {
            var item = dat.GetComponent<ClubOccupyMatchBuffItemUI>();
            if (null != item)
            {
                item.Apply(data);
                item.onClickBuff = OnClickBuff;
            }
        }
    }

    private void SetEnterGameBtn()
    {
        UIUtil.SetButton(button_EnterGame, true, Manage.Utility.GetString(970603));
    }

    public void SetNewMatchTimer(Club.OccupyTimer timer)
    {
        this.newMatchTimer = timer;
        // The enabled flag is copied from the timer, and SetNewMatchLabel then sets it to true if
        // the timer has already expired.
        isEnableNewMatch = this.newMatchTimer.isExpire;
        SetNewMatchLabel();
    }

    private void SetNewMatchBtn()
    {
        UIUtil.SetButton(button_NewMatch, isEnableNewMatch);
    }

    private void SetNewMatchLabel()
    {
        // While the timer runs, format 970649 shows the minutes and seconds left. Once it expires,
        // new matches are marked enabled and string 970686 is shown.
        if (!newMatchTimer.isExpire)
        {
            UIUtil.SetLabel(label_NewMatch, Manage.Utility.GetStringFormat(970649, newMatchTimer.minutes, newMatchTimer.seconds));
        }
        else
        {
            isEnableNewMatch = true;
            UIUtil.SetLabel(label_NewMatch, 970686);
        }
    }

    private void OnClickBuff(ClubOccupyBuffData data, bool isActive)
    {
        if(null != onClickBuff)
        {
            onClickBuff(data, isActive);
        }
    }

    public void OnClickNewMatch()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);

        // The sound plays either way. The field callback fires only if the user's club in the
        // manager's match info allows a new match; otherwise message 970852 is shown.
        if (Singleton<ClubManager>.Inst.occupyMgr.matchInfo.userClub.IsNewMatch())
        {
            if (null != onClickNewMatch)
            {
                onClickNewMatch(fieldIdx);
            }
        }
        else
        {
            MessageUI.Active(970852, -1f, true, false, null, true);
        }
    }

    public void OnClickEnterGame()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);

        if (null != onClickEnterGame)
        {
            onClickEnterGame();
        }
    }
}

/// <summary>
/// Side panel for one club in a field match: its emblem, user list, own-club point and a selection
/// popup.
/// </summary>
public class ClubOccupyFieldClubInfoUI : UIBase
{
    [SerializeField] private UIScrollView sv;
    [SerializeField] private UIGrid grid;
    [SerializeField] private GameObjectPool goPool;
    [SerializeField] private GameObject goPrefab;

    [SerializeField] private UITexture texture_TeamLogo;
    [SerializeField] private UISprite sprite_TeamColor;

    [SerializeField] private ClubOccupyFieldUserSelectUI uiSelect;

    [SerializeField] private GameObject goCPGroup;
    [SerializeField] private UILabel label_CP;

    /// <summary>
    /// onClickEnemy receives a user's field and slot, or (0, 0) when the selection closes.
    /// </summary>
    public System.Action<int, int> onClickEnemy = null;
    public System.Action<int, int> onClickLineup = null;
    public System.Action<int, int> onClickInfo = null;

    /// <summary>
    /// Filled by AddItem in list order and emptied by ClearPool, so Adjust only touches the items
    /// currently shown.
    /// </summary>
    private List<ClubOccupyFieldMatchUserItemUI> lstItem;

    /// <summary>
    /// Event
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null == goPool)
        {
            goPool = GameObjectPool.MakeComponent(base.gameObject, goPrefab, 5, 2);
        }
        if (null != uiSelect)
        {
            uiSelect.Init();
        }

        if(null == lstItem)
        {
            lstItem = new List<ClubOccupyFieldMatchUserItemUI>();
        }
    }

    public override void Clear()
    {
        // ClearPool runs before the pool is dropped, so the items are removed and lstItem is
        // emptied.
        ClearPool();
        goPool = null;

        base.Clear();
    }

    public void Apply(Club.OccupyMatchClub club, bool isHome)
    {
        // The popup is hidden before the list is rebuilt. SetSelect then wires its callbacks and
        // hides it again.
        UIUtil.SetActive(uiSelect, false);

        ClearPool();

        SetList(club.party.users, isHome);
        SetTeam(club.clubBase.emblem);
        SetSelect();
        SetCP(club);
    }

    public void Adjust(Club.OccupyMatchClub club, bool isHome)
    {
        // Updates the existing items in place with the whole user list instead of rebuilding them,
        // then refreshes the point block.
        AdjustList(club.party.users, isHome);

        SetCP(club);
    }

    public void Refresh_CP()
    {
        // Writes only when the label's own active flag is set. The value is the manager's club
        // point, not one taken from the club passed to Apply.
        if ((label_CP != null) && (label_CP.gameObject.activeSelf))
        {
            UIUtil.SetLabel(label_CP, Manage.Utility.GetMoneyText(Singleton<ClubManager>.Inst.clubBase.clubPoint, false));
        }
    }


    /// <summary>
    /// Logic
    /// </summary>
    private void SetTeam(Club.Emblem emblem)
    {
        UIUtil.SetTexture(texture_TeamLogo, Club.Utility.GetEmblemIcon((byte)emblem.emblemKey), false);
        UIUtil.SetColor(sprite_TeamColor, Club.Utility.GetEmblemBGColor(emblem.designColorID));
    }

    private void SetSelect()
    {
        if(null != uiSelect)
        {
            uiSelect.onClickLineup = OnClickLineup;
            uiSelect.onClickInfo = OnClickInfo;

            UIUtil.SetActive(uiSelect, false);
        }
    }

    private void SetCP(Club.OccupyMatchClub club)
    {
        // The point group is shown only for the viewer's own club.
        UIUtil.SetActive(goCPGroup, club.isMyClub);
        Refresh_CP();
    }

    private void ClearPool()
    {
        // Dereferences goPool, grid and lstItem, so Init must have run before Apply or Clear.
        if (goPool.Remove(grid.gameObject))
            grid.repositionNow = true;

        lstItem.Clear();
    }

    private void SetList(List<Club.OccupyUser> users, bool isHome)
    {
        // A null user is skipped, and later users in the list are still shown.
        for (int i = 0; i < users.Count; ++i)
        {
            if (null == users[i])
            {
                continue;
            }

            AddItem(users[i], isHome);

            if (null != grid)
            {
                grid.Reposition();
            }
        }

        if (null != sv)
        {
            sv.ResetPosition();
        }
    }

    private void AdjustList(List<Club.OccupyUser> users, bool isHome)
    {
        if(null != lstItem && 0 < lstItem.Count)
        {
            foreach(var item in lstItem)
            {
                item.Adjust(users);
            }
        }

        if(null != grid)
        {
            grid.Reposition();            
        }

        if (null != sv)
        {
            sv.ResetPosition();
        }
    }

    private void AddItem(Club.OccupyUser user, bool isHome)
    {
        var dat = goPool.AddChild(grid.gameObject);
        if (null != dat)
        {
            var item = dat.GetComponent<ClubOccupyFieldMatchUserItemUI>();
            if (null != item)
            {
                item.Apply(user);
                // The user click opens the popup, and the adjust hook re-applies the popup and
                // reports the user as shown.
                item.onClickUser = OnClickUser;
                item.onAdjust = OnShowInfo;

                lstItem.Add(item);
            }
        }
    }

    private void OnClickUser(Club.OccupyUser user, bool value)
    {
        if (null != uiSelect)
        {
            // The popup is shown when value is false and hidden when it is true. The same inverted
            // flag is passed on as isShow.
            UIUtil.SetActive(uiSelect, !value);
            uiSelect.Apply(user, user.isBlindInfo);

            OnClickEnemy(user, !value);
        }
    }

    private void OnClickEnemy(Club.OccupyUser user, bool isShow)
    {
        // Only users outside the own club are reported. Showing sends the user's field and slot,
        // and hiding sends (0, 0).
        if(!user.isMyUser)
        {
            if (isShow)
            {
                if (null != onClickEnemy)
                {
                    onClickEnemy(user.fieldIdx, user.slotIdx);
                }
            }
            else
            {
                if (null != onClickEnemy)
                {
                    onClickEnemy(0, 0);
                }
            }
        }
    }

    private void OnClickLineup(int userKey, int division)
    {
        if(null != onClickLineup)
        {
            onClickLineup(userKey, division);
        }
    }

    private void OnClickInfo(int fieldIdx, int slotIdx)
    {
        if(null != onClickInfo)
        {
            onClickInfo(fieldIdx, slotIdx);
        }
    }

    private void OnShowInfo(Club.OccupyUser user)
    {
        if (null != uiSelect)
        {
            // Unlike OnClickUser, this leaves the popup's active state unchanged and always
            // reports the user as shown.
            uiSelect.Apply(user, user.isBlindInfo);

            OnClickEnemy(user, true);
        }
    }
}
