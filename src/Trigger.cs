/*
 * Relays collider enter and exit events to each receiver as a TriggerInfo sent with the
 * RecievedTrigger message, counting enters up to TriggerLimit.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Trigger : MonoBehaviour {
	public List<GameObject> activators = new List<GameObject>();
	public List<GameObject> receivers = new List<GameObject>();

	/// <summary>
	/// 0 means unlimited, and in that case triggersLeft goes negative, for example -3 after three
	/// enters.
	/// </summary>
	public int TriggerLimit=0;
	private int triggerCount=0;



	void Start () {
	
	}
	
	void Update () {
	
	}

	void Awake(){

	}

	void OnTriggerEnter(Collider collider) {
		// Example with limit 2: the two enters report counts 1 and 2 with 1 and 0 left, and any
		// later enter or exit is ignored.
		if(triggerCount < TriggerLimit || TriggerLimit == 0){
			triggerCount++;
			foreach (var receiver in receivers) {
				TriggerInfo info = new TriggerInfo();
				info.type = TriggerInfo.Type.Enter;
				info.activator = collider.gameObject;
				info.triggerCount = triggerCount;
				info.triggersLeft = TriggerLimit-triggerCount;
				receiver.SendMessage("RecievedTrigger", info);
			}
		}
	}

	void OnTriggerExit(Collider collider) {
		if(triggerCount < TriggerLimit || TriggerLimit == 0){

			foreach (var receiver in receivers) {
				TriggerInfo info = new TriggerInfo();
				info.type = TriggerInfo.Type.Exit;
				info.activator = collider.gameObject;
				info.triggerCount = triggerCount;
				info.triggersLeft = TriggerLimit-triggerCount;
				receiver.SendMessage("RecievedTrigger", info);
			}
		}
	}

	/// <summary>
	/// Returns a new random GUID string on each call.
	/// </summary>
	public static string GetUniqueIdentifier(){
		return System.Guid.NewGuid().ToString();
	}
}
