/*
 * Serializable references to one club member's widgets: name, team symbol, nation, authority name
 * and icon, weekly experience, club gold and overall.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
    [Serializable]
    public class ClubMember
    {
        public UILabel label_UserName;

        public UISprite sprite_TeamSymbol;

        public UISprite sprite_Nation;

        public UILabel label_AuthName;

        public UISprite sprite_AuthIcon;

        public UILabel label_WeekExp;

        public UILabel label_ClubGold;

        public UILabel label_Overall;
    }
}
