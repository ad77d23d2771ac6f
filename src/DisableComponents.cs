/*
 * Forwards the object's enable and disable messages to events set in the inspector, and offers a
 * public method that deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DisableComponents : MonoBehaviour {

	void OnEnable(){
		if (onEnable != null) {
			onEnable.Invoke ();
		}
	}

	void OnDisable(){
		if (onDisable != null) {
			onDisable.Invoke ();
		}
	}

	public void SetActive(){
		gameObject.SetActive (false);
	}

	public UnityEvent onEnable;
	public UnityEvent onDisable;
}
