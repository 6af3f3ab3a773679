using UnityEngine;

/// <summary>
/// Root MonoBehaviour of the homerun mode.
/// </summary>
public class HomerunScene : MonoBehaviour, IScene
{
}
