/*
 * Tracks player pieces in three layers. PieceExchangeInfo compares pieces held against pieces
 * needed and deducts the cost on an exchange. PiecePlayerInfo pairs one slot's card data with such
 * an exchange record, and forwards its piece values and exchange calls to it. PlayerPieceData
 * holds the daily piece counters, an expiry timer and a lazily created list of slot players, which
 * can be looked up by slot or player and sorted by pieces held.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PlayerPiece
{
    public class PieceExchangeInfo
    {
        public PieceExchangeInfo( ushort _needPiece, int _needGold, ushort _havePiece, byte _exchangeCount )
        {
            needPiece            = _needPiece;
            needGold             = _needGold;
            havePiece            = _havePiece;
            exchangeCount        = _exchangeCount;
        }

        public ushort needPiece { get; private set; }
        public int needGold { get; private set; }
        public ushort havePiece { get; private set; }
        public byte exchangeCount { get; private set; }

        /// <summary>
        /// Active once held pieces reach the requirement: needPiece 10 with havePiece 10 gives
        /// true, and with 9 gives false.
        /// </summary>
        public bool IsExchangeActive { get { return ( needPiece <= havePiece ) ? true : false; } }

        public bool UpdateExchange()
        {
            if ( IsExchangeActive )
            {
                // Only the piece count is reduced; gold and exchangeCount stay as they were. For
                // example, 25 held with 10 needed leaves 15, which is still enough for another
                // exchange.
                havePiece               -= needPiece;
                return true;
            }
            return false;
        }
    }

    public class PiecePlayerInfo
    {
        public PiecePlayerInfo( byte _slotNo, int _playerUID, byte _enchant, long _price, byte _breakValue )
        {
            slotNo                      = _slotNo;
            playerUID                   = _playerUID;
            enchant                     = _enchant;
            auctionPrice                = _price;
            breakValue                  = _breakValue;
        }

        public byte slotNo { get; private set; }
        public int playerUID { get; private set; }
        public byte enchant { get; private set; }
        public byte breakValue { get; private set; }
        public long auctionPrice { get; private set; }

        public PieceExchangeInfo pExcInfo { get; private set; }

        /// <summary>
        /// These read through pExcInfo, so SetExchangeInfo must be called before any of them or
        /// UpdateExchange is used.
        /// </summary>
        public ushort needPiece { get { return pExcInfo.needPiece; } }
        public int needGold { get { return pExcInfo.needGold; } }
        public ushort havePiece { get { return pExcInfo.havePiece; } }

        public bool isExchangeActive { get { return pExcInfo.IsExchangeActive; } }

        public void SetExchangeInfo( PieceExchangeInfo _excInfo )
        {
            pExcInfo                    = _excInfo;
        }

        public bool UpdateExchange()
        {
            return pExcInfo.UpdateExchange();
        }

        #region Compare

        // 리스트 정렬용
        public static int Compare( PiecePlayerInfo left, PiecePlayerInfo right )
        {
            // Orders by pieces held, descending, then by slot number, ascending. (slot 2, 5
            // pieces) comes before (slot 1, 3 pieces), and two entries with 5 pieces each put slot
            // 1 ahead of slot 2.
            if ( left.havePiece < right.havePiece )
                return 1;

            if ( left.havePiece > right.havePiece )
                return -1;

            if ( left.slotNo > right.slotNo )
                return 1;

            if ( left.slotNo < right.slotNo )
                return -1;

            return 0;
        }

        #endregion
    }

    public class PlayerPieceData
    {
        public ExpireTimer expireTime;

        public PlayerPieceData( int _expireTime, string _desc, ushort _todayPiece, ushort _todayMaxPiece, ushort _todayMaxAddPiece )
        {
            pieceDesc               = _desc;
            todayPiece              = _todayPiece;
            todayMaxPiece           = _todayMaxPiece;
            todayMaxAddPiece        = _todayMaxAddPiece;

            expireTime.Active( _expireTime );
        }

        public string pieceDesc { get; private set; }
        public ushort todayPiece { get; private set; }
        public ushort todayMaxPiece { get; private set; }
        public ushort todayMaxAddPiece { get; private set; }
        /// <summary>
        /// Stays null until the first AddPiecePlayer call; the Clear and Find methods check for
        /// that, but sorting expects at least one add first.
        /// </summary>
        public List<PiecePlayerInfo> pPlayerList { get; private set; }

        public void AddPiecePlayer( PiecePlayerInfo info )
        {
            if ( this.pPlayerList == null )
                this.pPlayerList = new List<PiecePlayerInfo>();

            this.pPlayerList.Add( info );
        }

        public void ClearPiecePlayer()
        {
            if ( this.pPlayerList != null )
                this.pPlayerList.Clear();
        }

        public PiecePlayerInfo FindPiecePlayer( byte slotNo )
        {
            if ( this.pPlayerList != null )
            {
                foreach ( PiecePlayerInfo p in this.pPlayerList )
                {
                    if ( p.slotNo == slotNo )
                    {
                        return p;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Chosen over the byte overload when the argument is an int; it matches against playerUID
        /// and returns the first hit, or null.
        /// </summary>
        public PiecePlayerInfo FindPiecePlayer( int playerID )
        {
            if ( this.pPlayerList != null )
            {
                foreach ( PiecePlayerInfo p in this.pPlayerList )
                {
                    if ( p.playerUID == playerID )
                    {
                        return p;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces the extra allowance rather than adding to it; todayMaxPiece is left unchanged.
        /// </summary>
        public void UpdateTodayMaxPiece( ushort _todayMaxAddPiece )
        {
            todayMaxAddPiece        = _todayMaxAddPiece;
        }

        public void SortPiecePlayerInfoList()
        {
            pPlayerList.Sort( PiecePlayerInfo.Compare );
        }
    }
}
