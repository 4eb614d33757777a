/*
 * Keeps the movable pieces a level hands to the player's inventory in four stacks, sorted by the
 * component found on each object. Registering an object deactivates it and pushes it onto its
 * stack, the Get methods pop the newest one, and every change invalidates the spawn controls GUI.
 * Reset empties all stacks for a new level.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System;

	public class InventoryManager : Manager {
	
		public GUISpawnControls guiSpawnControls;
	
	    static InventoryManager _instance;
	
	    /// <summary>
	    /// Checks for an existing instance without creating one.
	    /// </summary>
	    public static bool isActive 
		{
	        get { return _instance != null; }
	    }
	
	    public static InventoryManager instance 
		{
	        get {
	            // When none is cached, finds an instance in the scene or creates one on a new
	            // object.
	            if (_instance == null) 
				{
	                _instance = (InventoryManager)FindObjectOfType(typeof(InventoryManager));
	                if (_instance == null) 
					{
	                    GameObject go = new GameObject("_inventorymanager");
	                    _instance = go.AddComponent<InventoryManager>();
	                }
	            }
	            return _instance;
	        }
	    }

        List<GameObject> registeredMirrorsA = new List<GameObject>();
        List<GameObject> registeredMirrorsB = new List<GameObject>();

        List<GameObject> registeredWarpInMovable = new List<GameObject>();
        List<GameObject> registeredWarpOutMovable = new List<GameObject>();


        /// <summary>
        /// Drops the references only; the registered objects stay inactive and are not destroyed.
        /// </summary>
        public override void Reset() 
		{
            registeredMirrorsA.Clear();
            registeredMirrorsB.Clear();
            registeredWarpInMovable.Clear();
            registeredWarpOutMovable.Clear();
        }

        /// <summary>
        /// Checks MirrorA, MirrorB, WarpInMovable, then WarpOutMovable in that order, so an object
        /// carrying several goes only into the first matching stack. An object with none of them is
        /// ignored and stays active.
        /// </summary>
        public void Register(GameObject value) {

            if (value.transform.gameObject.GetComponentInChildren<MirrorA>())
            {
                registeredMirrorsA.Add(value);
                guiSpawnControls.Invalidate();
                value.SetActive(false);
            }
            else if (value.transform.gameObject.GetComponentInChildren<MirrorB>())
            {
                registeredMirrorsB.Add(value);
                guiSpawnControls.Invalidate();
                value.SetActive(false);
            }
            else if (value.transform.gameObject.GetComponentInChildren<WarpInMovable>())
            {
                registeredWarpInMovable.Add(value);
                guiSpawnControls.Invalidate();
                value.SetActive(false);
            }
            else if (value.transform.gameObject.GetComponentInChildren<WarpOutMovable>())
            {
                registeredWarpOutMovable.Add(value);
                guiSpawnControls.Invalidate();
                value.SetActive(false);
            }

        }

        public int AmountMirrorsA()
        {
			return registeredMirrorsA.Count(); 
        }

        public int AmountMirrorsB()
        {
			return registeredMirrorsB.Count();
        }
        public int AmountWarpInMovable() 
		{       
			return registeredWarpInMovable.Count();
        }
        public int AmountWarpOutMovable()
        {
			return registeredWarpOutMovable.Count();
        }
        public int AmountTotal()
        {
            return AmountMirrorsA() + AmountMirrorsB() + AmountWarpInMovable() + AmountWarpOutMovable(); 
        }

	    /// <summary>
	    /// Returns the most recently registered MirrorA object and removes it from its stack; on an
	    /// empty stack Last throws InvalidOperationException, so AmountMirrorsA must be above zero
	    /// first.
	    /// </summary>
	    public GameObject GetRegisteredMirrorA() 
		{
            GameObject value = registeredMirrorsA.Last();
            registeredMirrorsA.RemoveAt(registeredMirrorsA.Count - 1);
	    	guiSpawnControls.Invalidate();
	        return value;
	    }

        /// <summary>
        /// Same pop as above for the MirrorB stack, with AmountMirrorsB as its guard.
        /// </summary>
        public GameObject GetRegisteredMirrorB()
        {
            GameObject value = registeredMirrorsB.Last();
            registeredMirrorsB.RemoveAt(registeredMirrorsB.Count - 1);
            guiSpawnControls.Invalidate();
            return value;
        }

        /// <summary>
        /// Same pop for the WarpInMovable stack; AmountWarpInMovable must be above zero.
        /// </summary>
        public GameObject GetRegisteredWarpInMovable()
        {
            GameObject value = registeredWarpInMovable.Last();
            registeredWarpInMovable.RemoveAt(registeredWarpInMovable.Count - 1);
            guiSpawnControls.Invalidate();
            return value;
        }

        /// <summary>
        /// Same pop for the WarpOutMovable stack; AmountWarpOutMovable must be above zero.
        /// </summary>
        public GameObject GetRegisteredWarpOutMovable()
        {
            GameObject value = registeredWarpOutMovable.Last();
            registeredWarpOutMovable.RemoveAt(registeredWarpOutMovable.Count - 1);
            guiSpawnControls.Invalidate();
            return value;
        }
		
	}
