/*
 * Acts as a singleton for the running level: the first instance sets the player's animator
 * controller, walk mode, position and rotation, and shows the level's instruction text.
 * CountEnemies counts its calls and invokes LevelEvent when the count reaches TotalEnemies.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Invector.CharacterController;
using UnityEngine.UI;

public class Level : MonoBehaviour 
{
	public GameObject Player;
	public Transform PlayerPos;
	public string text;
	public int TotalEnemies;
	private int _enemies;
	public UnityEvent LevelEvent;
	public RuntimeAnimatorController anim;
	public bool walk;

	#region singleton
	public static Level ins;
	   
	void Awake()
	{
		if (ins == null) 
		{
			ins = this;
		}else
		{
			// Later instances return before touching the player, so only the first one configures
			// it.
			return;
		}
		Player.GetComponent<Animator> ().runtimeAnimatorController = anim;
		Player.GetComponent<vThirdPersonController> ().freeSpeed.walkByDefault = walk;

		Player.transform.position = PlayerPos.position;
		Player.transform.rotation = PlayerPos.rotation;
		Popwindows.instance.DisplayInstructions (text);
	}
	#endregion
	public void EnableDisablePlayer(bool value)
	{
		Player.SetActive (value);
	}

	public void CountEnemies()
	{
		_enemies++;

		// Equality fires the event once, on the exact call that matches: with TotalEnemies 3 it
		// fires on the third call and not after.
		if (TotalEnemies == _enemies) 
		{
			
			if(LevelEvent != null)
				LevelEvent.Invoke();
		}
	}
}
