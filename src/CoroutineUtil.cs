using System.Collections;
using UnityEngine;

public static class CoroutineUtil {

    /// <summary>
    /// Waits on real time, so it also passes while the time scale is 0.
    /// </summary>
    public static IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }
}
