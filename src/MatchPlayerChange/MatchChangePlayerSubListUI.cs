/*
 * Fills the substitute slots on the substitution screen from a CacheData selection. Refresh picks
 * the defender or offender sub list and fills the slots through ApplyList. It then marks
 * selection, change buttons and position warnings through SetInfo, so the flags set in ApplyList
 * are in place before SetInfo reads them. Select and change events from the slots go to the
 * callbacks held here.
 */
using LitJson;
using Manage;
using Match;
using UnityEngine;

namespace MatchPlayerChange
{
    public class MatchChangePlayerSubListUI : UIBase
    {
        [SerializeField]
        private MatchChangePlayerSubPlayer[] item_SubPlayers;

        [SerializeField]
        private UIScrollView scrollView_Object;

        [SerializeField]
        private UIGrid grid_Object;

        public System.Action<Match.PlayerChangeData> onSelect { get; set; }
        public System.Action onChange { get; set; }

        private bool isInit { get; set; }

        /// <summary>
        /// Clears each slot and resets the init flag before the base clear.
        /// </summary>
        public override void Clear()
        {
            if (item_SubPlayers != null)
            {
                for (int i = 0; i < item_SubPlayers.Length; i++)
                {
                    if (item_SubPlayers[i] != null)
                    {
                        item_SubPlayers[i].Clear();
                    }
                }
            }

            isInit = false;

            base.Clear();
        }

        public void Refresh(CacheData cacheData)
        {
            if (cacheData == null)
            {
                return;
            }

            // The list is redrawn only when an out player exists. Defending with a pitcher out
            // uses subDefenders, and every other case uses subOffenders. The scroll position
            // resets only while no in player is chosen, so picking one keeps the view where it is.
            if (cacheData.outPlayer != null)
            {
                ApplyList((cacheData.outPlayer.lineupData.IsPitcherPosition() == true && cacheData.isOffenceTeam == false) ? cacheData.changeMgr.subDefenders : cacheData.changeMgr.subOffenders, cacheData.changeMgr, cacheData.inPlayer == null, cacheData.isImpossibleChange);
            }

            SetInfo(cacheData.outPlayerData, cacheData.inPlayerData, cacheData.isOffenceTeam);
        }

        /// <summary>
        /// Slot i shows list entry i. A slot is hidden when it has no entry or when its player is
        /// already marked as changed by the change manager. A null list returns at once and leaves
        /// every slot as it was.
        /// </summary>
        private void ApplyList(System.Collections.Generic.List<Match.PlayerChangeData> subPlayers, Match.MatchChangeManager changeMgr, bool isReposition, bool isImpossibleChange)
        {
            if (subPlayers == null)
            {
                return;
            }

            for (int i = 0; i < item_SubPlayers.Length; i++)
            {
                if (item_SubPlayers[i] == null || subPlayers.Count <= 0 || subPlayers.Count <= i || subPlayers[i] == null || changeMgr.IsChangedPlayer(subPlayers[i].playerID) == true)
                {
                    if (item_SubPlayers[i] != null)
                    {
                        item_SubPlayers[i].Apply(null);
                    }
                    continue;
                }

                // Callbacks and the impossible-change flag are copied onto each filled slot after
                // Apply, which comes before SetInfo reads the flag.
                item_SubPlayers[i].Apply(subPlayers[i]);
                item_SubPlayers[i].onSelect = onSelect;
                item_SubPlayers[i].onChange = onChange;
                item_SubPlayers[i].isImpossibleChange = isImpossibleChange;
            }

            if (grid_Object != null)
            {
                grid_Object.repositionNow = true;
                grid_Object.Reposition();
            }

            if (scrollView_Object != null)
            {
                if (isReposition == true)
                {
                    scrollView_Object.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Every slot is reset to unselected with its change button off. The slot holding the in
        /// player is then selected, and its button is enabled only when an out player is also
        /// chosen. Each slot gets a position warning checked against the out player's pitching spot
        /// when defending with a pitcher out, and otherwise against the out player's batting
        /// position.
        /// </summary>
        private void SetInfo(Match.PlayerChangeData outPlayer, Match.PlayerChangeData inPlayer, bool bOffence)
        {
            for (int i = 0; i < item_SubPlayers.Length; i++)
            {
                if (item_SubPlayers[i] == null)
                {
                    continue;
                }

                item_SubPlayers[i].SetSelect(false);
                item_SubPlayers[i].SetChangalbe(false);

                if (inPlayer != null && item_SubPlayers[i].player != null && item_SubPlayers[i].player.playerID == inPlayer.playerID)
                {
                    item_SubPlayers[i].SetSelect(true);
                    item_SubPlayers[i].SetChangalbe(outPlayer != null ? true : false);
                }

                if (outPlayer != null)
                {
                    if (bOffence == false && outPlayer.lineupData.IsPitcherPosition() == true)
                    {
                        item_SubPlayers[i].SetPosWarning(outPlayer.lineupData.pitcher_pos);
                    }
                    else
                    {
                        item_SubPlayers[i].SetPosWarning(outPlayer.lineupData.batter_pos);
                    }
                }
            }
        }
    }
}
