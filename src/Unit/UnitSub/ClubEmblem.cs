/*
 * Serializable widget references that make up a club emblem: color, edge and back sprites,
 * background and icon textures, a win grid, and crown and top-rank markers.
 */
using UnityEngine;
using System;

namespace Unit.UnitSub
{
    [Serializable]
    public class ClubEmblem
    {
        public UISprite sprite_Color;

        public UISprite sprite_Edge;

        public UISprite sprite_Back;

        public UITexture texture_BG;

        public UITexture texture_Icon;

        public UIGrid grid_Wins;

        public UISprite sprite_Crown;

        public GameObject goTopRank;

        public GameObject goTop1;

        public GameObject goTopTrophy;

        public UILabel label_TopRank;

        public UISprite sprite_TopRankBG;
    }
}
