using UnityEngine;

public class CameraController : MonoBehaviour {

    /// <summary>
    /// Switches the main camera between its 3D and 2D views.
    /// </summary>
    public void ViewToggle()
    {
        Camera.main.GetComponent<MainCameraView>().Toggle();
    }
}
