/*
 * Controls the main menu panels: Awake hides the settings, exit and rate panels, locks
 * landscape-left orientation and sets the time scale to 1. Escape and the button handlers switch
 * between these panels, open store pages, load a named scene, or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

    public GameObject MainPanel, SettingsPanel, Rate, Exit;
    public Slider Volume;

    void Awake() {
        SettingsPanel.SetActive(false);
        Exit.SetActive(false);
        Rate.SetActive(false);
        Rate.SetActive(false);
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        // Restores normal time, so the menu runs even if the time scale was left at another value.
        Time.timeScale = 1;
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // GetKeyUp fires once per release, so holding Escape calls ExitWindow only once.
        if (Input.GetKeyUp(KeyCode.Escape)) {
            ExitWindow();
        }
	}

    /// <summary>
    /// Requests interstitial 0 and then loads the scene given by name, which must be included in
    /// the build settings.
    /// </summary>
    public void Play(string _name){
		ConsoliAds.Instance.ShowInterstitial(0);
        SceneManager.LoadScene(_name);
    }

    public void RateUrl(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
    }

    public void Settings(){
        SettingsPanel.SetActive(true);
        Exit.SetActive(false);
        Rate.SetActive(false);
    }

    public  void Moregames(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void ExitWindow(){
        Exit.SetActive(false);
        Rate.SetActive(true);
        SettingsPanel.SetActive(false);
    }

    public void Exityes(){
        Application.Quit();
    }

    public void ExitNo(){
        MainPanel.SetActive(true);
        Exit.SetActive(false);

    }

    public void RateNow(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
        MainPanel.SetActive(true);
        Rate.SetActive(false);
        Exit.SetActive(false);
    }

    public void Ratelater() {
        Rate.SetActive(false);
        Exit.SetActive(true);
    }

    public void SettingsWindExit(){
        SettingsPanel.SetActive(false);
    }
}
