/*
 * Shows a goods slot's remaining-state badge: uses left, a countdown, or a free-item timer group.
 * Apply stores the goods, stops any running countdown, and asks CheckEventState whether the given
 * event type still applies; if not, the object is deactivated and Apply returns false. Otherwise
 * it resets FreeGroup and label_Notice and calls one Apply_ helper for the event type. The two
 * period helpers start the SetTimer coroutine, which refreshes a label every second and calls
 * onStopAni once time runs out. The eventType passed in can differ from goods.eventType: for
 * Period, goods.eventType picks between the free timer and the plain one.
 */
using System.Collections;
using UnityEngine;
using System;
using Manage;

public class GoodsStateUI : MonoBehaviour
{
    [SerializeField]
    UISprite sprite_Label;
    [SerializeField]
    UILabel label_Notice;
    /// <summary>
    /// Called by SetTimer once, when the remaining time reaches zero; it may be left null.
    /// </summary>
    public Action onStopAni;

    [SerializeField]
    GameObject          FreeGroup;
    [SerializeField]
    UILabel             label_FreeTitle;
    [SerializeField]
    UILabel             label_FreeVal;

    public GoodsData goods { get; protected set; }
    public GoodsEventType type { get { return goods != null ? goods.eventType : GoodsEventType.None; } }

    public UIColor labelColor
    {
        set { UIUtil.SetColor(sprite_Label, value); }
    }

    public bool freeCharging
    {
        get
        {
            // This is false at exactly zero seconds, matching the notice in GoodsPriceUI, which
            // treats the timer as expired.
            return (type == GoodsEventType.FreeNormal || type == GoodsEventType.FreeLuxury) && (0 < goods.expireTimer.totalSeconds);
        }
    }

    /// <summary>
    /// Returns false for null goods without touching the display or the stored goods; returns true
    /// once a badge is applied.
    /// </summary>
    public bool Apply(GoodsEventType eventType, GoodsData goods)
    {
        if (goods == null)
            return false;

        this.goods = goods;
        // Stops a timer started for the previous goods, so it can no longer write into the labels.
        StopAllCoroutines();

        // 남은 상태에 맞게 Ani 진행
        if (CheckEventState(eventType) == false)
        {
            UIUtil.SetActive(this, false);
            return false;
        }

        // The object is activated before the helpers run, because they start the countdown only
        // when isActiveAndEnabled is true.
        UIUtil.SetActive(this, true);

        // 타입 확인
        // 갯수 제한 or 기간 제한 or 갯수&기간 제한
        UIUtil.SetActive(FreeGroup, false);
        //우측 하단리셋
        UIUtil.SetActive(label_Notice, false);

        switch (eventType)
        {
            case GoodsEventType.Period:
                if (goods.eventType == GoodsEventType.FreeNormal || goods.eventType == GoodsEventType.FreeLuxury || goods.eventType == GoodsEventType.FreeForce)
                {
                    Apply_Period_Free();
                }
                else
                {
                    Apply_Period();
                }
                
                break;

            case GoodsEventType.PersonalCount:
                Apply_PersonalCount();
                break;

            case GoodsEventType.TotalCount:
                Apply_TotalCount();
                break;

            case GoodsEventType.FreeNormal:
            case GoodsEventType.FreeLuxury:
                Apply_PersonalCount_Free();
                break;

            case GoodsEventType.FreeForce:
                Apply_Force_Free();
                break;
        }

        return true;
    }

