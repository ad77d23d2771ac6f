using UnityEngine;
using UnityEngine.SceneManagement;


public class LevelManager : MonoBehaviour {
    public GameObject[] levels;
    public bl_MiniMapItem[] Camps;
    public int argu;
    public static LevelManager ins;

    void Awake()
    {
        if (ins == null)
            ins = this;
    }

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

    /// <summary>
    /// Saves the stars of the level just finished and makes the next level, if any, the current one.
    /// </summary>
    public void LevelCompleted(int stars)
    {
        PlayerPrefs.SetInt("Level" + (argu + 1) + "Stars", stars);
        if (argu + 1 < levels.Length)
        {
            PlayerPrefs.SetInt("CurrentLevel", argu + 2);
        }
    }
	
}
