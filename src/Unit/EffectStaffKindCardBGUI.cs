/*
 * Shows the background effect for a staff card's type. The type number is looked up in
 * StaffDefineKindTBL. With data, each child effect is set on or off by comparing its name with the
 * large or small background prefab name for this card kind. Without data, all children are hidden.
 */
using UnityEngine;

namespace Unit
{
    //==========================================
    /// <summary>
    /// スタッフタイプカード : 背景エフェクト.
    /// </summary>
    public class EffectStaffKindCardBGUI : UIBase
    {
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

        public void Apply(int stKind)
        {
            StaffDefineKindData data = StaffDefineKindTBL.GetData(stKind);

            if (null != data)
            {
                Apply(data);
            }
            else
            {
                Reset();
            }
        }

        public void Apply(StaffDefineKindData kindData)
        {
            // No Reset is needed before this loop, because the loop sets every child either on or
            // off.
            if (null != goEffects && 0 < goEffects.Length)
            {
                SetActive(true);

                foreach (GameObject go in goEffects)
                {
                    bool isActive = string.Equals(go.name, GetEffectName(kindType, kindData));
                    UIUtil.SetActive(go, isActive);
                }
            }
        }

        private string GetEffectName(UnitEnum.CardKind type, StaffDefineKindData kindData)
        {
            switch (type)
            {
            case UnitEnum.CardKind.FrontCard:
            case UnitEnum.CardKind.BackCard:  return kindData.effectPrefabBG_L;
            case UnitEnum.CardKind.SmallCard: return kindData.effectPrefabBG_S;
            }
            // Any card kind other than front, back or small gets "-" here.
            return "-";
        }
    }
}
