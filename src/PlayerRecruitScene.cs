using UnityEngine;

/// <summary>
/// Root MonoBehaviour of recruiting.
/// </summary>
public class PlayerRecruitScene : MonoBehaviour, IScene
{
}
