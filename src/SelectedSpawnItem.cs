/// <summary>
/// The piece the spawn controls have chosen for the next floor tap.
/// </summary>
public enum SelectedSpawnItem {
    NULL,
    MIRROR_A,
    MIRROR_B
}
