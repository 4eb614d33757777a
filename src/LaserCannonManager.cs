/*
 * Scene singleton that holds every registered LaserCannon and switches them together, keeping the
 * static cannonsAreOn flag in line with the cannons' IsOn state. Starts from the user are counted,
 * while test shots set the flag without counting. Reset clears the list, the flag and the count.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Manages the use of laser cannons in the puzzles
/// </summary>
public class LaserCannonManager : Manager {

    /// <summary>
    /// Static and public, so it can be read without an instance; Reset sets it false.
    /// </summary>
    public static bool cannonsAreOn;

    int userLaserTurnedOnCount;

    private List<LaserCannon> laserCannons = new List<LaserCannon>();

    public void RegisterCannon(LaserCannon value)
    {
        laserCannons.Add(value);
    }

    private static LaserCannonManager _instance = null;

    public static bool isActive
    {
        get { return _instance != null; }
    }

    public static LaserCannonManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(LaserCannonManager)) as LaserCannonManager;

                if (_instance == null)
                {
                    GameObject lasercannonmanager = new GameObject("_lasercannonmanager");
                    _instance = lasercannonmanager.AddComponent<LaserCannonManager>();
                }
            }
            return _instance;
        }
    }

    public override void Reset()
    {
        laserCannons.Clear();
        cannonsAreOn = false;
        userLaserTurnedOnCount = 0;
    }

    public int UserLaserTurnedOnCount()
    {
        return userLaserTurnedOnCount;
    }

    public void ToggleAllUserLaserCannons()
    {
        if (cannonsAreOn)
        {
            StopAllUserLaserCannons();
        }
        else
        {
            StartAllUserLaserCannons();
        }
    }

    public void AnimateInAllUserLaserCannons()
    {
        foreach (var laserCannon in laserCannons)
        {
            laserCannon.AnimateIn();
        }
    }

    public void TestAllUserLaserCannons()
    {
        foreach (var laserCannon in laserCannons)
        {
            laserCannon.OnTestShoot();
        }
        cannonsAreOn = true;
    }

    public void StartAllUserLaserCannons()
    {
        foreach (var laserCannon in laserCannons)
        {
            laserCannon.On();
        }
        // Counts presses, not cannons: one call with three cannons adds 1.
        userLaserTurnedOnCount++;
        cannonsAreOn = true;
    }

    public void StopAllUserLaserCannons()
    {
        // Skips the loop when the flag is already false.
        if (!cannonsAreOn)
            return;

        foreach (var laserCannon in laserCannons)
        {
            laserCannon.Off();
        }
        cannonsAreOn = false;
    }

    /// <summary>
    /// Called by name through SendMessage from LaserCannon.Off, and the flag stays true while any
    /// cannon is still on. During StopAllUserLaserCannons with two cannons, it stays true after the
    /// first Off and turns false after the second.
    /// </summary>
    public void CannonTurnedOff()
    {
        cannonsAreOn = false;
        foreach (var laserCannon in laserCannons)
        {
            if (laserCannon.IsOn)
            {
                cannonsAreOn = true;
            }
        }
    }
}
