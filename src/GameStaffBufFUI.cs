/*
 * Unity component whose Start and Update hooks are both empty, so it adds no behaviour.
 */
using UnityEngine;

public class GameStaffBufFUI : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
