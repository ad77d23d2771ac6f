/*
 * Relays messages to events set in the inspector: on enable, on disable, when a collider whose tag
 * equals Tag enters the trigger, and once, wait seconds after Start (2 by default).
 */
using UnityEngine;
using UnityEngine.Events;

public class MyEvents : MonoBehaviour {

	public string Tag = "Player"; 
	public UnityEvent onEnable;
	public UnityEvent onDisable;
	public UnityEvent onTrigger;
	public UnityEvent waitEvent;
	public float wait =2f;
	void OnEnable(){
		if (onEnable != null)
			onEnable.Invoke ();
	}



	void Start(){
	
		if (waitEvent != null) {
			Invoke ("WaitInvoke", wait);
		}

	}
	void OnDisable(){
		if(onDisable != null)
			onDisable.Invoke();
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == Tag) {
			if(onTrigger !=null)
				onTrigger.Invoke();

		}
	}

	void WaitInvoke(){	
		if (waitEvent != null) {

			waitEvent.Invoke ();
		}
	
	}
}
