/*
 * Fills one skill row with a grade icon, a name and a description. A null skill gives grade 0 and
 * the same placeholder text for both name and description. Apply always returns true, and each
 * setter skips quietly when its widget is not assigned.
 */
using UnityEngine;

public class PlayerSkillListItemUI : UIBase
{
    // UI
    [SerializeField]
    private UISprite sprite_SkillGrade;

    [SerializeField]
    private UILabel label_SkillName;

    [SerializeField]
    private UILabel label_SkillDesc;

    #region External Property (BoxUI 별로 다른 값을 access 하기 위한 Property Template)
    #endregion

    #region External Property (외부에서 사용하는 값. Setter 가 없으면 내, 외부 모두 설정 불가능)
    #endregion

    #region Init / Clear
    #endregion

    #region Response Methods
    #endregion

    #region Etc
    #endregion
    
    #region UI Control methods
    public bool Apply(SkillData skillData)
    {
        // Every argument is chosen by the same null check, so a null skill never has its fields
        // read.
        SetGrade(skillData != null ? skillData.skillGrade : 0);
        SetName(skillData != null ? skillData.nameID : 926008);
        SetDesc(skillData != null ? skillData.skillExplainID : 926008);
        return true;
    }

    private void SetDefault()
    {

    }

    private void SetGrade(int grade)
    {
        if (sprite_SkillGrade == null) {
            return;
        }

        // The atlas is assigned before the sprite so the grade icon name is resolved against the
        // player card icon atlas.
        sprite_SkillGrade.atlas = Card.Utility.GetPlayerCardIconAtlas();
        UIUtil.SetSprite(sprite_SkillGrade, Manage.Utility.GetSkillGradeIcon(grade), true);
    }

    private void SetName(int nameID)
    {
        if (label_SkillName == null) {
            return;
        }

        UIUtil.SetLabel(label_SkillName, nameID);
    }

    private void SetDesc(int descID)
    {
        if (label_SkillDesc == null) {
            return;
        }

        UIUtil.SetLabel(label_SkillDesc, descID);
    }
    #endregion
}
