using UnityEngine;

public class Civilians : MonoBehaviour {

	private Transform player;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Looks up the Player-tagged object once and reuses it every frame after.
		if (!player) {
			player = GameObject.FindGameObjectWithTag ("Player").transform;
		}
		transform.LookAt (player);
	}
}
