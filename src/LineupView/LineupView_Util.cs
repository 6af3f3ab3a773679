/*
 * Turns a player and their season record into the label text a lineup card shows. BatterInfo and
 * PitcherInfo each build a colored slot name, a formatted record string and a stamina value in
 * their constructors, and expose them through IPlayerInfo. The lineup card reads these values
 * without caring which kind it got. Utility maps a versus mode to the ContentsType used for roster
 * data and turns that type into a save name.
 */
using UnityEngine;

namespace LineupView
{
    //배터용 정보
    public class BatterInfo : IPlayerInfo
    {
        public PlayerBase playerBase { get; private set; }
        public string orderName { get; private set; }
        public string record { get; private set; }
        /// <summary>
        /// Batters have no stamina bar, so this is a constant full value rather than anything read
        /// from the player.
        /// </summary>
        public float stamina { get { return 1f; } }

        //생성자
        public BatterInfo(PlayerBase player, int index, BatterRecord rec)
        {
            // All three values are computed once here and never change, because the setters are
            // private.
            this.playerBase = player;
            this.orderName = GetOrderName(player, index);
            // A missing record shows as zero, and a present one is rounded to three places, so an
            // AVG of 0.3125 becomes "0.313".
            this.record = (null != rec) ? rec.AVG.ToString("0.000") : "0.000";
        }

        //구분용 이름
        string GetOrderName(PlayerBase player, int index)
        {
            // Indices 0 to 8 are batting-order slots and show a 1-based number with the position,
            // so index 0 gives "1 (pos)". Any higher index shows only the position. Both forms sit
            // inside the same color tag.
            if (index < 9)
                return string.Format("[00deff]{0} ({1})[-]", index + 1, GetPositionName(player));
            else
                return string.Format("[00deff]{0}[-]", GetPositionName(player));
        }

        //ql탭에서 사용될 포지션 명칭
        string GetPositionName(PlayerBase player)
        {
            switch (player.batterPosition)
            {
                case PlayerPosition.DH: return Manage.Utility.GetString(900052);
                case PlayerPosition.C:  return Manage.Utility.GetString(900053);
                case PlayerPosition.FB: return Manage.Utility.GetString(900054);
                case PlayerPosition.SB: return Manage.Utility.GetString(900055);
                case PlayerPosition.TB: return Manage.Utility.GetString(900056);
                case PlayerPosition.SS: return Manage.Utility.GetString(900057);
                case PlayerPosition.LF: return Manage.Utility.GetString(900058);
                case PlayerPosition.CF: return Manage.Utility.GetString(900059);
                case PlayerPosition.RF: return Manage.Utility.GetString(900060);
                // Any position not listed above, including a pitcher's, falls through to this one
                // shared string.
                default:                return Manage.Utility.GetString(900061);
            }
        }
    }

    //투수용 정보
    public class PitcherInfo : IPlayerInfo
    {
        public PlayerBase playerBase { get; private set; }
        public string orderName { get; private set; }
        public string record { get; private set; }
        /// <summary>
        /// Copied from the player once, at construction.
        /// </summary>
        public float stamina { get; private set; }

        //생성자
        public PitcherInfo(PlayerBase player, int index, PitcherRecord rec, int starter)
        {
            this.playerBase = player;
            // index and starter are compared directly, so both must be on the same pitcherIndex
            // scale.
            this.orderName = GetOrderName(index, starter);
            this.stamina = GetStaminaRate(player);
            // Earned run average is shown with two decimals, and a missing record shows as "0.00".
            this.record = (null != rec) ? rec.ERA.ToString("0.00") : "0.00";
        }
            
        //구분용 이름
        string GetOrderName(int index, int starter)
        {
            // Indices outside 0 to 10 match no case and keep this dash.
            string resString = "-";

            // Slots 0 to 4 are the rotation and 5 to 10 are the special roles, each with its own
            // string.
            switch (index)
            {
                //로테이션 : 선발투수
                case 0:     resString = Manage.Utility.GetString(900029);   break;
                case 1:     resString = Manage.Utility.GetString(900030);   break;
                case 2:     resString = Manage.Utility.GetString(900031);   break;
                case 3:     resString = Manage.Utility.GetString(900032);   break;   
                case 4:     resString = Manage.Utility.GetString(900033);   break;
                
                //특수보직
                case 5:     resString = Manage.Utility.GetString(900034);   break;
                case 6:     resString = Manage.Utility.GetString(900035);   break;
                case 7:     resString = Manage.Utility.GetString(900036);   break;
                case 8:     resString = Manage.Utility.GetString(900037);   break;
                case 9:     resString = Manage.Utility.GetString(900038);   break;
                case 10:    resString = Manage.Utility.GetString(900028);   break;
            }
            
            //선발투수 표기
            if (index == starter)    return string.Format("[d7ff00]{0}[-]", resString);
            else                     return string.Format("[00deff]{0}[-]", resString);
        }
            
        //스테미나 비율 ( 긴급용 ) - 카드 체력에서 가져오지만, 아이콘의 체력과는 관련 없습니다.
        float GetStaminaRate(PlayerBase player)
        {
            // Reads the player's own rate and ignores the record and the index.
            return player.staminaRate;
        }
    }

    //로스터 체크용
    public class Utility
    {
        //저장명 반환
        public static string GetRegistSaveName(ContentsType type)
        {
            // The enum member's name is the save key, so ContentsType.VersusAction gives
            // "VersusAction".
            return type.ToString();
        }

        //선수 데이터 (로컬, 정보 구분용)
        public static ContentsType GetConvertByVersusMode(Versus.eModeType mode)
        {
            switch (mode)
            {
                case Versus.eModeType.Action:       return ContentsType.VersusAction;
                case Versus.eModeType.Simulation:   return ContentsType.VersusSimul;
                // Any mode other than Action and Simulation is treated as Action.
                default:                            return ContentsType.VersusAction;
            }
        }
    }
}
