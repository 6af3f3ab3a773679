/*
 * Serializable overall label and live icon sprite for a player.
 */
using System;

namespace Unit.UnitSub
{
    [Serializable]
    public class PlayerLiveOverall
    {
        public UILabel label_Overall;
        public UISprite sprite_liveIcon;
    }
}
