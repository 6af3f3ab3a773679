/*
 * Waiting state for the substitution screen: Enter shows a timed message for the game's
 * change-player time, and Exit closes it. Refresh chooses the message ID by whether the game is
 * being watched.
 */
using Match;
using UnityEngine;

namespace MatchPlayerChange
{
    [System.Serializable]
    public class Waiting : ISubUI, IState
    {
        public Waiting(MatchPlayerChangeUI _parents)
        {
            if (_parents != null)
            {
                parents = _parents;
            }
        }

        private MatchPlayerChangeUI parents { get; set; }

        private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

        public void Refresh()
        {
            // Uses a different string ID when isWatch is set.
            MessageUI.Active((gameMgr.isWatch == false) ? 910305 : 910383, gameMgr.gameInfo.changePlayerTime, true, false, null, false);
        }

        public void Enter()
        {
            Refresh();
        }

        public void Execute()
        {
        }

        public void Exit()
        {
            MessageUI.Break();
        }
    }
}
