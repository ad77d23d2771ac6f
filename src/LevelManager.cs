using UnityEngine;
using UnityEngine.SceneManagement;


public class LevelManager : MonoBehaviour {
    public GameObject[] levels;
    public bl_MiniMapItem[] Camps;
    public int currentLevelIndex;
    public static LevelManager ins;

    void Awake()
    {
        if (ins == null)
            ins = this;
    }

		// Use this for initialization
	void Start () 
    {
        currentLevelIndex = PlayerPrefs.GetInt("CurrentLevel", 1);
			// CurrentLevel is 1-based and defaults to 1, while levels is 0-based, so level 1 is
			// levels[0].
			currentLevelIndex--;
			levels [currentLevelIndex].SetActive (true);
        // Levels past the end of Camps get no camp.
        if (currentLevelIndex < Camps.Length)
        {
            Camps[currentLevelIndex].enabled = true;
        }
		}

    /// <summary>
    /// Saves the stars of the level just finished and makes the next level, if any, the current one.
    /// </summary>
    public void LevelCompleted(int stars)
    {
        PlayerPrefs.SetInt("Level" + (currentLevelIndex + 1) + "Stars", stars);
        if (currentLevelIndex + 1 < levels.Length)
        {
            PlayerPrefs.SetInt("CurrentLevel", currentLevelIndex + 2);
        }
    }
	
}
