/*
 * A snapshot of the piece lobby state: an event flag byte, an expiry in seconds and an exchange
 * count, all set once by the constructor.
 */
using UnityEngine;

namespace PlayerPiece
{
    public class PieceLobbyInfo
    {
        public PieceLobbyInfo( byte isEvent, int expireSecond, ushort exchangeCount )
        {
            this.isEvent        = isEvent;
            this.expireSecond   = expireSecond;
            this.exchangeCount  = exchangeCount;
        }

        public byte isEvent { get; private set; }
        public int expireSecond { get; private set; }
        public ushort exchangeCount { get; private set; }
    }
}
