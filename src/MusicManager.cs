/*
 * Plays music across scene loads and follows the main menu's volume slider: Start finds the menu
 * and subscribes, and each slider change is saved to player prefs and applied to the AudioSource.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioClip[] levelMusicChangeArray;

    AudioSource audioSource;
    MainMenu mainMenu;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        mainMenu = FindObjectOfType<MainMenu>();
        // This needs a MainMenu in the scene when Start runs.
        mainMenu.Volume.onValueChanged.AddListener(OnVolumeChange);
    }
    /// <summary>
    /// Unlike OnVolumeChange, this sets the volume without saving it.
    /// </summary>
    public void SetVolume(float volume)
    {
        audioSource.volume = volume;
    }

    void OnVolumeChange(float volume)
    {
        PlayerPrefsManager.SetMasterVolume(volume);
        audioSource.volume = volume;
    }

}
