/*
 * Waits one second after Start, then loads the scene named MainScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(wait());
    }

    IEnumerator wait(){
    yield return new WaitForSeconds(1f);
    SceneManager.LoadScene("MainScene");
    }

    void OnGui(){

    }
}
