/*
 * Saves a PNG of what this object's Camera renders at resWidth by resHeight when the key is
 * pressed. Update polls the key and starts a coroutine that renders the camera into an offscreen
 * texture, reads it back and writes the file under the data folder.
 */
using UnityEngine;
using System.Collections;

public class ScreenshotCapture : MonoBehaviour {

    private bool takeHiResShot = false;

    public int resWidth = 1920;
    public int resHeight = 1080;

    public string key = "k";

    public bool includeGUI = true;

    public static string ScreenShotName(int width, int height) {
 
        // For example <dataPath>/screenshots/screen_1920x1080_<timestamp>.png.
        return string.Format("{0}/screenshots/screen_{1}x{2}_{3}.png",
                             Application.dataPath,
                             width, height,
                             System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

    void Update() {

        // The flag is set and cleared in the same frame, so each key press starts exactly one
        // capture.
        takeHiResShot |= Input.GetKeyDown(key);

        if (takeHiResShot) {

            StartCoroutine(ScreenShotCoroutine());

            takeHiResShot = false;

        }

    }

    IEnumerator ScreenShotCoroutine() {

        // includeGUI only decides whether to wait for the end of the frame before rendering.
        if (includeGUI) {
            yield return new WaitForEndOfFrame();
        }

        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);

        GetComponent<Camera>().targetTexture = rt;

        Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);

        GetComponent<Camera>().Render();

        // ReadPixels copies from the active render texture, so it must be set first; both it and
        // the camera target are cleared afterwards.
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        GetComponent<Camera>().targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);

        byte[] bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);

        string filename = ScreenShotName(resWidth, resHeight);

        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filename));
        System.IO.File.WriteAllBytes(filename, bytes);

        Debug.Log(string.Format("Took screenshot to: {0}", filename));

        yield return null;

    }

}
