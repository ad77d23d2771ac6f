using UnityEngine;
using UnityEngine.SceneManagement;


public class LevelManager : MonoBehaviour {
    public GameObject[] levels;
    public bl_MiniMapItem[] Camps;
    public int argu;
		// Use this for initialization
	void Start () 
    {
        argu = PlayerPrefs.GetInt("CurrentLevel", 1);
			// CurrentLevel is 1-based and defaults to 1, while levels is 0-based, so level 1 is
			// levels[0].
			argu--;
			levels [argu].SetActive (true);
        // Levels past the end of Camps get no camp.
        if (argu < Camps.Length)
        {
            Camps[argu].enabled = true;
        }
		}
	
}
