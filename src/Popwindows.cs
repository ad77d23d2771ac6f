/*
 * Runs the in-game UI and level flow: pause, success and fail popups, the health bar, instruction
 * and tip text. The first instance is kept in a static field for other scripts to reach. Failing,
 * winning or pausing cancels the repeating timer, disables the pause button and sets timeScale to
 * a tiny nonzero value. Resume sets timeScale back to 1 and restarts ConvertTimer once a second. A
 * win adds 500 to the saved score, and next marks the level completed and loads LevelSelect.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Popwindows : MonoBehaviour
{

    public static Popwindows instance;
    [Tooltip("Top Panel Gui")]
    [Separator("InGui")]
    public Button pausebtn;
    public Image bar;

    [Tooltip("Assign PopUps")]
    [Separator("PopUps")]
    public GameObject success, fail, pause;

    [Tooltip("Assign GameObjects That you want to turn off when game End")]
    [Separator("Controls")]  public GameObject Controls, Instructions;
    public Text InsText;
    public GameObject Tip;
    public Text TipText;
    public vThirdPersonController Player;
    /// <summary>
    /// Seconds left; within this class, only Resume starts the countdown.
    /// </summary>
    float myTimer = 800f;

    private void Awake()
    {
        // Later copies return before the timeScale reset, but they are not destroyed.
        if (instance == null)
            instance = this;
        else
            return;
        Time.timeScale = 1;
    }
    void Start()
    {
        pausebtn.interactable = true;
        // The health bar only updates when damage is received.
        Player.onReceiveDamage.AddListener(ChangeHealth);
    }

    public void LevelFail()
    {
        CancelInvoke();
        pausebtn.interactable = false; Controls.SetActive(false);
        fail.SetActive(true);
        Time.timeScale = 0.000001f;
    }
    public void LevelUp()
    {
        CancelInvoke();
        pausebtn.interactable = false;
        ScoreCounter();
        Controls.SetActive(false);
        success.SetActive(true);
        Time.timeScale = 0.000001f;
    }
    public void menu()
    {
        success.SetActive(false);
        Time.timeScale = 1;
        pausebtn.interactable = true;
        SceneManager.LoadScene("MainMenu");
    }
    public void next()
    {

        ConsoliAds.Instance.ShowInterstitial(2);
        Time.timeScale = 1;
        MarkLevelCompleted();
    }

    public void Pause()
    {
        CancelInvoke();
        pausebtn.interactable = false;
        pause.SetActive(true);
        Time.timeScale = 0.000001f;

    }
    public void Restart()
    {
        ConsoliAds.Instance.ShowInterstitial(3);
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        pausebtn.interactable = true;
    }

    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }

    public void Resume()
    {
        Time.timeScale = 1;
        InvokeRepeating("ConvertTimer", 1, 1);
        pause.SetActive(false);
        pausebtn.interactable = true;
    }

    void ConvertTimer()
    {
        // One tick a second; the level fails when the time runs out.
        myTimer--;
        if (myTimer <= 0)
            LevelFail();
    }
    void MarkLevelCompleted()
    {
        LevelManager.ins.LevelCompleted(3);
        SceneManager.LoadScene("LevelSelect");

    }

    public void ScoreCounter()
    {
        // A missing key reads as 0, so the first win stores 500; after that, 1000 becomes 1500.
        int i = PlayerPrefs.GetInt("PlayerScore");
        i += 500;
        PlayerPrefs.SetInt("PlayerScore", i);
    }

    public void DisplayInstructions(string text)
    {
        Instructions.SetActive(true);
        InsText.text = text;
    }
    public void DisplayTips(string text)
    {
        Tip.SetActive(true);
        TipText.text = text;
    }
    void ChangeHealth(vDamage damage)
    {
        bar.fillAmount = Player.currentHealth / Player.maxHealth;
    }

    public void PlayGame()
    {
        ConsoliAds.Instance.ShowInterstitial(1);
    }

}
