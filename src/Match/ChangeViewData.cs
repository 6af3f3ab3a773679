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
        /// Comparer for List.Sort. It returns 0 for entries of equal rank, so
        /// entries involving a pitcher or a player change sort ahead. The order among equal entries
        /// is not stable.
        /// </summary>
        public static int SortDefense(ChangeViewData left, ChangeViewData right)
        {
			bool rightFront = IsDefenseFront(right);
			if( left.inPlayer.playerRole == E_PLAYER_POSITION.ePP_P )
			{
				return rightFront ? 0 : -1;
			}
			
			if( left.changeType == ChangeType.PlayerChange )
			{
				return rightFront ? 0 : -1;
			}
			
            return rightFront ? 1 : 0;
        }

        private static bool IsDefenseFront(ChangeViewData data)
        {
            return data.inPlayer.playerRole == E_PLAYER_POSITION.ePP_P || data.changeType == ChangeType.PlayerChange;
        }

        /// <summary>
        /// Comparer that moves entries whose incoming player bats to the front. Like SortDefense,
        /// it returns 0 for entries of equal rank.
        /// </summary>
        public static int SortAttack(ChangeViewData left, ChangeViewData right)
        {
            bool rightBatter = right.inPlayer.playerRole == E_PLAYER_POSITION.ePP_BATTER;
            if (left.inPlayer.playerRole == E_PLAYER_POSITION.ePP_BATTER)
            {
                return rightBatter ? 0 : -1;
            }

            return rightBatter ? 1 : 0;
        }

        public enum ChangeType
        {
            None = 0,
            PlayerChange = 1,
            PositionChange = 2,
        }
      
    }
}
