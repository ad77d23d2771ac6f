/*
 * Runs the game's scenes through Program.Load and Program.Run, the same path that typed commands
 * take, then checks the objects, PlayerPrefs, Time and console output they leave behind. Printed
 * captures whatever a block writes by swapping Console.Out. Run feeds commands one at a time, and
 * each command is followed by one frame. Engine objects, PlayerPrefs and Time are static and carry
 * over from one test to the next. So every test loads its own scene first, and the shop and score
 * tests set their coin and ownership prefs before loading.
 */
using System;
using System.IO;
using Invector.CharacterController;
using Invector.ItemManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each part of the game run through the example's scenes and typed commands.</summary>
public class GameTests {
    /// <summary>
    /// The previous writer is restored in finally, so an action that throws does not leave later
    /// output captured.
    /// </summary>
    static string Printed(Action act) {
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        try { act(); } finally { Console.SetOut(console); }
        return printed.ToString();
    }

    /// <summary>
    /// Each command goes through Program.Run and so costs one 0.125 second frame. Errors are
    /// printed rather than thrown, so tests look for them in the output.
    /// </summary>
    static string Run(params string[] commands) => Printed(() => Array.ForEach(commands, Program.Run));
    static GameObject Find(string name) => Program.Find(name);
    /// <summary>
    /// Reads from the newest object with that name, as Program.Find picks it.
    /// </summary>
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static bool Shown(string name) => Find(name).activeSelf;
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// The level number has to be in PlayerPrefs before Load builds and wakes the scene; the tests
    /// then expect that level's object to be shown.
    /// </summary>
    static void LoadLevel(int level) {
        PlayerPrefs.SetInt("CurrentLevel", level);
        Program.Load("Gameplay");
    }

    [Fact]
    public void LoadingHandsOverToMainSceneAfterOneSecond() {
        Program.Load("Loading");
        // Load's frame plus 5 more (4 for the wait, 1 after it) makes 0.75 seconds, and the scene
        // is still Loading. The next 5 frames bring the total to 1.375 seconds, by which point the
        // scene has changed.
        Run("wait 0.5");
        Assert.Equal("Loading", Scene);
        Run("wait 0.5");
        Assert.Equal("MainScene", Scene);
    }

    [Fact]
    public void MainMenuOpensItsPanelsLinksAndScenes() {
        Program.Load("MainMenu");
        Run("click Menu Settings");
        Assert.True(Shown("SettingsPanel"));
        Run("click Menu SettingsWindExit", "key Escape");
        Assert.False(Shown("SettingsPanel"));
        Assert.True(Shown("Rate"));
        Run("click Menu Ratelater");
        Assert.True(Shown("Exit"));
        Run("click Menu ExitNo");
        Assert.False(Shown("Exit"));
        var printed = Run("click Menu RateNow", "click Menu RateUrl", "click Menu Moregames", "click Menu Exityes", "click Menu Play Shop");
        // Four pieces mean three store links among the URLs these five clicks open.
        Assert.Equal(4, printed.Split("Open URL: https://play.google.com/store/apps/").Length);
        Assert.Contains("Application quit", printed);
        Assert.Contains("Interstitial 0 asked for", printed);
        Assert.Equal("Shop", Scene);
    }

