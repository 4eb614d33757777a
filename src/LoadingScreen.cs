/*
 * Full-screen loading panel. Show turns it on. The BaseClass hooks for main menu load, level exit
 * and level load fade its alpha to zero, deactivate it, then restore alpha for the next Show.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : BaseClass
{

    public GameObject panel;

    public LoadingScreen()
    {

    }

    public void Show()
    {
        panel.SetActive (true);
    }

    private void Hide(float fadeTime = 0)
    {
		LeanTween.alpha(panel.GetComponent<RectTransform>(), 0.0f, fadeTime).setOnComplete(OnHideComplete);
    }

    private void OnHideComplete()
    {
        panel.SetActive (false);

		// 隠したので再度初期化.
		LeanTween.alpha(panel.GetComponent<RectTransform>(), 1, 0.01f);
    }

    private void Start()
    {
    }

    void Update()
    {
    }

    public override void OnMainMenuLoadedFirstTime()
    {
        Hide(0.5f);
        base.OnMainMenuLoadedFirstTime();
    }

    public override void OnLevelExited()
    {
        Hide(0.5f);
        base.OnLevelExited();
    }

    public override void OnLevelLoaded() {
        // A loaded level hides the panel with a zero-length fade instead of a 0.5 second one.
        Hide(0);
        base.OnLevelLoaded();
    }
}
