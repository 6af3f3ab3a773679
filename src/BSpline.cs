/*
 * Builds a spline through the world positions of the assigned control points and maps a parameter
 * to a position on it, drawing the curve as a gizmo line in the editor. Initialize rebuilds the
 * spline data and spline object from the current point positions. It runs in Start and again on
 * every gizmo draw, so moving points updates the drawn curve, and the rotation settings carry over
 * each rebuild.
 */
using UnityEngine;

public class BSpline : MonoBehaviour
{
    public BSplineControlPoint[] m_controlPoints;
    public Color gizmoColor = Color.red;

    private SplineData m_SplineData = null;

    private Spline m_Spline = null;

    // 외부에서 변수 설정.
    public float fSplineTime = 0.0f;

    private void Start()
    {
        Initialize();
    }

    public void SetSplineColor(Color color)
    {
        gizmoColor = color;
    }

    public bool Initialize()
    {
        if (m_controlPoints == null)
        {
            Debug.LogWarning("BSpline, No Control Point...");
            return false;
        }

        // At least four control points are needed. Three or fewer, like a null array, returns
        // false and leaves any previous spline in place.
        if (m_controlPoints.Length <= 3)
        {
            Debug.LogWarning("BSpline, Control Point Length <= 3");
            return false;
        }

        // Point 셋팅.
        Vector3[] v = new Vector3[m_controlPoints.Length];
        for (int i = 0; i < m_controlPoints.Length; ++i)
        {
            v[i] = m_controlPoints[i].transform.position;
        }

        // 체크해보자.
        Quaternion currRotate = Quaternion.identity;
        // Rotation and the apply flag belong to the old spline, so they are read before it is
        // replaced and are then copied onto the new one.
        bool bApplyRotate = false;
        if (m_Spline != null)
        {
            currRotate = m_Spline.GetRotation();
            bApplyRotate = m_Spline.GetApplyRotate();
        }


        m_SplineData = new SplineData();
        m_SplineData.Initialize();

        m_Spline = new Spline();

        // 데이터 넣어주기.
        if (!m_Spline.Initialize(m_controlPoints.Length, v, m_SplineData))
        {
            Debug.LogWarning("BSpline, Spline Initialize Fail!!");
            return false;
        }

        // 다시 셋팅해주자.
        m_Spline.SetRotation(currRotate);
        m_Spline.SetApplyRotate(bApplyRotate);

        return true;
    }

    private void Clean()
    {
        m_Spline = null;
    }

    /// <summary>
    /// Returns Vector3.zero until a spline has been built; otherwise the spline maps fDelta to a
    /// position.
    /// </summary>
    public Vector3 FindPosition(float fDelta)
    {
        if (m_Spline == null)
        {
            return Vector3.zero;
        }

        return m_Spline.FindPosition(fDelta);
    }

    public void SetApplyRotation(bool bApply)
    {
        if (m_Spline != null)
        {
            m_Spline.SetApplyRotate(bApply);
        }
    }

    /** Rotation 값을 바꿔준다. */
    public void SetRotation(Quaternion rot)
    {
        if (m_Spline != null)
        {
            m_Spline.SetRotation(rot);
        }
    }

    // 기즈모 그리기.
    private void OnDrawGizmos()
    {
        Initialize();

        Gizmos.color = gizmoColor;
        Vector3 before = FindPosition(0.0f);
        Vector3 after = Vector3.zero;

        // Samples 0.00, 0.01 and so on while f stays below 1.0 and joins each pair of consecutive
        // samples, giving about a hundred segments; f = 1.0 itself is never sampled.
        for (float f = 0.0f; f < 1.0f; f += 0.01f)
        {
            after = FindPosition(f);
            Gizmos.DrawLine(before, after);

            before = after;
        }
    }
}