    [Fact]
    public void VolumeSliderSetsAndSavesTheMusicThatOutlivesTheScene() {
        Program.Load("MainScene");
        var music = Get<AudioSource>("Music");
        // Click finds the slider's value setter, which raises onValueChanged with 0.4.
        Run("click Volume set_value 0.4");
        Assert.Equal(0.4f, music.volume);
        // The stub slider does not clamp, so 2 reaches the listener; the test expects an
        // out-of-range message and the saved 0.4 left unchanged.
        Assert.Contains("out of range", Run("click Volume set_value 2"));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("master_volume"));
        Program.Load("MainMenu");
        // Unload drops only objects that are not marked kept, so the music object still being
        // listed after MainMenu loads shows it was kept.
        Assert.Contains(music.gameObject, Engine.Objects);
    }

    [Fact]
    public void ShopSellsAVehicleAndPlaysIt() {
        // Starts with 5000 coins and vehicle "2" not owned, while vehicle "1" is the one shown
        // first.
        PlayerPrefs.SetInt("PlayerScore", 5000);
        PlayerPrefs.SetInt("2", 0);
        Program.Load("Shop");
        Assert.True(Shown("1"));
        Assert.Equal(("5000", "0", true, false), (Get<Text>("Coins").text, Get<Text>("Price").text, Shown("PlayButton"), Shown("BuyButton")));
        Run("click Shop Spawn true", "click Shop BuyItem");
        Assert.Equal(("4500", false, true), (Get<Text>("Price").text, Shown("PlayButton"), Shown("BuyWindow")));
        Run("click Shop BuyNow");
        // BuyNow leaves 5000 - 4500 = 500 coins and marks "2" as owned with a 1; the rewarded
        // video then adds 500 to make 1000.
        Assert.Equal(("500", 1, true, false), (Get<Text>("Coins").text, PlayerPrefs.GetInt("2"), Shown("PlayButton"), Shown("BuyWindow")));
        Run("click Shop ifVideoWatched");
        Assert.Equal("1000", Get<Text>("Coins").text);
        Run("click Shop Play");
        Assert.Equal((2, "LevelSelect"), (PlayerPrefs.GetInt("SelectedCar"), Scene));
    }

    [Fact]
    public void ShopWrapsBothWaysShowsBuyOrPlayByOwnershipAndRefusesTooFewCoins() {
        PlayerPrefs.SetInt("PlayerScore", 100);
        PlayerPrefs.SetInt("9", 1);
        PlayerPrefs.SetInt("0", 0);
        Program.Load("Shop");
        // Two steps back from vehicle 1 go to 0 and then wrap to 9, which is owned here, so Play
        // shows and Buy does not.
        Run("click Shop Spawn false", "click Shop Spawn false");
        Assert.Equal((true, "40000", true, false), (Shown("9"), Get<Text>("Price").text, Shown("PlayButton"), Shown("BuyButton")));
        // Stepping forward from 9 wraps to 0, which is not owned, and buying with only 100 coins
        // opens NotEnoughCoins instead of the buy window.
        Run("click Shop Spawn true", "click Shop BuyItem");
        Assert.Equal((false, true, false, true), (Shown("9"), Shown("0"), Shown("PlayButton"), Shown("BuyButton")));
        Assert.Equal((true, false), (Shown("NotEnoughCoins"), Shown("BuyWindow")));
        Run("click Shop BuyLater");
        Assert.False(Shown("NotEnoughCoins"));
        Assert.Contains("Scene Shop loaded", Run("click Shop RestartScene"));
    }

    [Fact]
    public void LevelStartShowsTheCurrentLevelAndPlacesThePlayer() {
        LoadLevel(2);
        // Level 2 places the player at Start2 (20, 0, 10) with Level2Controller and walk off,
        // since Program sets walk only for level 1.
        Assert.Equal((false, true), (Shown("Level1"), Shown("Level2")));
        Assert.Equal((false, true), (Get<bl_MiniMapItem>("Camp1").enabled, Get<bl_MiniMapItem>("Camp2").enabled));
        var player = Find("Player");
        Assert.Equal(Find("Start2").transform.position, player.transform.position);
        Assert.Equal("Level2Controller", player.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.False(player.GetComponent<vThirdPersonController>().freeSpeed.walkByDefault);
        Assert.Equal((true, "Level 2: defeat the two guards"), (Shown("Instructions"), Get<Text>("InsText").text));
        Run("click Level2 EnableDisablePlayer false");
        Assert.False(player.activeSelf);
    }

    [Fact]
    public void EnemiesCountedToTheTotalWinTheLevelOnce() {
        PlayerPrefs.SetInt("PlayerScore", 0);
        LoadLevel(1);
        // TotalEnemies is 2 for every level. One count leaves Success hidden; after three counts
        // starting from 0 coins, the score is 500 and the time scale is near zero.
        Run("click Level1 CountEnemies");
        Assert.False(Shown("Success"));
        Run("click Level1 CountEnemies", "click Level1 CountEnemies");
        Assert.Equal((true, 500), (Shown("Success"), PlayerPrefs.GetInt("PlayerScore")));
        Assert.True(Time.timeScale < 0.001f);
    }

    [Fact]
    public void InLevelScreensPauseFailAndMoveOn() {
        LoadLevel(1);
        Run("click UI Pause");
        Assert.Equal((true, false), (Shown("Pause"), Time.timeScale == 1));
        Run("click UI Resume", "click UI DisplayTips Hello");
        Assert.Equal((false, true, true, "Hello"), (Shown("Pause"), Time.timeScale == 1, Shown("Tip"), Get<Text>("TipText").text));
        Run("click UI LevelFail");
        Assert.Equal((true, false), (Shown("Fail"), Shown("Controls")));
        var printed = Run("click UI Rate", "click UI PlayGame", "click UI Restart");
        Assert.Contains("Open URL", printed);
        Assert.Contains("Interstitial 1 asked for", printed);
        Assert.Contains("Interstitial 3 asked for", printed);
        Assert.Contains("Scene Gameplay loaded", printed);
        Assert.Contains("Interstitial 2 asked for", Run("click UI next"));
        // From level 1, next moves CurrentLevel to 2, stores 3 stars for level 1 and goes to
        // LevelSelect; Play into Gameplay then shows Level2.
        Assert.Equal((2, 3, "LevelSelect"), (PlayerPrefs.GetInt("CurrentLevel"), PlayerPrefs.GetInt("Level1Stars"), Scene));
        Run("click Menu Play Gameplay");
        Assert.True(Shown("Level2"));
        Run("click UI menu");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void CompletingTheLastLevelKeepsItCurrent() {
        LoadLevel(3);
        Run("click UI next");
        // Level 3 is the last of the three built, so CurrentLevel stays 3 while its stars are
        // still stored.
        Assert.Equal((3, 3), (PlayerPrefs.GetInt("CurrentLevel"), PlayerPrefs.GetInt("Level3Stars")));
    }

    [Fact]
    public void LevelTimerStandsStillWhilePausedAndFailsTheLevelAtZero() {
        LoadLevel(1);
        // Resume comes first because Time.timeScale is static and another test can leave it near
        // zero. "wait 400" is 3200 frames. During the 1000 paused seconds, Engine.Frame scales
        // each step by the low time scale, so scaled time hardly moves, and only the 401 further
        // seconds reach the limit.
        Run("click UI Resume", "wait 400", "click UI Pause", "wait 1000", "click UI Resume");
        Assert.False(Shown("Fail"));
        Run("wait 401");
        Assert.True(Shown("Fail"));
    }

    [Fact]
    public void DamageSetsTheHealthBar() {
        LoadLevel(1);
        Run("damage 25");
        // 25 damage off the controller's 100 leaves 75 of 100, a fill of 0.75.
        Assert.Equal(0.75f, Get<Image>("HealthBar").fillAmount);
    }

    [Fact]
    public void FirstLevelGivesTheGunAndSpacePrintsItByIdOrName() {
        LoadLevel(1);
        var gun = Assert.Single(Get<vItemManager>("Player").GetItems());
        // The single item is the Pistol definition (id 1), added with an amount of 1200 and
        // equipped.
        Assert.Equal((1, 1200, true), (gun.id, gun.amount, gun.equipped));
        Assert.Contains("Item:1", Run("key Space"));
        Get<PlayerCustomization>("Player").getItemByName = true;
        Assert.Contains("Item:Pistol", Run("key Space"));
    }

    [Fact]
    public void CivilianFacesThePlayer() {
        LoadLevel(1);
        // With the civilian at the origin and the player at Start1 (10, 0, 10), the stub's LookAt
        // gives a yaw of atan2(10, 10) = 45 degrees, checked to 3 decimal places.
        Assert.Equal(45, Find("Civilian").transform.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void CatchFreezesWhileEnabledAndFiresItsTriggerOnRelease() {
        LoadLevel(1);
        Assert.Equal((true, false), (Get<Rigidbody>("Thief").isKinematic, Get<AudioSource>("Thief").enabled));
        // The GameObject is the first receiver Click tries, so this calls
        // GameObject.SetActive(false), which sends OnDisable to the thief's scripts.
        Assert.Contains("Thief animator trigger: Catch", Run("click Thief SetActive false"));
        Assert.Equal((false, true), (Get<Rigidbody>("Thief").isKinematic, Get<AudioSource>("Thief").enabled));
    }

    [Fact]
    public void PizzaIsDeliveredOnlyAtTheTargetAndHidesAfterFiveSeconds() {
        LoadLevel(1);
        var pizza = Get<Destroy>("Pizza");
        Run("enter Pizza Target");
        Assert.True(pizza.isPizzaDeliverd);
        // Only the Target's collider counts; entering the Player's collider clears the flag again.
        Run("enter Pizza Player");
        Assert.False(pizza.isPizzaDeliverd);
        Run("enter Pizza Target", "hit Pizza Target");
        Assert.False(pizza.isPizzaDeliverd);
        // The hit clones the Wasted prefab at the contact point, which is Target's position (5, 0,
        // 20).
        Assert.Equal(Find("Target").transform.position, Find("Wasted(Clone)").transform.position);
        Assert.True(Shown("Pizza"));
        // 5 seconds is 40 frames, plus the one after the command.
        Run("wait 5");
        Assert.False(Shown("Pizza"));
    }

    [Fact]
    public void EventRelaysFireOnTheirCues() {
        // Capturing the load shows the enable messages raised when Build wakes the scene.
        var loaded = Printed(() => LoadLevel(1));
        Assert.Contains("Zone: onEnable", loaded);
        Assert.Contains("Barrier: onEnable", loaded);
        Run("enter Zone Target");
        Assert.False(Shown("Tip"));
        Run("enter Zone Player");
        Assert.True(Shown("Tip"));
        // waitEvent fires once, within 2 seconds (16 frames) of the player entering, and not
        // during the next 2 seconds.
        Assert.Contains("Zone: waitEvent", Run("wait 2"));
        Assert.DoesNotContain("waitEvent", Run("wait 2"));
        Assert.Contains("Zone: onDisable", Run("click Zone SetActive false"));
        // With no arguments, GameObject.SetActive(bool) does not match, so Click reaches a
        // parameterless SetActive on the Barrier's script, which hides the object.
        Assert.Contains("Barrier: onDisable", Run("click Barrier SetActive"));
        Assert.False(Shown("Barrier"));
    }

    [Fact]
    public void VehicleColliderOpensTheBonusLevel() {
        LoadLevel(1);
        Run("enter Gate Collider");
        Assert.Equal((true, false), (Shown("BonusLevel"), Shown("Gate")));
    }

    [Fact]
    public void SkinsToggleToTheNextMeshAndWrap() {
        LoadLevel(1);
        // One ToogleMesh moves from Skin1 to Skin2; two more pass Skin3 and wrap back to Skin1.
        Run("click Skins ToogleMesh");
        Assert.Equal((false, true), (Shown("Skin1"), Shown("Skin2")));
        Run("click Skins ToogleMesh", "click Skins ToogleMesh");
        Assert.Equal((true, false), (Shown("Skin1"), Shown("Skin3")));
    }

    [Fact]
    public void MinimapMapsPointsOntoItsAreaAndDrawsIt() {
        LoadLevel(1);
        Assert.Equal(new Vector3(50, 0, 0), bl_MiniMapUtils.CalculateMiniMapPosition(new Vector3(0.75f, 0.5f, 3), Get<RectTransform>("MapArea")));
        // MapArea's 200 by 100 size, set in Program, shows in the gizmo as (200, 2, 100).
        Assert.Contains("Gizmo cube at (0, 0, 0), size (200, 2, 100)", Run("select MapArea"));
    }
}
