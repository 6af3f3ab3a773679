using System.Collections.Generic;

namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// A_CLUB_TOP_RANK : the answer to R_CLUB_TOP_RANK (sent without a lock or waiting overlay):
        /// result byte, the player's club ranking (int, 0 without one), a count byte, then per
        /// club its rank (int) and the club record as OnRead_ClubDetail reads it.
        /// </summary>
        public static Result OnRecv_A_CLUB_TOP_RANK(PacketRead reader, out Top100Info info)
        {
            info = null;
            byte result = reader.ReadByte();
            if (result != 0)
                return new Result(result);

            info = new Top100Info();
            info.myClubRanking = reader.ReadInt32();
            int count = reader.ReadByte();
            info.lstRank = new List<Club.ClubRank>(count);
            for (int i = 0; i < count; i++)
            {
                Club.ClubRank rank = new Club.ClubRank();
                rank.rank = reader.ReadInt32();
                OnRead_ClubDetail(reader, ref rank.clubBase);
                info.lstRank.Add(rank);
            }
            return new Result(result);
        }
    }
}
