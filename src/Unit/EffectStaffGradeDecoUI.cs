/*
 * Shows the decoration effect for a staff grade. The grade number is looked up in
 * StaffDefineGradeTBL and all child effects are hidden. Then only the child whose GameObject name
 * matches the large or small decoration name for this card kind is shown. A grade with no data
 * leaves every child hidden.
 */
using UnityEngine;

namespace Unit
{
    //==========================================
    /// <summary>
    /// スタッフランク装飾エフェクト.
    /// </summary>
    public class EffectStaffGradeDecoUI : UIBase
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

        /// <summary>
        /// A grade with no table row ends in Reset instead of keeping the previous effect.
        /// </summary>
        public void Apply(int stGrade)
        {
            StaffDefineGradeData data = StaffDefineGradeTBL.GetData(stGrade);

            if (null != data)
            {
                Apply(data);
            }
            else
            {
                Reset();
            }
        }

        public void Apply(StaffDefineGradeData gradeData)
        {
            Reset();

            if (null != gradeData && null != goEffects && 0 < goEffects.Length)
            {
                SetActive(true);

                foreach (GameObject go in goEffects)
                {
                    bool isActive = string.Equals(go.name, GetEffectName(kindType, gradeData));
                    UIUtil.SetActive(go, isActive);
                }
            }
        }

        private string GetEffectName(UnitEnum.CardKind type, StaffDefineGradeData gradeData)
        {
            switch (type)
            {
            case UnitEnum.CardKind.FrontCard:
            // Front and back cards both use the large decoration name, and small cards use the
            // small one.
            case UnitEnum.CardKind.BackCard:  return gradeData.effectDecoIcon_L;
            case UnitEnum.CardKind.SmallCard: return gradeData.effectDecoIcon_S;
            }
            // Any other card kind gets "-", which matches only a child named "-".
            return "-";
        }
    }
}
