/*
 * Compares two players side by side. Apply stores the main and sub players and the roster number,
 * fills both detail panels and the stat comparison, builds or refreshes front and back cards for
 * each player, and sets up the position-swap button. That button is shown only when neither player
 * is a pitcher. It is enabled only when the positions differ, the roster exists, the sub is in the
 * batting lineup, and each player can cover the other's position. The button handlers pass the
 * roster number and both unique IDs to the callbacks given to Apply.
 */
using System;
using Manage;
using UnityEngine;

/// <summary>
/// プレーヤー比較頁　
/// </summary>
public class PlayerCompareUI : MonoBehaviour
{
    [SerializeField]
    PlayerDetailStateUI DetailStateUI1;
    [SerializeField]
    PlayerDetailStateUI DetailStateUI2;
    [SerializeField]
    TeamManagePlayerStatCompareUI uiStatCompare;
    [SerializeField]
    UILabel[] label;
    [SerializeField]
    UIButton button_ChangePosition;
    [SerializeField]
    UIButton button_ChangePlayer;
    [SerializeField]
    GameObject[] RootFrontCard;
    [SerializeField]
    GameObject[] RootBackCard;
    Action<int,int,int>PositionChangeAction,PlayerChangeAction;
    int rosterNo;
    /// <summary>
    /// Index 0 holds the main player and index 1 the sub. The card arrays share these indexes, so
    /// RootFrontCard and RootBackCard each need at least two entries.
    /// </summary>
    FrontCardItem[] frontCard = new FrontCardItem[2];
    BackCardItem[] backCard = new BackCardItem[2];
    PlayerBase[] player = new PlayerBase[2];
    void Awake()
    {
        UIUtil.SetLabel(label[0], 921015);
        UIUtil.SetLabel(label[1], 921016);
    }
    /// <summary>
    /// 設定
    /// </summary>
    public void Apply(int _rosterNo, PlayerDetailBoxUI.SetInfo setInfo, System.Action<int,int,int> positionchange, System.Action<int, int, int> playerchange)
    {
        player[0] = setInfo.mainPlayer;
        player[1] = setInfo.subPlayer;
        rosterNo = _rosterNo;
        // ステート
        DetailStateUI1.Apply(setInfo.mainPlayer, setInfo.isMyMain, setInfo.detailButton);
        DetailStateUI2.Apply(setInfo.subPlayer, setInfo.isMySub, setInfo.detailButton);

        // The pitcher flag is true only when both players are pitchers. A pitcher compared with a
        // batter passes false.
        uiStatCompare.Apply(setInfo.mainPlayer, setInfo.subPlayer, setInfo.mainPlayer.isPitcher && setInfo.subPlayer.isPitcher ? true : false);

        //ポジション入替、チェンジ
        PositionChangeAction = positionchange;
        PlayerChangeAction = playerchange;

        // カード
        SetCardInfo(0);
        SetCardInfo(1);
        UIUtil.SetActive(button_ChangePosition, IsPositionButtonActive(setInfo.mainPlayer,setInfo.subPlayer));
        UIUtil.SetButtonEnable(button_ChangePosition,IsPositionButtonEnable(rosterNo,setInfo.mainPlayer,setInfo.subPlayer));
    }

    public void RefreshCard()
    {
        // Does nothing until Apply has set both players.
        if ( null == player[0] || null == player[1] )
        {
            return;
        }

        SetCardInfo(0);
        SetCardInfo(1);
    }

    public void OnPositionChange()
    {
        // Requires Apply to have run first, because the callback and both players come from it.
        PositionChangeAction(rosterNo,player[0].uniqueID,player[1].uniqueID);
    }
    public void OnPlayerChange()
    {
        PlayerChangeAction(rosterNo,player[0].uniqueID,player[1].uniqueID);
    }
    bool IsPositionButtonActive(PlayerBase pb1, PlayerBase pb2)
    {
        // Either player being a pitcher hides the swap button entirely, instead of showing it
        // disabled.
        if (pb1.isPitcher){
            return false;
        }
        else if (pb2.isPitcher){
            return false;
        }
        return true;
    }
    bool IsPositionButtonEnable(int rosterNo, PlayerBase pb1, PlayerBase pb2)
    {
        //ポジションが同じなら交代不可
        if (pb1.batterPosition == pb2.batterPosition)
        {
            return false;
        }
        Roster roster = Singleton<RosterManager>.Inst.FindRoster(rosterNo);
        if (roster == null){
            return false;
        }
        // Only the sub is looked up in the lineup. A sub outside the batting lineup disables the
        // swap.
        PlayerBase batterInLineUp = roster.GetLineupBatter(pb2.uniqueID);
        if (batterInLineUp == null)
        {
            return false;
        }
        else{
            if (IsSatisfyPosition(pb1, pb2) == false){
                return false;
            }
            if (IsSatisfyPosition(pb2, pb1) == false){
                return false;
            }
        }
        return true;
    }
    bool IsSatisfyPosition(PlayerBase main, PlayerBase swap){
        //入れ替える選手のうち、どちらかが不動
        if(main.batterPosition == PlayerPosition.Max){
            return false;
        }
        if(swap.batterPosition == PlayerPosition.Max){
            return false;
        }
        //内野　内野
        if((int)(main.batterPosition) != 0 && (int)(swap.batterPosition) != 0){
            if(swap.GetPositionStat(main.batterPosition) <= 0){
                return false;
            }
        }
        //内野　内野
        if((int)(swap.batterPosition) != 0 && (int)(main.batterPosition) != 0){
            if(main.GetPositionStat(swap.batterPosition) <= 0){
                return false;
            }
        }
        //外野　内野
        if((int)(main.batterPosition) == 0 && (int)(swap.batterPosition) != 0){
            if(main.GetPositionStat(swap.batterPosition) <= 0){
                return false;
            }
        }
        //内野　外野
        if((int)(swap.batterPosition) == 0 && (int)(main.batterPosition) != 0){
            if(swap.GetPositionStat(main.batterPosition) <= 0){
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// カード表示
    /// </summary>
    void SetCardInfo(int index)
    {
        // A card prefab is instantiated under its root only on first use. Later calls reuse it and
        // just reapply the current player.
        if (null == frontCard[index])
        {
            frontCard[index] = UIUtil.GetPrefab<FrontCardItem>(RootFrontCard[index], Resources.Load<GameObject>("PlayerCard/FrontCard"), false);
        }
        if (null != frontCard[index])
        {
            frontCard[index].Apply(player[index]);
        }
        if (null == backCard[index])
        {
            backCard[index] = UIUtil.GetPrefab<BackCardItem>(RootBackCard[index], Resources.Load<GameObject>("PlayerCard/BackCard"), false);
        }
        if (null != backCard[index])
        {
            backCard[index].Apply(player[index]);
        }
    }
}
