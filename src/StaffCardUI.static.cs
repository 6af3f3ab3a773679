/*
 * Experience gauge for a staff card: a slider and a percentage label showing progress, with the
 * gauge colour changing once experience is maxed. Apply shows or hides both parts depending on
 * whether a card is given, then fills the slider and label from it.
 */
using UnityEngine;

using StaffCard;

public partial class StaffCardUI : UIBase
{
    [System.Serializable]
    public class StaffCardExpUI
    {
        [SerializeField] private UISlider slider_Exp;
        [SerializeField] private UILabel label_Percent;
        [SerializeField] private UISprite sprite_Gauge;

        public void Init()
        {
            UIUtil.SetColor(sprite_Gauge, ContentsColorTBL.GetColor(27));
        }

        public void Apply(StaffBase stBase)
        {
            SetActive(stBase);
            SetSlider(stBase);
            SetPercent(stBase);
        }

        private void SetSlider(StaffBase stBase)
        {
            if(null != slider_Exp && null != stBase)
            {
                // UISlider values run from 0 to 1, so expAmount is used directly as that fraction.
                slider_Exp.value = stBase.expAmount;
                UIUtil.SetColor(sprite_Gauge, stBase.isMaxExp ? ContentsColorTBL.GetColor(27) : ContentsColorTBL.GetColor(12));
            }
        }

        private void SetPercent(StaffBase stBase)
        {
            bool bActive = stBase != null ? true : false;
            UIUtil.SetActive(slider_Exp, bActive);

            if (null != label_Percent && null != stBase)
            {
                // At max, the label reads "Max" and both label and gauge use colour 27; otherwise
                // the label uses colour 7 and the gauge colour 12.
                if (stBase.isMaxExp)
                {
                    UIUtil.SetLabel(label_Percent, "Max");
                    UIUtil.SetColor(label_Percent, ContentsColorTBL.GetColor(27));
                    UIUtil.SetColor(sprite_Gauge, ContentsColorTBL.GetColor(27));
                }
                else
                {
                    // expPercent is rounded and padded to two digits, e.g. 7.6 gives "08%" and
                    // 45.2 gives "45%".
                    UIUtil.SetLabel(label_Percent, string.Format("{0:D2}%", Mathf.RoundToInt(stBase.expPercent)));
                    UIUtil.SetColor(label_Percent, ContentsColorTBL.GetColor(7));
                    UIUtil.SetColor(sprite_Gauge, ContentsColorTBL.GetColor(12));
                }
            }
        }

        public void SetActive(StaffBase stBase)
        {
            SetActive(null != stBase);
        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(slider_Exp, bActive);
            UIUtil.SetActive(label_Percent, bActive);
        }
    }
}
