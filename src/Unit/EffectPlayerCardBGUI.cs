/*
 * Shows the one background effect under a character card that fits the card's kind. Apply looks up
 * the kind in PlayerDefineKindTBL and turns on only the child whose GameObject name equals the
 * prefab name for this card size. Reset hides every child, and a kind with no data falls back to
 * Reset.
 */
using UnityEngine;

namespace Unit
{
    //==========================================
    /// <summary>
    /// キャラクターCG : 背景エフェクト.
    /// </summary>
    public class EffectPlayerCardBGUI : UIBase
    {
        /// <summary>
        /// Decides which prefab field is compared: front and back cards use frontEffectPrefab, and
        /// small cards use smallEffectPrefab.
        /// </summary>
        [SerializeField] UnitEnum.CardKind kindType;
        [SerializeField] GameObject[] goEffects;

        public override void Init()
        {
            base.Init();

            Reset();
        }

        public void Reset()
        {
            if (null != goEffects && 0 < goEffects.Length)
            {
                foreach (GameObject go in goEffects)
                {
                    UIUtil.SetActive(go, false);
                }
            }
        }

        public void Apply(int cardKind)
        {
            PlayerDefineKindData data = PlayerDefineKindTBL.GetKindData(cardKind);

            if (null != data)
            {
                Apply(data);
            }
            else
            {
                Reset();
            }
        }

        public void Apply(PlayerDefineKindData kindData)
        {
            if (null != goEffects && 0 < goEffects.Length)
            {
                SetActive(true);

                foreach (GameObject go in goEffects)
                {
                    // Every child is set either on or off here, so no Reset is needed first. If no
                    // name matches, all children stay hidden.
                    bool isActive = string.Equals(go.name, GetEffectName(kindType, kindData));
                    UIUtil.SetActive(go, isActive);
                }
            }
        }

        private string GetEffectName(UnitEnum.CardKind type, PlayerDefineKindData kindData)
        {
            switch(type)
            {
            case UnitEnum.CardKind.FrontCard:
            case UnitEnum.CardKind.BackCard:   return kindData.frontEffectPrefab;
            case UnitEnum.CardKind.SmallCard:  return kindData.smallEffectPrefab;
            }
            return "-";
        }
    }
}
