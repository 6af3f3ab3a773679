// Stand-in for the game server: player pieces. A piece reward (ItemTBL category
// REWARD_CHANGE_PIECETOGOLD) used from the inventory is exchanged for GameCommonTBL's
// PieceExchangeGold a piece; E_MONEYPACK_OPEN shows the gold. The recruit lobby's piece info
// is RecruitHandlers' R_PIECE_INFO.
using Net;

namespace GameServer
{
    public static class PieceHandlers
    {
        /// <summary>ItemTBL row of the piece reward the shop sells.</summary>
        public const int ITEM_PIECE = 3201;

        static int Category(int itemID)
        {
            string[] row = Tables.Row("ItemTBL", itemID);
            return row == null ? 0 : Tables.Int(row, 4);
        }

        /// <summary>The gold a piece is exchanged for (GameCommonTBL PieceExchangeGold).</summary>
        public static int ExchangeGold()
        {
            string[] row = Tables.Row("GameCommonTBL", (int)GameCommonData.PieceExchangeGold);
            return row == null ? 0 : Tables.Int(row, 1);
        }

        /// <summary>After count of an item were used (R_ITEM_USE): a piece reward pays its gold.</summary>
        public static void OnUsed(ClientSession s, int itemID, int count)
        {
            if (Category(itemID) != (int)ITEM_EFFECT_CATEGORY.REWARD_CHANGE_PIECETOGOLD) return;
            int gold = count * ExchangeGold();
            s.account.point += gold;
            s.Send(PROTOCOL_TYPE.E_MONEYPACK_OPEN, gold, s.account.point, itemID);
        }
    }
}
