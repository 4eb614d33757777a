// Replacements of device and image-effect scripts. Vibration needs a device, which is not here:
// it only logs when enabled. GlitchEffect and CRT draw nothing here and keep their settings.
using UnityEngine;

public static class Vibration
{
    public static bool enabled = true;
    public static void Vibrate(long milliseconds)
    {
        if (enabled) Debug.Log("Vibrate " + milliseconds + " ms");
    }
}

public class GlitchEffect : MonoBehaviour
{
    public float intensity;
}

public class CRT : MonoBehaviour { }
