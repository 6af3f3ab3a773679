/*
 * Holds the uniform icon object that TeamInfoUI shows for positive uniform IDs.
 */
using UnityEngine;
using System;

namespace Unit.UnitSub
{
    [Serializable]
    public class TeamUniform
    {
        public GameObject sp_Uniformicon;
    }
}
