/*
 * Sub-scene for a player with no club, where clubs can be searched, joined or created. Enter
 * resets the search list, activates the search UI, wires its search, create and enter callbacks to
 * this scene, and starts a search. The search reply comes back through OnSearchResult, which
 * stores the list and redraws the UI. Exit drops the UI reference before deactivating it.
 */
using System.Collections.Generic;

/// <summary>
/// Club sub-scene for a player without a club: search clubs, ask to join one, or make a club.
/// </summary>
public class ClubSearchScene : ClubSubScene
{
    public ClubSearchScene(ClubScene root) : base(root, ClubSubScene.Type.Search) { }

    public ClubSearchSceneUI subSceneUI { get; private set; }

    /// <summary>The clubs of the last search reply.</summary>
    public List<Club.ClubSearch> lstSearch { get; private set; }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(970428), null, -1, false);
        // This is reset before Apply, so the UI draws an empty list, not an earlier search, until
        // the reply arrives.
        lstSearch = new List<Club.ClubSearch>();
        subSceneUI = sceneUI.ActiveClubSceneUI<ClubSearchSceneUI>(ClubSceneUI.UIType.Search);
        if (null != subSceneUI)
        {
            subSceneUI.scene = this;
            subSceneUI.onClickSearch = OnClickSearch;
            subSceneUI.onClickCreate = OnClickCreate;
            subSceneUI.onClickEnter = OnClickEnter;
            subSceneUI.Apply();
        }
        // An empty name starts a search as soon as the scene opens.
        OnClickSearch(string.Empty);
    }

    public override void Exit()
    {
        subSceneUI = null;
        if (null != sceneUI) sceneUI.InactiveClubSceneUI<ClubSearchSceneUI>(ClubSceneUI.UIType.Search);
        base.Exit();
    }

    public override bool OnBack()
    {
        AppScene.Back(false);
        return true;
    }

    /// <summary>Shows the clubs a search reply listed.</summary>
    public void OnSearchResult(List<Club.ClubSearch> lst)
    {
        // A null reply is stored as an empty list, so the UI always has a list to count.
        lstSearch = lst ?? new List<Club.ClubSearch>();
        if (subSceneUI != null) subSceneUI.Apply();
    }

    void OnClickSearch(string clubName)
    {
        // Shared search info is cleared before each new request.
        Singleton<ClubManager>.Inst.searchInfo.Clear();
        ClubInterface.OnClubSearch(clubName ?? string.Empty, 0, 0, 0, 0);
    }

    void OnClickCreate()
    {
        ClubCreateBoxUI.Open(new ClubCreateBoxUI.SetInfo()
        {
            myClub = null,
            myAuthLevel = ClubMemberLevel.Manager,
            clubBase = new Club.ClubBase(),
            state = ClubCreateBoxUI.State.Create,
        });
    }

    void OnClickEnter(Club.ClubSearch search)
    {
        // A search entry without a club base opens no box.
        if (search == null || search.clubBase == null) return;
        ClubEnterBoxUI.Open(new ClubEnterBoxUI.SetInfo(search.clubBase));
    }
}
