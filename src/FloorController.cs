/*
 * Routes floor input. Touching a tile shows the spawn marker there and raises OnUserTouchedFloor,
 * and touching anything else hides the marker. Spawn puts a pooled spawner at the marker and
 * registers the given entity with it. HighlightFloor swaps materials on interactive tiles whose
 * surface is clear. The level lifecycle overrides make the floor interactive, parse the colour
 * codes and hide the marker when a level ends.
 */
using UnityEngine;

// -----------------------------------------------------------------------

public delegate void OnUserTouchedFloorHandler ( FloorTile tile );

// -----------------------------------------------------------------------

public class FloorController : BaseClass
{
	public event OnUserTouchedFloorHandler OnUserTouchedFloor;

	private static FloorController _instance;

	public Material floorTileMaterial;
	public Material floorTileHighlightMaterial;

	public string floorTileDefaultColorCode = "#EEDEA3FF";
	public string floorTileHighlightColorCode = "#A4EE91FF";

	private Color floorTileDefaultColor = new Color();
	private Color floorTileHighlightColor = new Color();

	public bool interactive = true;
	public bool highlightAvailableTiles = true;
	
    public EntitySpawnerInstant ES;
    public EntitySpawnMarker spawnMarker;

	public static bool isActive { get { return (_instance != null); } }
    public static FloorController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType(typeof(FloorController)) as FloorController;
                // Object not found? Create one.
                if (_instance == null)
                {
                    GameObject controllerObject = new GameObject("_floorcontroller_ohdarn");
                    _instance = controllerObject.AddComponent<FloorController>();
                }
            }
            return _instance;
        }
    }


    /*
	 * Make the floor interactive and parse the tile colors
     */
    public override void OnLevelLoaded()
    {
        interactive = true;

        ColorUtility.TryParseHtmlString ( floorTileDefaultColorCode, out floorTileDefaultColor );
		ColorUtility.TryParseHtmlString ( floorTileHighlightColorCode, out floorTileHighlightColor );
    }


    /*
     * When the level was cleared
     */
    public override void OnLevelCleared()
    {
        spawnMarker.Hide();
    }

    /*
     * When the level was exited
     */
    public override void OnLevelExited()
    {
        if (spawnMarker)
        {
            spawnMarker.Hide();
        }
    }

    /*
	 * Called when the user touched a floor tile.
	 */
    public void UserTouchedFloorTile ( FloorTile tile )
    {
        spawnMarker.Show();
        spawnMarker.SetPos( tile.transform.position );

        // The event is null when nobody has subscribed, so it is checked before raising.
        if (OnUserTouchedFloor != null)
            OnUserTouchedFloor(tile);
    }


	/*
	 * Called when the user touched something other than a floor tile.
	 */
    public void UserTouchedOther()
    {
        ///hide markers
        spawnMarker.Hide();

    }

    public void Hint()
    {
    }


    /*
     * Actual visual cue
     */
	public void HighlightFloor ( bool highlight )
	{
		// With highlighting turned off, tiles are neither highlighted nor restored, so they keep
		// whatever material they have.
		if ( !highlightAvailableTiles ) return;

		if ( highlight )
		{ 
			// Searches the whole scene for tiles on every call. Only interactive tiles whose
			// surface the stage controller reports as clear get the highlight material.
			foreach ( FloorTile tile in FindObjectsOfType ( typeof ( FloorTile ) ) )
			{
				if ( tile.interactive  && GameController.Instance.stageController.SurfaceIsClear ( tile.gameObject ) )
				{
					tile.GetComponent<Renderer>().material = floorTileHighlightMaterial;
				}
			}
		}
		else
		{
			foreach ( FloorTile tile in FindObjectsOfType ( typeof ( FloorTile ) ) )
			{
				// Restores every interactive tile to the normal material, including tiles that
				// were never highlighted.
				if ( tile.interactive ) tile.GetComponent<Renderer>().material = floorTileMaterial;
			}
		}
    }

	public GameObject Spawn ( GameObject value )
	{
        Sounds.Instance.Play(Sounds.Instance.SFXEntitySpawnManual, false);

        //hide markers
        spawnMarker.Hide();

        // The spawner is placed at the marker's position, which the last UserTouchedFloorTile set.
        EntitySpawner newSpawner = ObjectPool.Spawn(ES, spawnMarker.transform.position  );
 		newSpawner.RegisterEntity ( value, true );

		// Returns the same object it was given, now registered with the new spawner.
		return value;
	}
}
