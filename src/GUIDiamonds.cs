using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gem counter of the game GUI: caught out of registered, and the running combo.
/// </summary>
public class GUIDiamonds : MonoBehaviour {

    public Text diamondsTextfield;
    public Text comboTextfield;

    int registered;
    int caught;

    public void Invalidate(int registered)
    {
        this.registered = registered;
        diamondsTextfield.text = caught + "/" + registered;
    }

    public void UpdateGUI(int caught, int combo)
    {
        this.caught = caught;
        diamondsTextfield.text = caught + "/" + registered;
        comboTextfield.text = "x" + combo;
    }
}
