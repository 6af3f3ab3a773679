/// <summary>
/// Pure static formulas for batting and pitching statistics. Each rate has two overloads: one takes
/// already-derived totals, and the other takes raw counts and builds AB and HIT first through AB
/// and HIT. Divisions are done in float, and some NaN results are mapped to 0. The pitching
/// formulas also return 0 when there are no outs or innings, and may use 99.99 as a cap.
/// </summary>
public static class RecordCalc
{
    public static int AB(int bat, int sacrificeHit, int balls, int ballD)
    {
        // Example: bat 10, sacrificeHit 1, balls 2, ballD 1 gives 6. A negative result is clamped
        // to 0.
        int _ab = bat - sacrificeHit - balls - ballD;
        if (_ab < 0) return 0;
        return _ab;
    }

    public static int HIT(int hit1, int hit2, int hit3, int hr)
    {
        return hit1 + hit2 + hit3 + hr;
    }

    public static float AVG(int hit, int ab)
    {
        // When both hit and ab are 0, the division gives NaN, which is reported as 0.
        float value = (float)hit / (float)ab;
        if (float.IsNaN(value)) return 0f;
        return value;
    }

    public static float AVG(int bat, int sacrificeHit, int balls, int ballD, int hit1, int hit2, int hit3, int hr)
    {
        int _ab = RecordCalc.AB(bat, sacrificeHit, balls, ballD);
        int _hit = RecordCalc.HIT(hit1, hit2, hit3, hr);

        return RecordCalc.AVG(_hit, _ab);
    }

    public static float OBP(int hit, int ab, int balls, int ballD, int sacrificeHit)
    {
        // Example: hit 3, ab 6, balls 2, ballD 1, sacrificeHit 1 gives (3+2+1)/(6+2+1+1) = 0.6.
        int numerator = hit + balls + ballD;
        int denominator = ab + balls + ballD + sacrificeHit;
        float value = (float)numerator / (float)denominator;

        if (float.IsNaN(value)) return 0f;
        return value;
    }

    public static float OBP(int bat, int sacrificeHit, int balls, int ballD, int hit1, int hit2, int hit3, int hr)
    {
        int _ab = RecordCalc.AB(bat, sacrificeHit, balls, ballD);
        int _hit = RecordCalc.HIT(hit1, hit2, hit3, hr);

        return RecordCalc.OBP(_hit, _ab, balls, ballD, sacrificeHit);
    }

    public static float SLG(int hit, int ab, int hit2, int hit3, int hr)
    {
        // Subtracting the extra-base hits from hit leaves the singles, and each hit is then
        // weighted by bases. Example: hit 3 made of one single, one double and one homer gives
        // 1+2+4 = 7, and 7/6 ≈ 1.167 for ab 6.
        int numerator = hit - hit2 - hit3 - hr;
        numerator += hit2 * 2;
        numerator += hit3 * 3;
        numerator += hr * 4;
        float value = (float)numerator / (float)ab;

        if (float.IsNaN(value)) return 0f;
        return value;
    }

    public static float SLG(int bat, int sacrificeHit, int balls, int ballD, int hit1, int hit2, int hit3, int hr)
    {
        int _ab = RecordCalc.AB(bat, sacrificeHit, balls, ballD);
        int _hit = RecordCalc.HIT(hit1, hit2, hit3, hr);

        return RecordCalc.SLG(_hit, _ab, hit2, hit3, hr);
    }

    public static float OPS(float _OBP, float _SLG)
    {
        return _OBP + _SLG;
    }

    public static float OPS(int bat, int sacrificeHit, int balls, int ballD, int hit1, int hit2, int hit3, int hr)
    {
        float _OBP = RecordCalc.OBP(bat, sacrificeHit, balls, ballD, hit1, hit2, hit3, hr);
        float _SLG = RecordCalc.SLG(bat, sacrificeHit, balls, ballD, hit1, hit2, hit3, hr);

        return RecordCalc.OPS(_OBP, _SLG);
    }

    public static string InningString(int outs)
    {
        // Example: 7 outs gives raw 2 and remainder 1, which formats as the unit value of 2
        // followed by " 1/3". 2 outs gives "2/3", and 6 outs gives "2".
        int raw = outs / 3;
        int remainder = outs % 3;

        if (remainder == 0)
        {
            return raw.ToString();
        }
        else
        {
            if (0 < raw)
                return string.Format("{0} {1}/3", Manage.Utility.GetRecordUnitValue(raw), remainder.ToString());
            else
                return string.Format("{0}/3", remainder.ToString());
        }
    }

    public static float Inning(int outs)
    {
        float value = (float)outs / (float)3;

        if (float.IsNaN(value)) return 0f;
        return value;
    }

    public static ushort BSD(int balls, int ballD)
    {
        // The sum is cast to ushort, so totals above 65535 wrap.
        return (ushort)(balls + ballD);
    }

    // Pitcher
    /// <summary>
    /// E.R.A풻춼 썂쟺 = 뭳첇풻춼 * 27 / 지
    /// Earned Run Average = 27 * Number of Earned Runs / out count
    /// </summary>
    public static float ERA(int games, int pruns, int outs)
    {
        // Example: 3 earned runs over 27 outs gives 27*3/27 = 3.0.
        if (outs == 0) return 0f;   // ERA " 27 * Earned Runs / Outs " Because of this, if there are no outs, it is always 0.
        float value = (27 * (float)pruns / (float)outs);
        if (float.IsInfinity(value))
        {
            return 99.99f;
        }
        if (float.IsNaN(value))
        {
            if (0 < games)
                return 99.99f;
            else
                return 0f;
        }
        return value;
    }
    /// <summary> 엄흽쟮 쵌퀉얬 </summary>
    /// <param name="phit">풻춼첊 엄흽</param>
    /// <param name="opponentBat">쌰쟘쫔쟖 쵑쟳 쫔쟳 </param>
    /// <returns>엄흽쟮 쵌퀉얬</returns>
    public static float OBA(int phit, int opponentBat)
    {
        // Example: 5 hits allowed against 20 opposing at-bats gives 0.25.
        if (opponentBat == 0)
            return 0f;
        float value = (float)phit / (float)opponentBat;
        if (float.IsNaN(value))
            return 0f;
        return value;
    }
    /// <summary>
    /// WHIP = (Base On Balls + Hit Allowed) / Inning Count
    /// balls : Base On Balls First Base by Balls
    /// phit : Pitcher Hit
    /// inning : Inning Count
    /// </summary>
    public static float WHIP(int games, int balls, int phit, float inning)
    {
        if (inning == 0f) return 0f;   // WHIP " (Base On Balls + Hit Allowed) / Inning Count " Because of this, if the inning is 0, it is always 0.
        // balls + phit is an int sum that is then divided by the float inning. Example: 2 walks
        // and 4 hits over 3.0 innings gives 2.0.
        float value = ((balls + phit) / inning);
        if (float.IsInfinity(value))
        {
            return 99.99f;
        }
        if (float.IsNaN(value))
        {
            if (0 < games)
                return 99.99f;
            else
                return 0f;
        }
        return value;
    }
}
