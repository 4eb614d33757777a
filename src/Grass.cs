/*
 * Sways a grass object: Start gives the mesh a random turn around the up axis and begins the
 * gentle sway, and each public method stops the running coroutine before starting its own loop.
 * Each loop picks its swing size once and waits a random moment so nearby blades fall out of step.
 * It then alternates between two target angles until its flag is cleared.
 */
using UnityEngine;
using System.Collections;

public class Grass : MonoBehaviour {

    public GameObject mesh;

    private bool animateNormalWind;
    private bool animateStrongWind;

	// Use this for initialization
	void Start () {
        mesh.transform.RotateAround(Vector3.up, Random.Range(0, 360));
        this.AnimateNormalWind();
    }

    public void AnimateNormalWind()
    {
        StopAllCoroutines();
        StartCoroutine(AnimateNormalWindCoroutine());
    }

    public void AnimateStrongWind()
    {
        StopAllCoroutines();
        StartCoroutine(AnimateStrongWindCoroutine());
    }


    IEnumerator AnimateNormalWindCoroutine()
    {
        animateNormalWind = true;
        animateStrongWind = false;

        // Each half swing lasts 1.7 s. With a range of 10, the blade tilts to z 10, then to z -10,
        // every 3.4 s.
        float time = 1.7f;
        var range = Random.Range(8f, 12f);

        yield return new WaitForSeconds(Random.Range(0f, 0.1f));
        // Starting either wind stops the running sway, so only one loop runs at a time.
        while (animateNormalWind)
        {
            LeanTween.cancel(gameObject);
            LeanTween.rotate(gameObject, new Vector3(0, 0, range), time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.rotate(gameObject, new Vector3(0, 0, -range), time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time);
        }

        yield return null;
    }

    IEnumerator AnimateStrongWindCoroutine()
    {
        Debug.Log("AnimateStrongWindCoroutine");
        animateNormalWind = false;
        animateStrongWind = true;

        float time = 0.5f;
        // Leans around x between -range-10 and -range. For example, a range of 15 swings between
        // -25 and -15 every half second.
        float range = Random.Range(10f, 25f);

        yield return new WaitForSeconds(Random.Range(0f, 0.1f));
        while (animateStrongWind)
        {

            LeanTween.cancel(gameObject);
            LeanTween.rotate(gameObject, new Vector3( -range - 10f, 0, 0), time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time);
            LeanTween.rotate(gameObject, new Vector3( -range, 0, 0), time).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(time);
        }

        yield return null;
    }
}
