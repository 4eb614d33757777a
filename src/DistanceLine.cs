/*
 * Draws a line object between two points: SetPosition stretches it along its forward axis to the
 * gap length and aims it from the first point at the second, hiding it at 2 units or less. It
 * starts hidden in Awake, and Clear hides it again.
 */
using UnityEngine;

public class DistanceLine : MonoBehaviour {

    public GameObject line;

    private static DistanceLine _instance = null;

    void Awake()
    {
        line.SetActive(false);
    }

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
    public static DistanceLine Instance
    {
        get
        {
            // Searches the scene on every read instead of reusing the cached field.
            _instance = FindObjectOfType(typeof(DistanceLine)) as DistanceLine;

            if (_instance == null)
            {
                var go = new GameObject("DistanceLine");
                _instance = go.AddComponent<DistanceLine>();
            }
            return _instance;
        }
    }

	/// <summary>
	/// Sets the position.
	/// </summary>
	/// <param name="position1">Position1.</param>
	/// <param name="position2">Position2.</param>
    public void SetPosition(Vector3 position1, Vector3 position2)
    {
        float distance = Vector3.Distance(position1, position2);
        // Example: points 5 apart give a z scale of 5 and a shown line, while points 1.5 apart
        // hide it.
        if (distance > 2)
        {
            this.line.transform.localScale = new Vector3(1, 1, distance);
            this.line.transform.position = position1;
            this.line.transform.LookAt(position2);
            this.line.SetActive(true);
        }
        else
        {
            this.line.SetActive(false);
        }
    }

    public void Clear()
    {
        this.line.SetActive(false);
    }
}
