/*
 * When a collider whose object is named Collider enters the trigger, this activates the bonus
 * level object and deactivates its own object, so it stops reacting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Invector.CharacterController;
using UnityEngine.UI;

public class NewLevel :MonoBehaviour 
{
	public int index;
    public GameObject BounsLevel;
	void Start () 
	{
	}

	void OnTriggerEnter(Collider col)
	{
        if (col.gameObject.name == "Collider")
        {
            BounsLevel.SetActive(true);
            this.gameObject.SetActive(false);
        }
	}
}
