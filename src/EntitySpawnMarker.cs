/*
 * Marker that shows where an entity will spawn: Collapse shrinks its two guide lines, hides them
 * and then pulses the idle graphic without end.
 */
using UnityEngine;

public class EntitySpawnMarker : MonoBehaviour
{
    public GameObject lineHorisontal;
    public GameObject lineVertical;
    public GameObject idle;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    bool isShowing;
    /// <summary>
    /// Only sets the flag; it does not activate the object.
    /// </summary>
    public void Show()
    {
        isShowing = true;
    }

    public void SetPos(Vector3 pos)
    {
        transform.position = pos;
    }

    public void Collapse()
    {
        LeanTween.cancel(lineHorisontal);
        LeanTween.scaleX(lineHorisontal, 1f, 0.4f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.cancel(lineVertical);
        // The vertical line shrinks along its local Z, not X.
        LeanTween.scaleZ(lineVertical, 1, 0.4f).setEase(LeanTweenType.easeOutQuad).setOnComplete(CollapsedComplete);
    }

    public void CollapsedComplete()
    {
        lineHorisontal.SetActive(false);
        lineVertical.SetActive(false);

        Idle();
    }

    public void Idle()
    {
        LeanTween.cancel(idle);
        LeanTween.alpha(idle, 0.2f, 0.6f).setEase(LeanTweenType.easeOutQuad);
        // Fades to 0.2 alpha and back to 1 in two 0.6 s steps, then calls itself again, so the
        // pulse runs until the idle object's tweens are cancelled.
        LeanTween.alpha(idle, 1f, 0.6f).setEase(LeanTweenType.easeOutQuad).setDelay(0.6f).setOnComplete(Idle);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        isShowing = false;
    }

    public bool IsShowing
    {
        get { return isShowing; }
    }

}
