/*
 * Fills one small member row with the member's authority icon and name; a null user leaves the row
 * unchanged, and missing widgets are skipped.
 */
using UnityEngine;

public class ClubSmallMemberItemUI : UIBase
{
    [SerializeField]
    UISprite sprite_LevelIcon;

    [SerializeField]
    UILabel label_UserName;

    public void Apply (Club.User user)
    {
        if (user == null) { return; }

        if (sprite_LevelIcon != null)
        {
            Club.Utility.SetAuthImage(sprite_LevelIcon, user.authLevel);
        }

        if (label_UserName != null)
        {
            UIUtil.SetLabel(label_UserName, user.userName);
        }
    }
}
