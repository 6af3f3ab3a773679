/*
 * Shows a player's record rankings. Each TitleHolderUnitUI reads the ranking for its own record
 * type from a PlayerRecRank, then shows, labels and tints its widgets; TitleHolderUI applies one
 * rank object to every configured unit in array order.
 */
using System;
using UnityEngine;

namespace Unit
{
    [Serializable]
    public class TitleHolderUnitUI
    {
        public UnitEnum.PlayerRecord enum_Type;
        public GameObject gameObject;
        public UILabel label_Rank;
        public UISprite sprite_Rank;

        /// <summary>
        /// A ranking of 0 or less hides the object, but the label and color are still updated, so
        /// they are current when the object is shown later.
        /// </summary>
        public void Apply(PlayerRecRank rank)
        {
            int ranking = rank.GetRanking(enum_Type);

            if (gameObject != null)
            {
                UIUtil.SetActive(gameObject, (0 < ranking) ? true : false);
            }

            if (label_Rank != null)
            {
                UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(900414, ranking));
            }

            if (sprite_Rank != null)
            {
                UIUtil.SetColor(sprite_Rank, GetColorByRanking(ranking));
            }
        }

        /// <summary>
        /// Ranks 1, 2 and 3 each have their own color, 4 and 5 share one, and any other value,
        /// including 0, returns opaque black.
        /// </summary>
        private Color GetColorByRanking(int ranking)
        {
            switch(ranking)
            {
                case 1:
                    return new Color(0.8784314f, 0.6627451f, 0.3019608f);
                case 2:
                    return new Color(0.7529412f, 0.8235294f, 0.8862745f);
                case 3:
                    return new Color(0.59607846f, 0.42745098f, 0.29411766f);
                case 4:
                case 5:
                    return new Color(0.6f, 0.6156863f, 0.64705884f);
                default:
                    return new Color(0f, 0f, 0f);
            }
        }
    }

    [Serializable]
    public class TitleHolderUI : UIBase
    {
        #region Initializers

        [SerializeField]        
        private TitleHolderUnitUI[] titleHolders;

        #endregion

        public void Apply(PlayerRecRank rank)
        {
            // A null or empty array applies nothing.
            if (titleHolders == null || titleHolders.Length <= 0) return;
            for (int i = 0; i < titleHolders.Length; i++)
            {
                titleHolders[i].Apply(rank);
            }
        }
    }
}
