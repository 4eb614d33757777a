/*
 * Data each Trigger receiver gets: event type, entering object and counts.
 */
using UnityEngine;

public class TriggerInfo {
	public enum Type{ Enter, Exit, void_test }
	public Type type;
	public GameObject activator;
	public int triggerCount;
	public int triggersLeft;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
