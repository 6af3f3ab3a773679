/*
 * Serializable group of label and sprite references for a club's name, level, experience, overall,
 * member counts, nation and ranking, with no logic of its own.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
    [Serializable]
    public class ClubBase
    {
        public UILabel label_ClubName;

        public UILabel label_ClubLevel;

        public UILabel label_Exp;

        public UILabel label_AccExp;

        public UILabel label_ClubOverall;

        public UILabel label_ClubMemCount;

        public UILabel label_ClubMaxMemCount;

        public UISprite sprite_Nation;

        public UILabel label_Ranking;
    }
}
