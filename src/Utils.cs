/*
 * Tests whether an object's layer bit is set in a mask.
 */
using UnityEngine;

public static class Utils {

    public static bool IsInLayerMask(GameObject obj, LayerMask layerMask)
    {
        return (layerMask.value & (1 << obj.layer)) != 0;
    }
}
