/*
 * Static wrapper over PlayerPrefs for the master volume; SetMasterVolume stores only values from 0
 * to 1 and logs an error for anything else.
 */
using UnityEngine;

class PlayerPrefsManager
{
    const string MASTER_VOLUME_KEY = "master_volume";
    const string WEAPONS = "weapons_list";

    public static void SetMasterVolume(float volume)
    {
        if (volume >= 0f && volume <= 1f)
        {
            PlayerPrefs.SetFloat(MASTER_VOLUME_KEY, volume);
        }
        else
        {
            Debug.LogError("Master volume out of range");
        }
    }

    public static float GetMasterVolume()
    {
        // Returns 0 when nothing has been saved yet.
        return PlayerPrefs.GetFloat(MASTER_VOLUME_KEY);
    }

}
