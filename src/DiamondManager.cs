/*
 * Keeps the level's diamond tally: diamonds register themselves, caught diamonds are added and
 * lost ones removed, and each change is pushed to the GUI. When the caught count reaches the
 * registered count it tells LevelController all diamonds are caught. A short combo counter rises
 * with catches that land within 0.5 s of each other.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DiamondManager : Manager
{
    public GUIDiamonds guiDiamonds;
    private List<Diamond> diamondsCatched = new List<Diamond>();
    private List<Diamond> diamondsRegistered = new List<Diamond>();

    float comboWithinSeconds = 0.5f;
    int combo = 0;
    float comboTimeLeft;
    float comboTimerStartTime;
    bool inCombo;
    LTDescr leanTweenComboTimer;

    private static DiamondManager _instance;

    public static bool isActive
    {
        get { return _instance != null; }
    }

    /// <summary>
    /// Lazy singleton: it finds an existing manager in the scene or creates a new object for one;
    /// isActive only checks and never creates.
    /// </summary>
    public static DiamondManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(DiamondManager)) as DiamondManager;
                if (_instance == null)
                {
                    GameObject gameObject = new GameObject("_diamondmanager");
                    _instance = gameObject.AddComponent<DiamondManager>();
                }
            }

            return _instance;
        }
    }

    public int CatchedDiamonds
    {
        get { return diamondsCatched.Count(); }
    }

    public int RegisteredDiamonds
    {
        get { return diamondsRegistered.Count(); }
    }

    /// <summary>
    /// Also true when nothing is registered, since 0 equals 0.
    /// </summary>
    public bool AllCatched
    {
        get
        {
            if (CatchedDiamonds == RegisteredDiamonds)
                return true;
            return false;
        }
    }

    /// <summary>
    /// Staggers the intro by 0.1 s per diamond in registration order, so the third diamond starts
    /// at 0.2 s.
    /// </summary>
    public void AnimateIn()
    {
        int i = 0;
        foreach (Diamond diamond in diamondsRegistered)
        {
            diamond.Invoke("AnimateIn", 0.1f * i);
            i++;
        }
    }

    /// <summary>
    /// Both lists are emptied, so diamonds must register again afterwards.
    /// </summary>
    public override void Reset()
    {
        diamondsRegistered.Clear();
        diamondsCatched.Clear();
        combo = 0;
        guiDiamonds.UpdateGUI(diamondsCatched.Count, combo);
    }

    public void RegisterDiamond(Diamond value)
    {
        // No duplicate check; registering twice raises the count the catch total must reach.
        diamondsRegistered.Add(value);
        guiDiamonds.Invalidate(diamondsRegistered.Count);
    }

    public void AddCaughtDiamond(Diamond value)
    {
        // Runs before the add so the GUI update below already shows the raised combo.
        StartCombo();

        diamondsCatched.Add(value);
        guiDiamonds.UpdateGUI(diamondsCatched.Count, combo);


        if (diamondsCatched.Count == diamondsRegistered.Count)
        {
            // Fires only on the catch that makes the counts exactly equal.
            LevelController.instance.AllDiamondsCaught();
        }
    }

    /// <summary>
    /// Each catch opens a fresh 0.5 s window; if no catch follows in time, StopCombo resets the
    /// count. Cancelling the previous timer stops it from ending the new window.
    /// </summary>
    void StartCombo()
    {
        combo++;
        inCombo = true;

        if (leanTweenComboTimer != null)
        {
            LeanTween.cancel(leanTweenComboTimer.id);
        }

        leanTweenComboTimer = LeanTween.delayedCall(comboWithinSeconds, StopCombo);
    }

    void StopCombo()
    {
        combo = 0;
        inCombo = false;
    }

    public void removeLostDiamond(Diamond value)
    {
        // Removes one entry and does nothing if the diamond was not caught; the combo is left as
        // it is.
        diamondsCatched.Remove(value);
        guiDiamonds.UpdateGUI(diamondsCatched.Count, combo);
    }
}