    /// <summary>
    /// Says whether a badge applies. None gives false, and so does any type without a case. The
    /// count types need a remainder under their limit. Period needs time left on the timer, and
    /// non-free goods must also have isShowDate set.
    /// </summary>
    bool CheckEventState(GoodsEventType eventType)
    {
        switch (eventType)
        {
            // 일반은 삭제
            case GoodsEventType.None:
                return false;

            case GoodsEventType.TotalCount:
                // TotalCount also needs a remainder under limitCount2 when that limit is set, as
                // GoodsPriceUI checks; it shows that remainder.
                return goods.limitNowCount < goods.limitCount && (goods.enableLimitCount2 == false || goods.limitNowCount2 < goods.limitCount2);

            case GoodsEventType.PersonalCount:
                return goods.limitNowCount < goods.limitCount ? true : false;

            case GoodsEventType.Period:
                if (goods.eventType == GoodsEventType.FreeLuxury || goods.eventType == GoodsEventType.FreeNormal || goods.eventType == GoodsEventType.FreeForce)
                    return 0 < goods.expireTimer.totalSeconds;
                else
                    return goods.isShowDate == true && 0 < goods.expireTimer.totalSeconds ? true : false;
            case GoodsEventType.FreeNormal:
            case GoodsEventType.FreeLuxury:
            case GoodsEventType.FreeForce:
                // The free types are checked here only by count, whatever their timer shows.
                return goods.limitNowCount < goods.limitCount ? true : false;
        }

        return false;
    }

    void Apply_Period()
    {
        UIUtil.SetActive(label_Notice, true);

        if (isActiveAndEnabled == true)
            StartCoroutine(SetTimer(label_Notice));

        labelColor = CustomColor.Color_14;
    }

    void Apply_PersonalCount()
    {
        UIUtil.SetActive(label_Notice, true);
        // Example: limitCount 5 and limitNowCount 2 put 3 into string 936362.
        UIUtil.SetLabel(label_Notice, string.Format(Utility.GetString(936362), goods.limitCount - goods.limitNowCount));

        labelColor = CustomColor.Color_20;
    }

    void Apply_TotalCount()
    {
        UIUtil.SetActive(label_Notice, true);
        // Shows the second limit's remainder, e.g. limitCount2 100 and limitNowCount2 40 show 60.
        UIUtil.SetLabel(label_Notice, string.Format(Utility.GetString(936362), goods.limitCount2 - goods.limitNowCount2));

        labelColor = CustomColor.Color_20;
    }

    void Apply_PersonalCount_Free()
    {
        UIUtil.SetActive(label_Notice, true);
        UIUtil.SetLabel(label_Notice, string.Format(Utility.GetString(936327), goods.limitCount - goods.limitNowCount));
        labelColor = CustomColor.Color_20;
    }

    void Apply_Period_Free()
    {
        UIUtil.SetActive(FreeGroup, true);

        UIUtil.SetLabel(label_FreeTitle, Utility.GetString(936324), CustomColor.Color_05);

        if (isActiveAndEnabled == true)
            StartCoroutine(SetTimer(label_FreeVal));

        labelColor = CustomColor.Color_16;
    }

    void Apply_Force_Free()
    {
        UIUtil.SetActive(label_Notice, true);
        UIUtil.SetLabel(label_Notice, string.Format(Utility.GetString(936398), goods.limitCount - goods.limitNowCount));

        labelColor = CustomColor.Color_16;
    }

    /// <summary>
    /// Re-reads goods.expireTimer on every pass, so the text follows the current goods. When at
    /// least one full day remains it shows days and hours, e.g. 1 day 3 hours gives 1 and 3.
    /// Otherwise it shows hours, minutes and seconds. The label is written only while its object is
    /// active, but the loop keeps ticking either way.
    /// </summary>
    IEnumerator SetTimer(UILabel label)
    {
        while (true)
        {
            TimeSpan remainTime = goods.expireTimer.remainTime;
            string remainTimer = null;

            if (0 < remainTime.Days)
            {
                remainTimer =
                    string.Format(Utility.GetString(936337), remainTime.Days, remainTime.Hours);
            }
            else
            {
                remainTimer =
                    string.Format(Utility.GetString(936325), remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
            }

            if (label.gameObject.activeSelf == true)
                UIUtil.SetLabel(label, remainTimer);

            // At zero or less, the last text has already been written; onStopAni then fires and
            // the coroutine ends.
            if (0 < remainTime.TotalSeconds)
                yield return new WaitForSeconds(1f);
            else
            {
                if(onStopAni != null)
                    onStopAni();

                break;
            }
        }
    }
}
