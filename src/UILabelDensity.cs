using UnityEngine;

/// <summary>
/// UILabel 密度
/// </summary>
public class UILabelDensity : MonoBehaviour
{
    public bool Density;

    public float DensityValue = 0.5f;
    // Use this for initialization
    void Awake()
    {
        // This is read only once, in Awake, so changing Density or DensityValue later has no
        // effect.
        if (Density)
        {
            GetComponent<UILabel>().mDensity = DensityValue;
        }
    }
}
