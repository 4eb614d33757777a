/*
 * Tests how EntitySpawn pieces reach an EntitySpawner when Level_1_1 is rebuilt through
 * Layouts.Use: a pooled prefab spawner, one placed in the level, or none. Spawned builds a MirrorB
 * under an EntitySpawn object and stores it in createdPrefab, so the piece exists before the level
 * starts; the tests then check where each piece ends up.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneKit;

public class SpawnerTests : GameTest
{
    static EntitySpawner SpawnerPrefab()
    {
        GameObject prefab = new GameObject("EntitySpawner");
        prefab.AddComponent<EntitySpawner>();
        // Registers the object as an engine prefab; spawned copies then carry the "(Clone)" name
        // the tests look for.
        Engine.Prefab(prefab);
        return prefab.GetComponent<EntitySpawner>();
    }

    static GameObject Spawned(string name, int choice, EntitySpawner spawner, float x, float z)
    {
        Transform level = GameObject.Find("Level").transform;
        GameObject go = Obj("EntitySpawn " + name, level, x, 0, z);
        GameObject piece = Scenes.BuildMirror<MirrorB>(go.transform, Object.FindObjectOfType<Floor>(), Vector3.zero, false).gameObject;
        piece.name = name;
        EntitySpawn spawn = go.AddComponent<EntitySpawn>();
        spawn.SpawnTypeChoiceIndex = choice;
        spawn.Spawner = spawner;
        // createdPrefab is written by name through SceneKit's Set helper.
        Set(spawn, "createdPrefab", piece);
        return piece;
    }

    [Fact]
    public void EntitySpawnHandsItsPieceToAPooledSpawnerOrTheAssignedOne()
    {
        Layouts.Use("Level_1_1", () =>
        {
            Spawned("ByPool", 1, SpawnerPrefab(), 2, 2);
            EntitySpawner placed = Obj("PlacedSpawner", GameObject.Find("Level").transform, -2, 0, 2).AddComponent<EntitySpawner>();
            Spawned("ByPlaced", 2, placed, 4, -4);
            Spawned("ByNone", 2, null, 4, 4);
        });
        StartFirstLevel();
        // A pooled spawner leaves the piece at the spawn's own position and no clone remains.
        Assert.Equal(new Vector3(2, 0, 2), Find("ByPool").transform.position);
        Assert.Null(Find("EntitySpawner(Clone)"));
        // A placed spawner moves the piece to itself at (-2, 0, 2); with no spawner the piece
        // stays at (4, 0, 4).
        Assert.Equal(new Vector3(-2, 0, 2), Find("ByPlaced").transform.position);
        Assert.Equal(new Vector3(4, 0, 4), Find("ByNone").transform.position);
        Assert.Null(Find("EntitySpawn ByPool"));
        // The whole layout is expected to leave exactly one MirrorB in the inventory.
        Assert.Equal(1, InventoryManager.instance.AmountMirrorsB());
    }

    [Fact]
    public void ASpawnerWaitsForAClearSurface()
    {
        Layouts.Use("Level_1_1", () =>
        {
            // A block at (2, -2) covers the spawner's tile, so the piece is held back until the
            // block is gone.
            Layouts.Block(2, -2);
            EntitySpawner placed = Obj("PlacedSpawner", GameObject.Find("Level").transform, 2, 0, -2).AddComponent<EntitySpawner>();
            Spawned("Waiting", 2, placed, 4, 4);
        });
        StartFirstLevel();
        Assert.Null(Find("Waiting"));
        Object.Destroy(Find("Block"));
        // The wait lets Destroy take effect, which Unity applies at the end of the frame, before
        // Activate runs.
        Wait(0.1f);
        Find("PlacedSpawner").GetComponent<EntitySpawner>().Activate();
        Assert.Equal(new Vector3(2, 0, -2), Find("Waiting").transform.position);
    }

    [Fact]
    public void TheTestScriptSpawnsAPooledSpawnerWhereItStands()
    {
        Layouts.Use("Level_1_1", () =>
            Obj("Test", GameObject.Find("Level").transform, 4, 0, 2).AddComponent<test>().spawner = SpawnerPrefab());
        StartFirstLevel();
        // The test component is expected to place a pooled spawner at its own position.
        Assert.Equal(new Vector3(4, 0, 2), Find("EntitySpawner(Clone)").transform.position);
    }
}
