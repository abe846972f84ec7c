using UnityEngine;
using System.Collections;

public class CoroutineUtil
{
    // Waits in real time, so it also ends while the game is paused.
    public static IEnumerator WaitForRealSeconds(float time)
    {
        float end = Time.realtimeSinceStartup + time;
        while (Time.realtimeSinceStartup < end)
        {
            yield return null;
        }
    }
}
