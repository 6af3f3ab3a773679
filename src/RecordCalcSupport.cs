/*
 * Maps a statistic value to a point score through lists of ranges. Each entry holds a min, a max
 * and a point, and GetPoint returns the point of the first entry, in insertion order, whose range
 * contains the value, or 0 when none matches or the list is empty. The integer range includes both
 * ends, while the float range excludes its maximum.
 */
using System.Collections.Generic;

public class Int32RecordPoint
{
    public int minValue;
    public int maxValue;
    public int point;

    public Int32RecordPoint()
    {

    }

    /// <summary>
    /// point가 적용되는 범위 체크
    /// </summary>
    public bool IsRange(int value)
    {
        // Both bounds are inclusive: with ranges 0..9 and 10..19, value 10 falls only in the
        // second.
        if (this.minValue <= value && value <= this.maxValue)
        {
            return true;
        }
        return false;
    }
}

public class Int32RecordPointList
{
    List<Int32RecordPoint> lstPoint = new List<Int32RecordPoint>();

    public Int32RecordPointList()
    {

    }

    public int Count { get { return lstPoint.Count; } }

    public void Add(Int32RecordPoint point)
    {
        this.lstPoint.Add(point);
    }

    public void Clear()
    {
        this.lstPoint.Clear();
    }

    public int GetPoint(int value)
    {
        // When ranges overlap, the entry added earliest wins.
        foreach (Int32RecordPoint point in this.lstPoint)
        {
            if (point.IsRange(value))
            {
                return point.point;
            }
        }
        return 0;
    }
}

public class FloatRecordPoint
{
    public float minValue;
    public float maxValue;
    public int point;

    public FloatRecordPoint()
    {

    }

    /// <summary>
    /// point가 적용되는 범위 체크
    /// </summary>
    public bool IsRange(float value)
    {
        // The range is half-open [min, max): with 0..10 and 10..20, value 10 matches only the
        // second, so adjacent float bands can share an endpoint.
        if (this.minValue <= value && value < this.maxValue)
        {
            return true;
        }
        return false;
    }
}

public class FloatRecordPointList
{
    List<FloatRecordPoint> lstPoint = new List<FloatRecordPoint>();

    public FloatRecordPointList()
    {

    }

    public int Count { get { return lstPoint.Count; } }

    public void Add(FloatRecordPoint point)
    {
        this.lstPoint.Add(point);
    }

    public void Clear()
    {
        this.lstPoint.Clear();
    }

    public int GetPoint(float value)
    {
        foreach (FloatRecordPoint point in this.lstPoint)
        {
            if (point.IsRange(value))
            {
                return point.point;
            }
        }
        return 0;
    }
}
