/*
 * Logs an error and pauses the editor when isValid is false, returning isValid unchanged.
 */
using UnityEngine;

namespace App
{
    internal static class Utility
    {
        public static bool Assert(bool isValid)
        {
            if(isValid == false)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }

            return isValid;
        }
    }
}
