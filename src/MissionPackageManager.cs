/*
 * Builds one MissionPackageData per package in the define table, pairing each package's mission
 * list with shop goods and purchase progress that arrive later. AddGoodsData and AddPurchaseData
 * attach data to the package whose UID matches, and RefreshPurchaseData stores how many rewards
 * have been received. Each of these calls re-sorts the list. IsEnableTakeMissionReward turns a
 * package's achievement and received counts into a per-step state. Initialize must run before the
 * other calls; Destroy nulls the list and Cleanup only empties it.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;

public class PackagePurchaseData
{
    public int nMissionProductUID;
    public int nCurrentAchievementCount;
    public byte btCurrentRecvCount = 0;
    public ExpireTimer expireTime;
    public bool isPurchased = false;

    public PackagePurchaseData()
    {
        nMissionProductUID = 0;
        nCurrentAchievementCount = 0;
        btCurrentRecvCount = 0;
        expireTime = new ExpireTimer();
        isPurchased = false;
    }

    /// <summary>
    /// Returns the object to its constructed state, with a new timer.
    /// </summary>
    public void Clear()
    {
        nMissionProductUID = 0;
        nCurrentAchievementCount = 0;
        btCurrentRecvCount = 0;
        expireTime = new ExpireTimer();
        isPurchased = false;
    }
}

public class MissionPackageData
{
    public GoodsData goodsData;
    public PackagePurchaseData purchaseData;
    public List<ShopDirectListData> lstTBLData;
    public ShopDirectDefineData defineTBLData;

    public MissionPackageData()
    {
        goodsData = new GoodsData();
        purchaseData = new PackagePurchaseData();
        lstTBLData = new List<ShopDirectListData>();
        defineTBLData = null;
    }

    /// <summary>
    /// Yields 0 when no define data is attached.
    /// </summary>
    public int UID
    {
        get { return (defineTBLData != null) ? defineTBLData.packageUID : 0; }
    }

    /// <summary>
    /// Complete when the received count equals the number of mission steps, for example 5 of 5.
    /// </summary>
    public bool isCompletedMission
    {
        get { return (lstTBLData.Count == purchaseData.btCurrentRecvCount) ? true : false; }
    }

    /// <summary>
    /// Only the first slot's mileage is used, or 0 when there are no slots.
    /// </summary>
    public int bonusMileage
    {
        get { return (goodsData != null && goodsData.slotData.Count > 0) ? goodsData.slotData[0].bonusMileage : 0; }
    }

    /// <summary>
    /// Unfinished packages come before finished ones, then purchased before unpurchased, then
    /// ascending order. The result is 0 if either side lacks purchase or goods data.
    /// </summary>
    public static int CompareData(MissionPackageData left, MissionPackageData right)
    {
        if (left.purchaseData == null || right.purchaseData == null || left.goodsData == null || right.goodsData == null)
            return 0;

        if (!left.isCompletedMission && right.isCompletedMission)
            return -1;
        if (left.isCompletedMission && !right.isCompletedMission)
            return 1;

        if (left.purchaseData.isPurchased && !right.purchaseData.isPurchased)
            return -1;
        if (!left.purchaseData.isPurchased && right.purchaseData.isPurchased)
            return 1;

        if (left.goodsData.order < right.goodsData.order)
            return -1;
        if (left.goodsData.order > right.goodsData.order)
            return 1;

        return 0;
    }
}

public class MissionPackageManager : Singleton<MissionPackageManager>
{
    #region "Member Fields"
    private List<MissionPackageData> missionPackageList = null;
    #endregion

    #region "Properties"
    public List<MissionPackageData> packageList
    {
        get { return missionPackageList; }
    }
    #endregion

    #region "Common Methods"
    /// <summary>
    /// One package is created per define-table row, and its mission list comes from the list table
    /// by the same package UID.
    /// </summary>
    public void Initialize()
    {
        missionPackageList = new List<MissionPackageData>();

        for (int i = 0; i < ShopDirectDefineTBL.Inst.tblList.Count; ++i)
        {
            MissionPackageData newData = new MissionPackageData();
            newData.defineTBLData = ShopDirectDefineTBL.Inst.GetData(ShopDirectDefineTBL.Inst.tblList[i].packageUID);
            newData.lstTBLData = ShopDirectListTBL.Inst.GetMissionListByUID(newData.defineTBLData.packageUID);

            missionPackageList.Add(newData);
        }
    }

    public void Destroy()
    {
        if (missionPackageList != null)
        {
            missionPackageList.Clear();
            missionPackageList = null;
        }
    }

    public void Cleanup()
    {
        if (missionPackageList != null)
            missionPackageList.Clear();
    }

    /// <summary>
    /// Resets purchase data in place and keeps the package entries.
    /// </summary>
    public void ClearPurchaseData()
    {
        if (packageList != null)
        {
            foreach (MissionPackageData data in packageList)
            {
                if (data.purchaseData != null)
                    data.purchaseData.Clear();
            }
        }
    }
    #endregion

    #region "Pakcage Methods"
    /// <summary>
    /// Goods match a package when their itemUID equals the package UID, and only the first match is
    /// used. The list is re-sorted even if nothing matched.
    /// </summary>
    public void AddGoodsData(GoodsData data)
    {
        if (data == null || missionPackageList == null)
            return;

        foreach (MissionPackageData package in missionPackageList)
        {
            if (package == null)
                continue;

            if (package.UID == data.itemUID)
            {
                package.goodsData = data;
                break;
            }
        }

        SortList();
    }

    public void AddPurchaseData(PackagePurchaseData data)
    {
        if (data == null || missionPackageList == null)
            return;

        foreach (MissionPackageData package in missionPackageList)
        {
            if (package == null)
                continue;

            // The old object is reset before being replaced, so any other holder of it sees
            // cleared values.
            if (package.UID == data.nMissionProductUID)
            {
                package.purchaseData.Clear();
                package.purchaseData = data;
                break;
            }
        }

        SortList();
    }

    /// <summary>
    /// recvIndex becomes the received-reward count that isCompletedMission and the step states
    /// compare against.
    /// </summary>
    public void RefreshPurchaseData(int uid, byte recvIndex)
    {
        if (missionPackageList == null)
            return;

        foreach (MissionPackageData package in missionPackageList)
        {
            if (package == null)
                continue;

            if (package.UID == uid)
            {
                package.purchaseData.btCurrentRecvCount = recvIndex;
                break;
            }
        }

        SortList();
    }

    /// <summary>
    /// Skips packages with no sale item that were never purchased. Returns a new list.
    /// </summary>
    public List<MissionPackageData> GetMissionPackageList()
    {
        List<MissionPackageData> result = new List<MissionPackageData>();

        if (missionPackageList != null)
        {
            foreach (MissionPackageData data in missionPackageList)
            {
                if (data == null)
                    continue;

                // 판매 정보가 없는 경우 => Invalid
                if (data.goodsData.itemUID == 0 && data.purchaseData.isPurchased == false)
                    continue;

                result.Add(data);
            }
        }

        return result;
    }

    public MissionPackageData GetMissionPackageDataByUID(int uid)
    {
        // Non-positive UIDs are rejected at once.
        if (uid <= 0 || missionPackageList == null)
            return null;

        foreach (MissionPackageData package in missionPackageList)
        {
            if (package == null)
                continue;

            if (package.UID == uid)
                return package;
        }

        return null;
    }

    /// <summary>
    /// Steps are one-based. Once the achievement is met, the received count decides the state. For
    /// step 3: 3 or more received gives Complete, 1 received gives Ready_Over, and 2 received gives
    /// Ready_Reward.
    /// </summary>
    public MissionPackage_StepState IsEnableTakeMissionReward(int uid, byte step)
    {
        MissionPackageData data = GetMissionPackageDataByUID(uid);
        if (data == null)
            return MissionPackage_StepState.None;

        if (data.purchaseData.isPurchased == false)
            return MissionPackage_StepState.NotPurchase;

        // A step beyond the mission count gives Error.
        if (data.lstTBLData.Count < step)
            return MissionPackage_StepState.Error;

        if (data.lstTBLData[step - 1].missionAddClearCondition > data.purchaseData.nCurrentAchievementCount)
        {
            int remaindDay = data.lstTBLData[step - 1].missionAddClearCondition - data.purchaseData.nCurrentAchievementCount;
            // With missionAddClearCondition 6, missionClearCondition 3 and achievement 2, the
            // remaining 4 exceeds 3, so the state is Lock. At achievement 4, the remaining 2 gives
            // Progress.
            if (remaindDay > data.lstTBLData[step - 1].missionClearCondition)
                return MissionPackage_StepState.Lock;
            else
                return MissionPackage_StepState.Progress;
        }
        else if ((step > 0) && (data.purchaseData.btCurrentRecvCount >= step))
            return MissionPackage_StepState.Complete;
        else if ((step > 0) && (data.purchaseData.btCurrentRecvCount < step - 1))
            return MissionPackage_StepState.Ready_Over;
        else
            return MissionPackage_StepState.Ready_Reward;
    }

    public void RemoveData(int uid)
    {
        if (missionPackageList == null)
            return;
        
        for (int i = 0; i < missionPackageList.Count; i++)
        {
            if (missionPackageList[i].UID == uid)
                missionPackageList.RemoveAt(i);
        }
    }

    /// <summary>
    /// Sorts in place with CompareData.
    /// </summary>
    public void SortList()
    {
        missionPackageList.Sort(MissionPackageData.CompareData);
    }
    #endregion
}
