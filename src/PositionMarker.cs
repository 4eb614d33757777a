/*
 * Crosshair marker made of two guide lines: Show stretches both to a width of 35 and makes them
 * visible, Collapse shrinks them back, then hides them. Tweens are cancelled before each change so
 * the scale steps never fight.
 */
using UnityEngine;

public class PositionMarker : MonoBehaviour
{
    public GameObject lineHorisontal;
    public GameObject lineVertical;
    bool isShowing;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show()
    {
        LeanTween.cancel(lineHorisontal);
        // Sets the full length directly after cancelling, so a Show during a collapse starts from
        // a known size.
        lineHorisontal.transform.localScale = new Vector3(35, 1, 1);
        LeanTween.cancel(lineVertical);
        lineVertical.transform.localScale = new Vector3(35, 1, 1);

        gameObject.SetActive(true);
        lineHorisontal.SetActive(true);
        lineVertical.SetActive(true);
        isShowing = true;
    }

    public void SetPos(Vector3 pos)
    {
        transform.position = pos;
    }

    public void Collapse()
    {
        LeanTween.cancel(lineHorisontal);
        LeanTween.scaleX(lineHorisontal, 1, 0.4f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.cancel(lineVertical);
        // The vertical line also shrinks along its local X, matching the 35 set in Show;
        // CollapsedComplete hides both lines once this tween ends.
        LeanTween.scaleX(lineVertical, 1, 0.4f).setEase(LeanTweenType.easeOutQuad).setOnComplete(CollapsedComplete);
    }

    public void CollapsedComplete()
    {
        lineHorisontal.SetActive(false);
        lineVertical.SetActive(false);
    }

    /// <summary>
    /// Deactivates the whole marker; its lines keep whatever scale they had.
    /// </summary>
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
