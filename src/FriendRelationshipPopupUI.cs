/*
 * Shows a popup with the player's total relationship points against a cap, the per-level
 * relationship states and the reward table. Open activates the popup through MainUI and then calls
 * Apply. Apply reads the FriendManager and FriendRewardTBL singletons and hands each data set to
 * one of three serializable sub-panels. Init fills the fixed labels and sets up each sub-panel,
 * including the reward pool that the reward panel's Apply depends on. Closing only deactivates the
 * object rather than destroying it.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class FriendRelationshipPopupUI : UIBase
{
    [SerializeField]
    private RelationshipGaugeUI gaugeUI;

    [SerializeField]
    private RelationshipStateUI stateUI;

    [SerializeField]
    private RewardListUI rewardUI;

    [SerializeField]
    private UILabel label_Guide;

    //------------------------------------------------------------------------------------------------------------
    public override void Init()
    {
        UIUtil.SetLabel(label_Guide, 961061, null);

        gaugeUI.Init();

        stateUI.Init();

        rewardUI.Init();
    }

    //------------------------------------------------------------------------------------------------------------
    public override bool Shuts()
    {
        // Shut requests go through Close, which always reports true after hiding the popup.
        return Close();
    }

    //------------------------------------------------------------------------------------------------------------
    public void Apply()
    {
        // Apply reads the singletons afresh on every call, so calling it again after FriendManager
        // data changes redraws all three panels. The gauge gets the accumulated total and the
        // table's maximum.
        stateUI.Apply(Singleton<FriendManager>.Inst.friendRelationshipStateDatalist);
        gaugeUI.Apply(Singleton<FriendManager>.Inst.totalRelationshipPoint, Singleton<FriendRewardTBL>.Inst.maxRelationshipPoint);
        rewardUI.Apply(Singleton<FriendRewardTBL>.Inst.GetDataList());
    }

    //------------------------------------------------------------------------------------------------------------
    public static void Open()
    {
        // ActiveUI is given the UI key and the prefab path. Apply runs straight after, so the
        // popup shows current values rather than those from an earlier opening.
        var popup = MainUI.ActiveUI<FriendRelationshipPopupUI>(UI.FriendRelationshipPopupUI, new UIResc("Friend/FriendRelationshipPopupUI"));
        popup.Apply();
    }

    //------------------------------------------------------------------------------------------------------------
    public bool Close()
    {
        SetActive(false);

        return true;
    }

    [System.Serializable ]
    public class RelationshipGaugeUI
    {
        [SerializeField]
        private GameObject root;

        [SerializeField]
        private UISlider gaugeUI;

        [SerializeField]
        private UILabel label_Title;

        [SerializeField]
        private UILabel label_CurrentPoint;

        [SerializeField]
        private UILabel label_MaxPoint;

        [SerializeField]
        private UILabel label_Slash;

        //------------------------------------------------------------------------------------------------------------
        public void Init()
        {
            UIUtil.SetLabel(label_Title, 961052, null);
        }

        //------------------------------------------------------------------------------------------------------------
        public void Apply(float current, float max)
        {
            // The slider takes a fraction: current 150 with max 600 sets 0.25. A max of zero makes
            // the float division give Infinity or NaN instead of throwing.
            gaugeUI.Set(current / max, true);
            UIUtil.SetLabel(label_CurrentPoint, current.ToString(), null);
            UIUtil.SetLabel(label_MaxPoint, max.ToString(), null);
        }
    }

    //------------------------------------------------------------------------------------------------------------
    [System.Serializable ]
    public class RelationshipStateUI
    {
        [SerializeField]
        private GameObject root;

        [SerializeField]
        private UILabel label_RelationshipName;

        [SerializeField]
        private UILabel label_FriendCount;

        [SerializeField]
        private UILabel label_CurrentRelationshipPoint;

        [SerializeField]
        private UILabel label_Bonus;

        [SerializeField]
        private FriendRelationshipStateListItemUI[] state;

        //------------------------------------------------------------------------------------------------------------
        public void Init()
        {
            UIUtil.SetLabel(label_RelationshipName, 961054, null);
            UIUtil.SetLabel(label_FriendCount, 961055, null);
            UIUtil.SetLabel(label_CurrentRelationshipPoint, 961053, null);
            UIUtil.SetLabel(label_Bonus, 961056, null);
        }

        //------------------------------------------------------------------------------------------------------------
        public void Apply(List<FriendRelationshipStateData> dataList)
        {
            // Slots are matched to entries by index, so the serialized slot count must equal the
            // list length. With four slots and three entries, for example, nothing is updated and
            // the previous texts stay.
            if(null == state || null == dataList || state.Length != dataList.Count)
                return;

            for(int count = 0; count < dataList.Count; ++count)
            {
                state[count].Apply(dataList[count]);
            }
        }
    }

    //------------------------------------------------------------------------------------------------------------
    [System.Serializable ]
    public class RewardListUI
    {
        [SerializeField]
        private GameObject root;

        [SerializeField]
        private UILabel label_PointRange;

        [SerializeField]
        private UILabel label_MaxGauge;

        [SerializeField]
        private UILabel label_Reward;

        [SerializeField]
        private FriendRelationshipRewardListItemUI prefab;

        [SerializeField]
        private UIScrollView scrollUI;

        [SerializeField]
        private UIGrid grid;

        private GameObjectPool pool;

        //------------------------------------------------------------------------------------------------------------
        public void Init()
        {
            UIUtil.SetLabel(label_PointRange, 961057, null);
            UIUtil.SetLabel(label_MaxGauge, 961058, null);
            UIUtil.SetLabel(label_Reward, 961059, null);

            // The pool is created once and kept, so repeated Init calls reuse it. Apply needs Init
            // to have run first, because pool stays null until this point.
            if(null == pool)
                pool = GameObjectPool.MakeComponent(root, prefab.gameObject, 5, 5);

            pool.Remove(grid.gameObject);
        }

        //------------------------------------------------------------------------------------------------------------
        public void Apply(List<FriendRewardData> rewardList)
        {
            // A null list returns before the grid is touched, leaving the items from the previous
            // Apply in place.
            if(null == rewardList)
                return;

            pool.Remove(grid.gameObject);

            for(int count = 0; count < rewardList.Count; ++count)
            {
                 // One pooled child is added per reward. A null item, or one without the row
                 // script, is left unfilled and the loop moves on.
                 GameObject item = pool.AddChild(grid.gameObject);
                if(null != item)
                {
                    FriendRelationshipRewardListItemUI itemUI = item.GetComponent<FriendRelationshipRewardListItemUI>();
                    if(null != itemUI)
                    {
                        itemUI.Apply(rewardList[count]);
                    }
                }
            }

            // NGUI's flag makes the grid lay out the newly added children on its next update.
            grid.repositionNow = true;
        }
    }
}
