using UnityEngine;

namespace Match
{
    /// <summary>
    /// Pairs the player coming in with the player going out and how the change was made.
    /// Team.ChangeList collects these entries for the top-view change list.
    /// </summary>
    public class ChangeViewData
    {
        public ChangeViewData(Player _in, Player _out, ChangeType _type)
        {
            inPlayer = _in;
            outPlayer = _out;
            changeType = _type;
        }


        //	//	public:
        public Player	inPlayer		{ get; set; }
        public Player	outPlayer		{ get; set; }
        public ChangeType	changeType		{ get; set; }

        
        /// <summary>
        /// Comparer for List.Sort. It looks only at the left argument and never returns 0, so
        /// entries involving a pitcher or a player change sort ahead. The order among equal entries
        /// is not stable.
        /// </summary>
        public static int SortDefense(ChangeViewData left, ChangeViewData right)
        {
			if( left.inPlayer.playerRole == E_PLAYER_POSITION.ePP_P )
			{
				return -1;
			}
			
			if( left.changeType == ChangeType.PlayerChange )
			{
				return -1;
			}
			
            return 1;
        }

        /// <summary>
        /// Comparer that moves entries whose incoming player bats to the front. Like SortDefense,
        /// it ignores the right argument.
        /// </summary>
        public static int SortAttack(ChangeViewData left, ChangeViewData right)
        {
            if (left.inPlayer.playerRole == E_PLAYER_POSITION.ePP_BATTER)
            {
                return -1;
            }

            return 1;
        }

        public enum ChangeType
        {
            None = 0,
            PlayerChange = 1,
            PositionChange = 2,
        }
      
    }
}
