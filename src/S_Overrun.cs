/*
 * Plain data holder for three Vector3 points and four float values.
 */
using UnityEngine;

public class S_Overrun
{
    public Vector3 vSrc;
    public Vector3 vDst;
    public Vector3 vMid;
    public float fDist;
    public float fBZAngle;
    public float fBZDist;
    public float fTotal;

    public S_Overrun()
    {

    }
}
