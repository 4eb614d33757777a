using System;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Level layouts the tests need beyond the host's plain one (level scenes are engine assets):
/// blocks, warp pairs and more gems, added to the plain layout of a level scene.
/// </summary>
public static class Layouts
{
    static Transform Level { get { return GameObject.Find("Level").transform; } }

    /// <summary>The plain layout of the scene, plus whatever the extra builder adds.</summary>
    public static void Use(string sceneName, Action extra)
    {
        Engine.RegisterScene(sceneName, () => { Scenes.BuildLevel(); extra(); });
    }

    public static Block Block(float x, float z)
    {
        GameObject go = Obj("Block", Level, x, 0, z);
        Box(go, new Vector3(0, 1, 0), new Vector3(1.8f, 2, 1.8f), LayerBlock);
        Block block = go.AddComponent<Block>();
        block.fxLaserHitPrefab = EffectPrefab("FXBlockHit");
        return block;
    }

    public static T WarpIn<T>(Transform parent, float x, float z) where T : WarpIn
    {
        GameObject go = Obj(typeof(T).Name, parent, x, 0, z);
        Box(go, new Vector3(0, 1, 0), new Vector3(1.4f, 2, 1.4f), LayerWarp);
        T warp = go.AddComponent<T>();
        warp.laserdust = Particles("LaserDust", go.transform);
        return warp;
    }

    public static T WarpOut<T>(Transform parent, float x, float z) where T : WarpOut
    {
        GameObject go = Obj(typeof(T).Name, parent, x, 0, z);
        go.tag = "WarpOut";
        Box(go, new Vector3(0, 1, 0), new Vector3(1.4f, 2, 1.4f), LayerEntity);
        T warp = go.AddComponent<T>();
        warp.laserdust = Particles("LaserDust", go.transform);
        Obj("SpawnLocator", go.transform, 0, 1, 0);
        return warp;
    }

    public static WarpIn WarpIn(float x, float z) { return WarpIn<WarpIn>(Level, x, z); }
    public static WarpOut WarpOut(float x, float z) { return WarpOut<WarpOut>(Level, x, z); }
    public static Diamond Gem(float x, float z) { return Scenes.BuildGem(Level, new Vector3(x, 1, z)); }
}
