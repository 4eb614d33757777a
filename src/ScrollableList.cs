/*
 * Parents added GameObjects under this object, names each by its index, and destroys them all on
 * request.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollableList : MonoBehaviour
{
    public GameObject           itemPrefab;
    private List<GameObject>    items = new List<GameObject>();
    RectTransform               containerRectTransform;

    private void OnEnable ()
    {
    }

    public void AddItem (GameObject item)
    {
        item.transform.SetParent(this.gameObject.transform);
        // The index is the count before adding, so names run 0, 1, 2; after RemoveAllItems
        // numbering starts again at 0.
        item.name = this.gameObject.name + " item ("+items.Count+")";
        item.transform.localPosition = new Vector3(0,0,0);
        item.transform.localScale = new Vector3(1,1,1);

        // Every add moves this object's RectTransform to anchored position (0, -400).
        this.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-400);

        items.Add(item);
    }

    public void RemoveAllItems ()
    {
        foreach (GameObject item in items)
        {
            Destroy(item);
        }
        items.Clear();
    }
}
