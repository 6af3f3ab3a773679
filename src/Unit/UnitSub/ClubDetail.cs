/*
 * Serializable pair of labels for a club's description and creation time.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
    [Serializable]
    public class ClubDetail
    {
        public UILabel label_ClubDesc;
        public UILabel label_CreateTime;
    }
}
