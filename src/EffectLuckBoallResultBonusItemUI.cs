/*
 * Shows the bonus item that comes with a lucky ball result. Apply fills the icon, name and touch
 * hint, and skips IDs of zero or below and IDs missing from the table. SetActiveBonusReward shows
 * the panel and plays its animation with the hint hidden; when hiding, it rewinds and stops the
 * animation so the next showing starts from its first frame.
 */
using UnityEngine;

public class EffectLuckBoallResultBonusItemUI : UIBase
{
    [SerializeField] private UITexture texture_BonusItem;
    [SerializeField] private UILabel label_BonusItem;
    [SerializeField] private UILabel label_Touch;
    [SerializeField] private Animation ani_BonusReward;
    
    public void Apply(int itemID)
    {
        if (itemID <= 0)
        {
            return;
        }

        ItemTBLData itemData = ItemTBL.GetData(itemID);
        if (null != itemData)
        {
            UIUtil.SetTexture(texture_BonusItem, Manage.Utility.GetItemIcon(itemData.itemIcon), false);
            UIUtil.SetLabel(label_BonusItem, Manage.Utility.GetStringFormat(936173/*{0}*/, Manage.Utility.GetString(itemData.itemName)));
            UIUtil.SetLabel(label_Touch, 936166);
        }
    }

    public void SetActiveBonusReward(bool isActive)
    {
        SetActive(isActive);
        if (isActive)
        {
            AppSound.PlayUISound(UIEffectSound.LuckyBall_Bonus, true);
            UIUtil.SetActive(label_Touch, false);
            ani_BonusReward.Play();
        }
        else
        {
            // Rewind, Sample and resetting the clip time together put the pose back to frame zero
            // before Stop.
            ani_BonusReward.Rewind();
            ani_BonusReward.Sample();
            ani_BonusReward[ani_BonusReward.clip.name].time = 0.0f;
            ani_BonusReward.Stop();
        }
    }

    public bool GetAnimasionState()
    {
        return ani_BonusReward.isPlaying;
    }

    /// <summary>
    /// Brings the touch hint back once the reward animation has finished.
    /// </summary>
    public void OnEndAnimation()
    {
        UIUtil.SetActive(label_Touch, true);
    }
}
