/*
 * Renders one substitute slot: a player card, a stamina bar, a position label, a warning mark, a
 * change button and a dimmed background. Apply fills everything from a PlayerChangeData and turns
 * selection, warning and button off. The owning list then turns them on through SetSelect,
 * SetPosWarning and SetChangalbe. Card clicks and the change action are forwarded to the onSelect
 * and onChange callbacks that the list assigns.
 */
using LitJson;
using Match;
using UnityEngine;

namespace MatchPlayerChange
{
    public class MatchChangePlayerSubPlayer : UIBase
    {
        [SerializeField]
        private UIWidget widget_Root;

        [SerializeField]
        private GameObject object_CardPrefab;

        [SerializeField]
        private UIButton button_Change;

        [SerializeField]
        private UIProgressBar progress_Stamina;

        [SerializeField]
        private UILabel label_Position;

        [SerializeField]
        private UISprite sprite_Warning;

        [SerializeField]
        private Unit.StringUIs unit_Strings;

        [SerializeField]
        private UISprite sprite_DiableBG;

        public System.Action<Match.PlayerChangeData> onSelect { get; set; }
        public System.Action onChange { get; set; }

        /// <summary>
        /// Set by Apply and cleared by Clear; this is the value onSelect receives.
        /// </summary>
        public Match.PlayerChangeData player { get; private set; }

        private SmallCardItem smallCard;

        /// <summary>
        /// When true, SetChangalbe keeps the change button hidden whatever its argument is.
        /// </summary>
        public bool isImpossibleChange;

        public override void Clear()
        {
            player = null;

            base.Clear();
        }

        /// <summary>
        /// A null player hides the slot but leaves the stored player as it was.
        /// </summary>
        public void Apply(Match.PlayerChangeData _player)
        {
            if (_player == null)
            {
                SetActive(false);
                return;
            }

            player = _player;
            
            SetActive(true);
            SetPosWarning(false);
            SetPlayerCard(_player.player);
            SetChangalbe(false);
            SetStamina(_player.player);
            SetPosition(_player);
            SetSelect(false);
            SetDisableBG(_player.player);
            Unit.StringUIs.SetLabel(unit_Strings, 0, 910039, null);
        }

        public void SetSelect(bool bSelect)
        {
            if (smallCard != null)
            {
                smallCard.SetSelected(bSelect, Card.SelectType.Src);
            }
        }

        public void SetPosWarning(bool bWarning)
        {
            if (sprite_Warning != null)
            {
                UIUtil.SetActive(sprite_Warning, bWarning);
            }
        }

        /// <summary>
        /// Clears the warning, then shows it when the player's stat for pos is zero or less. For
        /// example, a stat of 0 shows the warning and a stat of 5 leaves it off. With None as the
        /// position, or with no player, the warning stays off.
        /// </summary>
        public void SetPosWarning(PlayerPosition pos)
        {
            SetPosWarning(false);

            if (player != null && pos != PlayerPosition.None)
            {
                int posCalc = player.player.playerBase.GetPositionStat(pos);
                SetPosWarning(((0 < posCalc) ? false : true));
            }
        }

        public void SetChangalbe(bool bActive)
        {
            if (button_Change != null)
            {
                UIUtil.SetActive(button_Change, ((isImpossibleChange == true) || (bActive == false)) ? false : true);
            }
        }

        /// <summary>
        /// The card is instantiated from the prefab once under widget_Root and reused after that.
        /// Without widget_Root no card is shown.
        /// </summary>
        private void SetPlayerCard(Match.Player _player)
        {
            if (widget_Root == null)
            {
                return;
            }

            if (smallCard == null)
            {
                smallCard = UIUtil.GetPrefab<SmallCardItem>(widget_Root.gameObject, object_CardPrefab, false);
            }

            if (smallCard != null)
            {
                smallCard.Apply(_player);
                // The click handler is reassigned on each Apply, so taps report the slot's current
                // player.
                smallCard.onClick = new PlayerCardUI.dgOnClickCard(OnSelect);
                smallCard.SetConditionActive(true);
            }
        }

        private void SetPosition(Match.PlayerChangeData _player)
        {
            if (label_Position != null)
            {
                // Pitchers are labelled by pitcher_idx, using the all-star naming in all-star
                // games. Other players are labelled by batter_pos.
                if (_player.lineupData.IsPitcherPosition() == true)
                {
                    if (Match.Instance.gameMgr.isAllStar == true)
                    {
                        UIUtil.SetLabel(label_Position, Manage.Utility.GetAllStarPositionPitcherName(_player.lineupData.pitcher_idx));
                    }
                    else
                    {
                        UIUtil.SetLabel(label_Position, Manage.Utility.GetLineupPositionPitcherName(_player.lineupData.pitcher_idx));
                    }
                }
                else
                {
                    UIUtil.SetLabel(label_Position, Manage.Utility.GetPositionNameENG(_player.lineupData.batter_pos));
                }
            }
        }

        private void SetStamina(Match.Player player)
        {
            if (progress_Stamina != null)
            {
                UIUtil.SetProgressBar(progress_Stamina, player.StaminaRate, player.lineupData.IsPitcherPosition());
            }
        }

        /// <summary>
        /// Ignores the clicked ID and reports the stored PlayerChangeData instead.
        /// </summary>
        private void OnSelect(int playerID)
        {
            if (onSelect != null)
            {
                onSelect(player);
            }
        }

        private void SetDisableBG(Match.Player player)
        {
            // The background is shown when element 5 of the player's pitcher record is zero or
            // less.
            bool bActive = (0 >= player.pitcherRec.record[5]) ? true : false;
            UIUtil.SetActive(sprite_DiableBG, bActive);
        }

        public void OnChange()
        {
            if (onChange != null)
            {
                onChange();
            }
        }
    }
}
