/*
 * Draws one lose icon. Positions below loseCount show the plain icon, and the position equal to
 * loseCount shows the effect icon when bEffect is set, otherwise the plain one.
 */
using System.Collections.Generic;  // List
using UnityEngine;

public class SurvivalMainLoseIconItemUI : UIBase
{
    [SerializeField] private GameObject rootNoneEffecttIcon;
    [SerializeField] private GameObject rootActiveEffectIcon;


    public void Apply(int index, int loseCount, bool bEffect)
    {
        UIUtil.SetActive(rootNoneEffecttIcon,  (index <  loseCount) || (index == loseCount && !bEffect));
        UIUtil.SetActive(rootActiveEffectIcon, bEffect && (index == loseCount));
    }
}
