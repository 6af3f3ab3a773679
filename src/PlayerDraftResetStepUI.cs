using UnityEngine;

/// <summary>
/// Empty MonoBehaviour with no behavior yet.
/// </summary>
public class PlayerDraftResetStepUI : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
