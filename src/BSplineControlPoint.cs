using UnityEngine;

/// <summary>A control point of a BSpline, placed in the scene; only its position is read.</summary>
public class BSplineControlPoint : MonoBehaviour
{
}
