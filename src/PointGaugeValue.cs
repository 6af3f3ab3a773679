/*
 * Holds the breakpoints and fill fractions of a segmented point gauge and maps a point onto a 0–1
 * fill value. SetPoint stores four points and flags a first or last break that coincides with its
 * end point; SetValueA and SetValueB store clamped fill fractions at the two breaks. GetValue
 * interpolates linearly inside whichever of three ranges the point falls in. Only SetValueB and
 * SetPoint re-run AdjustPointB, so value_a has to be set before them for the adjustment to see it.
 */
using UnityEngine;

//======================================================================
// 保持ポイントゲージ情報
//======================================================================
public class PointGaugeValue
{
    /// <summary> 現在のゲージ値 </summary>
    public float value_a { get; private set; }
    /// <summary> 全体値 </summary>
    public float value_b { get; private set; }
    /// <summary> 最小ポイント </summary>
    public int point_min { get; private set; }
    /// <summary> 区切りポイント </summary>
    public int point_a { get; private set; }
    /// <summary> 次の区切りポイント </summary>
    public int point_b { get; private set; }
    /// <summary> 最大ポイント </summary>
    public int point_max { get; private set; }
    // ポイント区切り無しフラグ
    public bool point_a_none { get; private set; }
    public bool point_b_none { get; private set; }

    public void SetValueA(float value)
    {
        value_a = Mathf.Clamp01(value);
    }
    public void SetValueB(float value)
    {
        value_b = Mathf.Clamp01(value);
        AdjustPointB();
    }
    public void SetPoint(int min, int a, int b, int max)
    {
        this.point_min = min;
        this.point_a = a;
        this.point_b = b;
        this.point_max = max;

        // A break counts as absent when it equals the neighbouring end point; for example, min 0
        // and a 0 set point_a_none.
        this.point_a_none = (min == a) ? true : false;
        this.point_b_none = (max == b) ? true : false;

        AdjustPointB();
    }
    //--------------------------------------------------
    /// <summary>
    /// 区切りが無い場合を考慮し、PointBの値を調整する
    /// </summary>
    //--------------------------------------------------
    private void AdjustPointB()
    {
        if (this.point_b_none == false)
        {
            return;
        }

        if (this.point_a_none)
        {
            return;
        }

        // point_b is replaced only when the last break is absent, the first is present, and both
        // fractions are positive. Example: min 0, a 100, value_a 0.25, value_b 0.5 gives
        // (int)(100*0.5/0.25) = 200, then 200*2+0 = 400; with max 300, point_b is capped to 300.
        if (0 < value_a &&
            0 < value_b)
        {
            int new_b = (int)((point_a - point_min) * value_b / value_a) * 2 + point_min;
            if (new_b < point_max)
            {
                this.point_b = new_b;
            }
            else
            {
                this.point_b = point_max;
            }
        }
    }
    //--------------------------------------------------
    /// <summary>
    /// 指定ポイントのゲージ値を返す
    /// </summary>
    /// <param name="point"> ポイント </param>
    //--------------------------------------------------
    public float GetValue(int point)
    {
        // The end points return exactly 0 and 1 before any range arithmetic runs.
        if (point_min == point)
        {
            return 0;
        }
        if (point_max == point)
        {
            return 1;
        }

        int minRange = 0;
        int maxRange = 0;
        float lowValue = 0;
        float heightValue = 0;

        if (point < point_a)    // 〜最初の区切り
        {
            minRange = this.point_min;
            maxRange = this.point_a;
            lowValue = 0;
            heightValue = this.value_a;
        }
        else if (point < point_b)   // 区切りからそれ以降の区切り
        {
            minRange = this.point_a;
            maxRange = this.point_b;
            // With no first break, the middle range starts from an empty gauge instead of from
            // value_a.
            lowValue = (point_a_none) ? 0 : (this.value_a);
            heightValue = (this.value_b - lowValue);
        }
        else    // 最後の区切りから最大
        {
            minRange = this.point_b;
            maxRange = this.point_max;
            lowValue = (this.value_b);
            heightValue = (1 - lowValue);
        }

        // Example: min 0, a 100, b 300, max 500, value_a 0.25, value_b 0.75. Point 200 falls in
        // the middle range, so rate = 100/200 = 0.5 and the value is 0.5*0.5+0.25 = 0.5.
        float rate = (float)(point - minRange)/(float)(maxRange - minRange);
        float value = (rate*heightValue) + lowValue;

        return Mathf.Clamp01(value);
    }
}
