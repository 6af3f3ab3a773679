/*
 * Enchant-step event built from Info rows that match a player kind with target and material
 * enchant levels, plus an expiry timer and an optional usage limit. IsActive needs an unexpired
 * timer and at least one row; IsActiveLimitCheck also applies the limit. Satisfy with a player
 * collects rows for that kind whose target or material level equals the player's enchant. The
 * three-argument Satisfy and IsCheckEvent need all three values to match exactly. Clear resets the
 * rows, the limit and the timer so the object can be reused.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 강화 Step 이벤트
/// </summary>
public class EnchantStepEvent : DynamicEvent
{
    public class Info
    {
        public int playerKind;
        public int destEnchant;
        public int srcEnchant;
        public int successRate;

        public int percent { get { return successRate / 1000000; } }
    }

    public class Limit
    {
        public int useCount = 0;
        /// <summary>
        /// -1 means no limit; isLimitEvent is true only for values above zero, so 0 also counts as
        /// unlimited.
        /// </summary>
        public int limitTotalCount = -1;

        public void Reset()
        {
            limitTotalCount = -1;
            useCount = 0;
        }
    }

    public Limit limitInfo { get; private set; }
    public int limitCount { get { return limitInfo != null ? limitInfo.limitTotalCount : -1; } }
    public int useCount { get { return limitInfo != null ? limitInfo.useCount : 0; } }
    public bool isLimitEvent { get { return 0 < limitCount ? true : false; } }

    List<Info> lstInfo;
    ExpireTimer expireTimer = new ExpireTimer();

    public EnchantStepEvent(int capacity = 8) : base(Type.EnchantStep) 
    { 
        lstInfo = new List<Info>(capacity); 
        expireTimer = new ExpireTimer();
        limitInfo = new Limit();
    }

    public override bool IsActive()
    {
        if (expireTimer.isExpire == true)
            return false;

        return 0 < lstInfo.Count ? true : false;
    }

    public bool IsActiveLimitCheck()
    {
        if (!IsActive())
            return false; 
      
        if(isLimitEvent == false)
            return true;

        // For example, with a limit of 3, use counts 0 to 2 pass, and from 3 on the event reports
        // inactive.
        return limitCount > useCount ? true : false;
    }

    public bool IsCheckEvent(int kind, int targetEnchant, int materialEnchant)
    {
        foreach (Info info in lstInfo)
        {
            if (info.playerKind == kind && info.destEnchant == targetEnchant && info.srcEnchant == materialEnchant)
                return true;
        }

        return false;
    }

    public void Add(Info info)
    {
        lstInfo.Add(info);

        LOG("[EVENT] {0} : {1}, {2}, {3}, {4}%", type, info.playerKind, info.destEnchant, info.srcEnchant, info.percent);
    }

    public void Clear()
    {
        limitInfo.Reset();

        lstInfo.Clear();

        // A new timer replaces the old one instead of being reset.
        expireTimer = new ExpireTimer();
    }

    public List<Info> Satisfy(PlayerBase player)
    {
        List<Info> lstReceive = new List<Info>();

        foreach (Info info in lstInfo)
        {
            if (player.cardKind == info.playerKind)
            {
                if (player.playerEnchant == info.destEnchant || player.playerEnchant == info.srcEnchant)
                    lstReceive.Add(info);
            }
        }

        // Returns null rather than an empty list when nothing matches, so callers must check for
        // null.
        return lstReceive.Count == 0 ? null : lstReceive;
    }

    public Info Satisfy(int kind, int targetEnchant, int materialEnchant)
    {
        foreach (Info info in lstInfo)
        {
            if (info.playerKind == kind && info.destEnchant == targetEnchant && info.srcEnchant == materialEnchant)
                return info;
        }

        return null;
    }

    public void Active( int remainSecond )
    {
        expireTimer.Active(remainSecond);
    }

    public Info GetInfo(int index)
    {
        if (lstInfo != null && 0 < lstInfo.Count)
        {
            return lstInfo[0];
        }

        return null;
    }

    public void SetLimitTotalCount(int cnt)
    {
        limitInfo.limitTotalCount = cnt;
    }

    public void SetLimitUseCount(int cnt)
    {
        limitInfo.useCount = cnt;
    }
}
