/*
 * While enabled, this turns off the listed behaviours and makes the rigidbody kinematic; disabling
 * it restores both and fires the Animator's Catch trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class Catch : MonoBehaviour {

	void OnEnable () {
		ComponentsToggle (false);
	}

	public void ComponentsToggle(bool enable){
		if (enable) {
			GetComponent<Animator>().SetTrigger ("Catch");
		}
		foreach (Behaviour comp in components) {
			comp.enabled = enable;
		}
		rb.isKinematic = !enable;
	}


	void OnDisable(){
		ComponentsToggle (true);
	}

	public Behaviour[] components;
	public Rigidbody rb;
}
