using UnityEngine;

/// <summary>
/// Root MonoBehaviour of the integrated records.
/// </summary>
public class IntegrationRecordScene : MonoBehaviour, IScene
{
}
