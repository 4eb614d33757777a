/*
 * Scene singleton that collects Hint objects as they start and reveals them, either all one after
 * another or only those at a given mirror's hint position. Register also asks GameControlsGUI to
 * show the hint button, and Reset empties the list and clears the full-reveal flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HintManager : Manager
{
    private List<Hint> registered = new List<Hint>();

    public GUIDiamonds guiDiamonds;

    bool hintShown;

    private static HintManager _instance;

    public static bool isActive
    {
        get { return _instance != null; }
    }

    public static HintManager instance
    {
        // Finds an existing manager or creates one on a new object, then caches it; isActive
        // checks the cache without creating anything.
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(HintManager)) as HintManager;

                if (_instance == null)
                {
                    GameObject hintManager = new GameObject("_hintmanager");
                    _instance = hintManager.AddComponent<HintManager>();
                }
            }
            return _instance;
        }
    }

    public void ShowHints()
    {
        StartCoroutine(ShowHintsCoroutine());
    }

    public void ShowHint(Mirror mirror)
    {
        StartCoroutine(ShowHintCoroutine(mirror));
    }

    IEnumerator ShowHintCoroutine(Mirror mirror)
    {
        foreach (Hint hint in registered)
        {
            // Exact position match: Mirror.Start puts its hint copy at the mirror's position, so
            // only hints placed there are shown.
            if (hint.transform.position == mirror.hintPrefab.transform.position)
            {
                hint.Show();
            }
        }
        yield return new WaitForSeconds(0.2f);

        Sounds.Instance.Play(Sounds.Instance.SFXAllHintsRevealed, false);


        yield return null;
    }

    IEnumerator ShowHintsCoroutine()
    {
        // Only the full reveal sets this flag. With three hints, they appear at 0.2, 0.4 and 0.6
        // s, and the sound plays at 0.8 s.
        this.hintShown = true;
        foreach (Hint hint in registered)
        {
            yield return new WaitForSeconds(0.2f);

            hint.Show();
        }
        yield return new WaitForSeconds(0.2f);

        Sounds.Instance.Play(Sounds.Instance.SFXAllHintsRevealed, false);


        yield return null;
    }

    public override void Reset()
    {
        registered.Clear();
        hintShown = false;
    }

    public void Register(Hint value)
    {
        registered.Add(value);
        GameControlsGUI.instance.ShowButtonHint();
    }

    public int Registered
    {
        get { return registered.Count(); }
    }

    public bool HintShown
    {
        get
        {
            return hintShown;
        }
    }

}
