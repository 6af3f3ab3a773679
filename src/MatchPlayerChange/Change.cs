using Match;
using UnityEngine;

namespace MatchPlayerChange
{
    /// <summary>
    /// Substitution sub-state of the user's own pause: the swap being built (CacheData) is shown on
    /// the bench list; a bench card picks who comes in, its change button swaps him for the outgoing
    /// player, and the popup's OK hands the changes to the game.
    /// </summary>
    public class Change : ISubUI, IState
    {
        public Change(MatchPlayerChangeUI _parents)
        {
            parents = _parents;
        }

        private MatchPlayerChangeUI parents { get; set; }

        public CacheData cacheData { get; private set; }

        public void Refresh()
        {
            parents.ShowMainPlayers(cacheData);
            if (parents.subListUI != null)
            {
                parents.subListUI.Refresh(cacheData);
            }
        }

        public void Enter()
        {
            cacheData = new CacheData();
            cacheData.Init();

            if (parents.subListUI != null)
            {
                parents.subListUI.onSelect = OnSelect;
                parents.subListUI.onChange = OnChange;
            }
            Refresh();
        }

        public void Execute()
        {
        }

        public void Exit()
        {
            cacheData.Reset();
            parents.ShowMainPlayers(null);
        }

        public void OnSelect(Match.PlayerChangeData player)
        {
            cacheData.SelectPlayer(player);
            Refresh();
        }

        private void OnChange()
        {
            if (!cacheData.isChangable || cacheData.isImpossibleChange) { return; }

            if (cacheData.changeMgr.Change(cacheData.inPlayer.playerID, cacheData.outPlayer.playerID))
            {
                cacheData.ResetPlayer();
            }
            Refresh();
        }

        /// <summary>
        /// The swaps made go to the game; with none the popup is closed as a cancel.
        /// </summary>
        public void Complete()
        {
            System.Collections.Generic.List<ChangeData> datas = null;
            if (cacheData.changeMgr.ChangeComplete(out datas))
            {
                cacheData.gameMgr.gameInterface.OnPlayerChange(datas);
            }
            else
            {
                parents.Close();
            }
        }
    }
}
