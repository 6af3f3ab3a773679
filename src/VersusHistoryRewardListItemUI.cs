/*
 * One row of the reward table. Slot 0 shows a rank mark, and slots 1 to 3 show gold and two item
 * rewards. The left side shows either a rank range with a colored background or a class emblem,
 * and the two are shown one at a time. SetRankInfo and ApplyClassIcon each switch to their own
 * side, so the last of the two called decides which is visible.
 */
using Manage;
using UnityEngine;

public class VersusHistoryRewardListItemUI : UIBase
{
    [SerializeField]    HistoryRankInfoItemUI[] uiItemSlot = null;
    [SerializeField]    UIGrid grid = null;

    [SerializeField]    UILabel label_Rank = null;
    [SerializeField]    UILabel label_RankSmall = null;
    [SerializeField]    UISprite sprite_Rank = null;

    [SerializeField]    UISprite sprite_BGUser = null;
    [SerializeField]    UISprite sprite_Class = null;
    [SerializeField]    UISprite sprite_Class_S = null;

    [SerializeField]    GameObject goRank = null;
    [SerializeField]    GameObject goClass = null;

    void Awake()
    {
        // Null slots are skipped here, but ApplyRank, ApplyReward and SetActiveMark index slots 0
        // to 3 directly, so those must exist.
        for (int i = 0; i < uiItemSlot.Length; i++)
        {
            if (uiItemSlot[i] != null)
            {
                uiItemSlot[i].Init(new UIResc(AppResc.uiItemUnit42R));
            }
        }
    }

    public void ApplyRank(string markName)
    {
        SetActiveMark(true);
        uiItemSlot[0].ApplyRank(markName);
    }

    public void SetRankInfo(int min, int max)
    {
        SetActiveRank(true);

        UIUtil.SetColor(sprite_Rank, GetColorByRankBG(min));

        // A range of one rank shows just the number in the large label; for example, 3 to 3 shows
        // "3". A wider range such as 4 to 10 uses the small label with format 913009.
        if (min == max)
        {
            SetActiveRankLabel(true);
            UIUtil.SetLabel(label_Rank, min);
        }
        else
        {
            SetActiveRankLabel(false);
            UIUtil.SetLabel(label_RankSmall, Utility.GetStringFormat(913009, min, max));
        }
    }

    UIColor GetColorByRankBG(int rank)
    {
        // Ranks 1, 2 and 3 get their own background colors. Every other rank, including 0 and
        // negatives, gets Color_08. Only the range's lower bound is used.
        if(rank == 3)
        {
            return new UIColor(132, 68, 53);
        }
        else if(rank  == 2)
        {
            return CustomColor.Color_04;
        }
        else if(rank == 1)
        {
            return new UIColor(170, 141, 83);
        }

        return CustomColor.Color_08;
    }

    public void ApplyReward(VersusNewResultRewardData data)
    {
        int defaultGold = Manage.App.Utility.GetDefaultGoldItemID();
        // rewardMoney is cast to int before display, and the gold icon comes from the default gold
        // item ID.
        uiItemSlot[1].ApplyReward(defaultGold, (int)data.rewardMoney);                      // 골드
        uiItemSlot[2].ApplyReward(data.rewardItemId1, data.rewardItemValue1);               // 선수 #1
        uiItemSlot[3].ApplyReward(data.rewardItemId2, data.rewardItemValue2);               // 선수 #2

        grid.Reposition();
    }

    public void ApplyClassIcon(VersusUserGroupPointData data)
    {
        SetActiveRank(false);

        // If the main emblem cannot be set, its sprite is hidden. The result for the small emblem
        // is not checked.
        if (!Utility.SetGradeEmblemAtlas(sprite_Class, data.classIcon, UnitEnum.IconSize.IconSize_64))
        {
            UIUtil.SetActive(sprite_Class, false);
        }

        Utility.SetGradeEmblemAtlas(sprite_Class_S, data.classMark_S, UnitEnum.IconSize.IconSize_64);

        // The sizes are reset after the atlas change so each sprite matches its new image.
        if (null != sprite_Class) sprite_Class.MakePixelPerfect();
        if (null != sprite_Class_S) sprite_Class_S.MakePixelPerfect();
    }

    public void RefreshUI()
    {
        grid.Reposition();
    }

    public void SetActiveMark(bool isActive)
    {
        UIUtil.SetActive(uiItemSlot[0], isActive);
    }

    void SetActiveRank(bool isRank)
    {
        // goRank and goClass are always given opposite states.
        UIUtil.SetActive(goRank, isRank);
        UIUtil.SetActive(goClass, !isRank);
    }

    void SetActiveRankLabel(bool isRank)
    {
        UIUtil.SetActive(label_Rank, isRank);
        UIUtil.SetActive(label_RankSmall, !isRank);
    }
}
