// Plays Unity's part for the game's scripts: builds the scenes as the scene files would (no art:
// placeholders stand in), then drives them from typed commands, one a line (see README.md).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Invector.CharacterController;
using Invector.ItemManager;
using LanlerelAnimations.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
    /// <summary>
    /// Game seconds per frame, before the time scale is applied. Every command runs one frame after
    /// it, and "wait 1" runs eight more, so timers in the scripts advance in steps of 0.125.
    /// </summary>
    public const float FrameTime = 0.125f;

    /// <summary>
    /// Scenes get build indexes in the order they are registered, Loading 0 through Gameplay 5, and
    /// LoadScene(int) resolves against those indexes. The type initializer runs before Main or any
    /// test calls Load, so the list is complete before the first load.
    /// </summary>
    static Program() {
        Register("Loading", () => Add<Loading>("Loading"));
        Register("MainScene", () => {
            var music = new GameObject("Music");
            music.AddComponent<AudioSource>();
            music.AddComponent<MusicManager>().levelMusicChangeArray = new[] { new AudioClip { name = "Theme" } };
            // MainScene is the menu plus a music object. MainMenu and LevelSelect reuse the same
            // menu builder, so they differ only by scene name.
            Menu();
        });
        Register("MainMenu", Menu);
        Register("Shop", Shop);
        Register("LevelSelect", Menu);
        Register("Gameplay", Gameplay);
    }

    /// <summary>
    /// Every build first prints "Scene &lt;name&gt; loaded", which the tests look for to tell that
    /// a scene was rebuilt.
    /// </summary>
    static void Register(string scene, Action build) =>
        SceneManager.AddToBuild(scene, () => { Console.WriteLine("Scene " + scene + " loaded"); build(); });

    /// <summary>
    /// Each call makes a new GameObject with the given name, so every component added this way sits
    /// on its own object and Find by that name reaches it.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Scene objects are woken only after the builder returns, and only the active ones. An object
    /// made inactive here gets no Awake or OnEnable until something activates it.
    /// </summary>
    static GameObject Make(string name, bool active = true) {
        var made = new GameObject(name);
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Lets a test see an event relay fire: each invocation prints the given text.
    /// </summary>
    static UnityEvent Say(string text) {
        var said = new UnityEvent();
        said.AddListener(() => MonoBehaviour.print(text));
        return said;
    }

    static void Menu() {
        var menu = Add<MainMenu>("Menu");
        menu.MainPanel = Make("MainPanel");
        menu.SettingsPanel = Make("SettingsPanel");
        menu.Rate = Make("Rate");
        menu.Exit = Make("Exit");
        menu.Volume = Add<Slider>("Volume");
    }

    static void Shop() {
        var shop = Add<InApp>("Shop");
        shop.PSText = Add<Text>("Coins");
        shop.priceText = Add<Text>("Price");
        shop.Playbtn = Make("PlayButton");
        shop.Buybtn = Make("BuyButton");
        shop.BuyWindow = Make("BuyWindow", false);
        shop.NotEnoughCoins = Make("NotEnoughCoins", false);
        // Ten vehicles named "0" to "9", all starting inactive.
        shop.selectableVehicles = Enumerable.Range(0, 10).Select(i => Make(i.ToString(), false)).ToArray();
    }

    static void Gameplay() {
        var ui = Add<Popwindows>("UI");
        ui.pausebtn = Add<Button>("PauseButton");
        ui.bar = Add<Image>("HealthBar");
        ui.success = Make("Success", false);
        ui.fail = Make("Fail", false);
        ui.pause = Make("Pause", false);
        ui.Controls = Make("Controls");
        ui.Instructions = Make("Instructions", false);
        ui.InsText = Add<Text>("InsText");
        ui.Tip = Make("Tip", false);
        ui.TipText = Add<Text>("TipText");

        // The tag lets scripts reach the player through FindGameObjectWithTag.
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Collider>();
        player.AddComponent<Animator>();
        ui.Player = player.AddComponent<vThirdPersonController>();
        var items = player.AddComponent<vItemManager>();
        // AddItem copies a definition by id and adds nothing for an unknown id, so this entry is
        // what lets an item with id 1 be given.
        items.itemDefinitions.Add(new vItem { name = "Pistol", id = 1 });
        var customization = player.AddComponent<PlayerCustomization>();
        customization.inventroyItems = items;
        customization.itemID = 1;
        customization.itemName = "Pistol";

        var manager = Add<LevelManager>("LevelManager");
        manager.levels = new GameObject[3];
        manager.Camps = new bl_MiniMapItem[3];
        // Builds Level1 to Level3 inactive, with start points at x = 10, 20 and 30 (z = 10) and
        // one camp each. levels[i] and Camps[i] line up by index.
        for (var i = 0; i < 3; i++) {
            var number = (i + 1).ToString();
            var level = Make("Level" + number, false).AddComponent<Level>();
            level.Player = player;
            level.PlayerPos = Make("Start" + number).transform;
            level.PlayerPos.position = new Vector3(10 * (i + 1), 0, 10);
            level.text = "Level " + number + ": defeat the two guards";
            level.TotalEnemies = 2;
            level.LevelEvent = new UnityEvent();
            level.LevelEvent.AddListener(ui.LevelUp);
            level.anim = new RuntimeAnimatorController { name = "Level" + number + "Controller" };
            // Only the first level gets walk set.
            level.walk = i == 0;
            manager.levels[i] = level.gameObject;
            manager.Camps[i] = Add<bl_MiniMapItem>("Camp" + number);
            // Camps start disabled; the level 2 test expects Camp2 enabled after loading and Camp1
            // still off.
            manager.Camps[i].enabled = false;
        }

        Add<Civilians>("Civilian");
        var thief = new GameObject("Thief");
        var caught = thief.AddComponent<Catch>();
        caught.rb = thief.AddComponent<Rigidbody>();
        thief.AddComponent<Animator>();
        caught.components = new Behaviour[] { thief.AddComponent<AudioSource>() };

        var pizza = Add<Destroy>("Pizza");
        pizza.WastedPrefab = new GameObject("Wasted");
        // Because the prefab is off the list, Find cannot see it and Unload never marks it
        // destroyed, so it can still be instantiated after a reload. Its copies are named
        // "Wasted(Clone)".
        Engine.Objects.Remove(pizza.WastedPrefab); // a prefab is an asset, not a scene object
        // Target sits at (5, 0, 20); "hit Pizza Target" reports a contact at this point.
        Add<Collider>("Target").transform.position = new Vector3(5, 0, 20);
        Add<Collider>("Collider");
        Add<NewLevel>("Gate").BounsLevel = Make("BonusLevel", false);
        var zone = Add<MyEvents>("Zone");
        zone.onEnable = Say("Zone: onEnable");
        zone.onDisable = Say("Zone: onDisable");
        zone.waitEvent = Say("Zone: waitEvent");
        zone.onTrigger = new UnityEvent();
        zone.onTrigger.AddListener(() => ui.DisplayTips("Follow the arrow to the camp"));
        var barrier = Add<DisableComponents>("Barrier");
        barrier.onEnable = Say("Barrier: onEnable");
        barrier.onDisable = Say("Barrier: onDisable");
        // Only Skin1 starts active.
        Add<ActiveMesh>("Skins").meshes = new[] { Make("Skin1").transform, Make("Skin2", false).transform, Make("Skin3", false).transform };
        // RectTransform derives from Transform, so AddComponent replaces the object's default
        // Transform with it, and area.transform is this same component.
        var area = Add<RectTransform>("MapArea");
        area.sizeDelta = new Vector2(200, 100);
        area.gameObject.AddComponent<bl_WorldSpace>();
    }

    /// <summary>
    /// Reads one command per line until Application.Quit sets Engine.Quit or input ends.
    /// </summary>
    static void Main() {
        Load("Loading");
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Loads a scene and runs its first frame.</summary>
    public static void Load(string scene) {
        // LoadScene only records the wanted scene; SceneManager.Swap builds it at the start of the
        // next frame. This frame is what makes the load take effect before Load returns.
        SceneManager.LoadScene(scene);
        Engine.Frame(FrameTime);
    }

    /// <summary>Runs one typed command, then a frame.</summary>
    public static void Run(string line) {
        // Repeated spaces produce no empty words. A blank line returns before the frame, so it
        // costs no game time.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try {
            switch (words[0]) {
                // "click <object> <method> [arguments]". Too few words throws an index error,
                // which the catch below prints.
                case "click": Click(Find(words[1]), words[2], words.Skip(3).ToArray()); break;
                // Enum.Parse throws for a name that is not in KeyCode. The pressed key is visible
                // to Input only until this command's frame ends.
                case "key": Engine.Press(Enum.Parse<KeyCode>(words[1])); break;
                case "wait":
                    // Frames run while time is left: "wait 0.5" runs 4 frames (0.5, 0.375, 0.25,
                    // 0.125 left), and the usual frame after the switch makes 5. Because 0.125 is
                    // exact in binary, no rounding builds up.
                    for (var left = float.Parse(words[1]); left > 0; left -= FrameTime) Engine.Frame(FrameTime);
                    break;
                case "enter":
                    // "enter A B" sends OnTriggerEnter to A's scripts with B's Collider, so B must
                    // have one.
                    var collider = Find(words[2]).GetComponent<Collider>() ?? throw new ArgumentException(words[2] + " has no collider");
                    Engine.Send(Find(words[1]), "OnTriggerEnter", collider);
                    break;
                case "hit":
                    // "hit A B" sends OnCollisionEnter to A with a single contact at B's position.
                    var contact = new ContactPoint { point = Find(words[2]).transform.position };
                    Engine.Send(Find(words[1]), "OnCollisionEnter", new Collision { contacts = new[] { contact } });
                    break;
                case "damage": Find("Player").GetComponent<vThirdPersonController>().TakeDamage(new vDamage(int.Parse(words[1]))); break;
                case "select": Engine.Send(Find(words[1]), "OnDrawGizmosSelected"); break;
                case "show": Show(words.Length > 1 ? Find(words[1]) : null); break;
                default: Console.WriteLine("Unknown command: " + words[0]); break;
            }
        } catch (Exception e) {
            // Errors from a reflected call arrive wrapped in TargetInvocationException, so the
            // inner message is printed. Any failure ends only this command, never the loop.
            Console.WriteLine((e.InnerException ?? e).Message);
        }
        // The frame runs even after a failed command.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// The newest object with a name wins. Kept objects stay near the front of Engine.Objects and a
    /// rebuilt scene appends its objects, so a duplicate name resolves to the latest one.
    /// </summary>
    public static GameObject Find(string name) =>
        Engine.Objects.LastOrDefault(o => o.name == name) ?? throw new ArgumentException("No object named " + name);

    // As a UI button's On Click: the first public method of that name, on the object or a component, that takes the arguments given.
    static void Click(GameObject target, string method, string[] arguments) {
        // The GameObject itself is tried first, then its components in the order they were added,
        // starting with its Transform.
        foreach (var receiver in new object[] { target }.Concat(target.GetComponents<Component>())) {
            // Only the name and parameter count are matched, so property setters such as set_value
            // match too. If the first match's arguments fail to convert, the command ends with an
            // error instead of trying the next receiver.
            var found = receiver.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == arguments.Length);
            if (found == null) continue;
            // Convert.ChangeType turns each word into its parameter's type, for example "0.4" into
            // a float or "false" into a bool.
            found.Invoke(receiver, found.GetParameters().Select((p, i) => Convert.ChangeType(arguments[i], p.ParameterType)).ToArray());
            return;
        }
        throw new ArgumentException("No method " + method + " on " + target.name);
    }

    static void Show(GameObject target) {
        if (target == null) {
            // Without a name, lists every active object in Engine.Objects under the active scene's
            // name, including objects kept from earlier scenes.
            Console.WriteLine(SceneManager.GetActiveScene().name + ": " + string.Join(", ", Engine.Objects.Where(o => o.activeSelf).Select(o => o.name)));
            return;
        }
        Console.WriteLine(target.name + (target.activeSelf ? " (active)" : " (inactive)"));
        foreach (var component in target.GetComponents<Component>()) {
            // Members declared on Component or Object (gameObject, transform, tag, name) are left
            // out; those from Behaviour and its subclasses are listed.
            var members = component.GetType().GetFields().Cast<MemberInfo>().Concat(component.GetType().GetProperties())
                .Where(m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object))
                .Select(m => m.Name + " = " + Describe(m is FieldInfo f ? f.GetValue(component) : ((PropertyInfo)m).GetValue(component)));
            Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", members));
        }
    }

    /// <summary>
    /// A Unity object prints as its name, and a component as its GameObject's name. Collections
    /// other than strings print as bracketed lists, each item described the same way; anything else
    /// uses ToString, and null prints as "null".
    /// </summary>
    static string Describe(object value) =>
        value is Component c ? c.gameObject.name
        : value is UnityEngine.Object o ? o.name
        : value is IEnumerable list && !(value is string) ? "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]"
        : value?.ToString() ?? "null";
}
