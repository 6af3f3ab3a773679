/*
 * Limit-break multiplier event that holds Info rows by player kind and break value and is
 * registered under the LimitBreakMultiple type. Activity depends only on the expiry timer, so an
 * event with no rows can still report active.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 장비, 재료 한계돌파 배수 증가 이벤트
/// </summary>
public class LimitBreakAccrueEvent : DynamicEvent
{
    public class Info
    {
        public int playerKind;
        public int breakValue;
        public int multiple;
    }

    ExpireTimer expireTimer = new ExpireTimer();

    public List<Info> lstInfo { get; private set; }

    public LimitBreakAccrueEvent() : base(Type.LimitBreakMultiple) { lstInfo = new List<Info>(); }

    public void Add(Info infoData)
    {
        lstInfo.Add(infoData);
    }

    public void Active(int remainSecond)
    {
        expireTimer.Active( remainSecond );
    }

    public Info GetInfo(int kind, byte breakValue)
    {
        for (int i = 0; i < lstInfo.Count; ++i)
        {
            // breakValue is widened from byte to int for the comparison, so a stored value above
            // 255 never matches.
            if (lstInfo[i].playerKind == kind && lstInfo[i].breakValue == breakValue)
            {
                return lstInfo[i];
            }
        }

        return null;
    }

    public Info GetInfo()
    {
        if (lstInfo != null && 0 < lstInfo.Count)
            return lstInfo[0];
        else
            return null;
    }

    public override bool IsActive()
    {
        return expireTimer.isExpire ? false : true;
    }
}
