/*
 * Exposes the tab type chosen in the Inspector as an int.
 */
using UnityEngine;

public class DailyCheckBoxTapBtnUI : MonoBehaviour
{
    [SerializeField]
    DailyCheckBoxTapType type;
    public int tapType { get { return (int)type; } }
}
