/*
 * Serializable user widgets: name label, nation sprite, user-team marker object and player-number
 * label.
 */
using UnityEngine;
using System;

namespace Unit.UnitSub
{
    [Serializable]
    public class UserBase
    {
        public UILabel label_UserName;

        public UISprite sprite_Nation;

        public GameObject object_IsUserTeam;

        public UILabel label_playerNum;
    }
}
