/*
 * Switches a roster slot's info box between an empty look, with the shop sprite shown and the plus
 * label hidden, and a filled look, and tints the button grade D or grade B to match.
 */
using UnityEngine;

public class StaffRosterSceneDetailInfoBoxUI : UIBase
{
    [SerializeField]
    UIButtonGx buttonGX_info;
    [SerializeField]
    UISprite sprite_Frame;
    [SerializeField]
    UISprite sprite_Shop;
    [SerializeField]
    UILabel label_Plus;

    public void Apply(bool isEmpty = false)
    {
        UIUtil.SetActive(sprite_Shop, isEmpty);
        UIUtil.SetActive(label_Plus, !isEmpty);

        buttonGX_info.defaultColor  = ContentsColorTBL.GetColor(isEmpty 
            ? ContentsColorEnum.GradeTextD
            : ContentsColorEnum.GradeTextB);
        buttonGX_info.hover         = ContentsColorTBL.GetColor(isEmpty 
            ? ContentsColorEnum.GradeTextD
            : ContentsColorEnum.GradeTextB);
    }
}
