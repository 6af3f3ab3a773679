/*
 * Shows the grade icon effect for a staff grade on a card. The grade number is resolved through
 * StaffDefineGradeTBL. Apply clears every child effect, makes the component visible, and turns on
 * only the child named after the main icon field that fits this card's size. Front and back cards
 * use the large icon and small cards use the small one.
 */
using UnityEngine;

namespace Unit
{
    //==========================================
    /// <summary>
    /// キャラランクアイコン表示.
    /// </summary>
    public class EffectStaffGradeIconUI : UIBase
    {
        [SerializeField] UnitEnum.CardKind kindType;
        /// <summary>
        /// Children are matched by their GameObject names, so these names must equal the
        /// effectMainIcon values in the table.
        /// </summary>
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
                // The component is made visible only when there is data and at least one child.
                // Otherwise its own active state is left as it was.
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
            case UnitEnum.CardKind.BackCard:  return gradeData.effectMainIcon_L;
            case UnitEnum.CardKind.SmallCard: return gradeData.effectMainIcon_S;
            }
            return "-";
        }
    }
}
