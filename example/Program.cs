// The host's part, which Unity plays in the real game: the build list of scenes, each built in code with its
// components' serialized fields set as the scene file would, the frame loop, and typed commands for a person.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using calvolor.services;
using CnControls;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Plays the host for the game: builds each scene in code when the engine loads it, runs frames,
/// and turns typed lines into clicks, slider moves, stick input and waits; the only state it keeps
/// between scenes is the button table, which every scene load empties.
/// </summary>
public static class Host
{
    /// <summary>
    /// Maps a button name to its object and click action for the current scene only; the Scene
    /// wrapper empties it before each build, and Btn overwrites an entry that has the same name.
    /// </summary>
    static readonly Dictionary<string, KeyValuePair<GameObject, Action>> _buttons = new Dictionary<string, KeyValuePair<GameObject, Action>>();

    public static void Main()
    {
        Start();
        string line;
        // The loop has no body: each pass reads a line and runs it through Do, and the loop ends
        // at end of input, at quit, or once a script has called Application.Quit.
        while (!Engine.Quitting && (line = Console.ReadLine()) != null && Do(line))
        {
        }
    }

    // A clean engine at scene 0 with the stick let go.
    public static void Start()
    {
        // Reset destroys every object, even those kept across loads, and resets time scale and
        // pending loads; the scene list is cleared so a second Start does not append the scenes
        // again.
        Engine.Reset();
        Engine.Scenes.Clear();
        // The order here gives the build indices (Menu 0, ChoseLevel 1, Loading 2, Level1 3,
        // Survival 4, scene01 5), and LoadScene by index or by name resolves against this list.
        Scene("Menu", Menu);
        Scene("ChoseLevel", ChoseLevel);
        Scene("Loading", Loading);
        Scene("Level1", Level1);
        Scene("Survival", Survival);
        Scene("scene01", Scene01);
        // Clears any held stick axes, so no input carries over from an earlier run.
        CnInputManager.Axes.Clear();
        // This only records the request: the scene is built at the end of the first frame, and the
        // second frame gives it Start and a first Update.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Engine.Run(2 * Engine.FrameTime);
    }

    // One typed command; false at quit.
    public static bool Do(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string verb = w.Length == 0 ? "" : w[0];
        float value = 0;
        // slide and stick take three words, click and wait two, and every other verb one; the last
        // word must be an invariant-culture number unless the verb is click or the line is one
        // word. For example, 'wait 1.5' gives value 1.5, while 'wait 1,5' or a bare 'wait' fails
        // and shows the help line.
        bool ok = w.Length == (verb == "slide" || verb == "stick" ? 3 : verb == "click" || verb == "wait" ? 2 : 1)
            && (verb == "click" || w.Length == 1 || float.TryParse(w[w.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out value));
        KeyValuePair<GameObject, Action> button;
        // Looked up for every command but used only by slide.
        GameObject found = w.Length > 1 ? GameObject.Find(w[1]) : null;
        // A line that failed the checks switches on the empty string and so reaches the help text.
        switch (ok ? verb : "")
        {
            case "click":
                // A button whose object or a parent is inactive, such as one on a hidden panel,
                // counts as absent.
                if (_buttons.TryGetValue(w[1], out button) && button.Key.activeInHierarchy)
                {
                    button.Value();
                    // Two frames let the click's effects show before the next command: a scene
                    // load it requests is built at the end of the first frame and started in the
                    // second.
                    Engine.Run(2 * Engine.FrameTime);
                }
                else
                {
                    Console.WriteLine("no button " + w[1] + " here");
                }
                break;
            case "slide":
                if (found && found.GetComponent<Slider>() != null)
                {
                    found.GetComponent<Slider>().value = value;
                    // Runs the same two frames as a click, so scripts that read the slider each
                    // frame react before the next command.
                    Engine.Run(2 * Engine.FrameTime);
                }
                else
                {
                    Console.WriteLine("no slider " + w[1] + " here");
                }
                break;
            case "stick":
                // Runs no frames; the value is held until set again or until Start clears the
                // axes, so 'stick Vertical 1' followed by 'wait 2' holds it for 100 frames.
                CnInputManager.Axes[w[1]] = value;
                break;
            case "wait":
                // Runs round(value / 0.02) frames and stops early on quit: 'wait 1' is 50 frames,
                // and a negative value runs none.
                Engine.Run(value);
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: click BUTTON, slide SLIDER VALUE, stick Horizontal|Vertical VALUE, wait SECONDS, show, quit");
                break;
        }
        // Also false when a script called Application.Quit during the frames this command ran.
        return !Engine.Quitting;
    }

    /// <summary>
    /// Prints the scene name, then one line per active object in creation order, giving its
    /// position, its Euler angles when turned, and a note for each enabled light, text, image,
    /// slider or playing sound.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneName);
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            // A w below 0.9999 counts as turned: cos(θ/2) = 0.9999 gives θ ≈ 1.6°, so smaller
            // turns print as none.
            string line = "  " + o.name + " " + o.transform.position + (o.transform.rotation.w < 0.9999f ? " turned " + o.transform.eulerAngles : "");
            foreach (Behaviour part in o.GetComponents<Behaviour>().Where(b => b.enabled))
            {
                Text text = part as Text;
                Image image = part as Image;
                Slider slider = part as Slider;
                AudioSource sound = part as AudioSource;
                Light light = part as Light;
                // Each behaviour adds at most one note, tested as light, then text, image, slider
                // and playing sound; an image without a sprite prints blank, and a silent source
                // adds nothing.
                line += light != null ? " light " + light.color
                    : text != null ? " text \"" + text.text + "\""
                    : image != null ? " image " + (image.sprite ? image.sprite.name : "blank") + " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)
                    : slider != null ? " slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture)
                    : sound != null && sound.isPlaying ? " playing " + sound.clip.name + " volume " + sound.volume.ToString("0.00", CultureInfo.InvariantCulture) : "";
            }
            Console.WriteLine(line);
        }
    }

    static void Scene(string name, Action build)
    {
        // The wrapper runs when the engine loads that index, after the old scene's root objects
        // not kept across loads are destroyed; it prints a header and empties the button table
        // before build adds the new scene's buttons.
        Engine.Scenes.Add(new KeyValuePair<string, Action>(name, () =>
        {
            Console.WriteLine("== scene " + name);
            _buttons.Clear();
            build();
        }));
    }

    // ---- building blocks ----

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.transform.position = new Vector3(x, y, z);
        // An object left inactive gets no Awake from the frame loop until something shows it,
        // since the engine sends Awake only to active objects.
        o.SetActive(active);
        return o;
    }

    static T Add<T>(GameObject o, params object[] fields) where T : Component => Set(o.AddComponent<T>(), fields);

    // Sets the component's fields by name, as the scene file does.
    static T Set<T>(T c, params object[] fields) where T : Component
    {
        // fields alternates names and values, so ("text", "Hi") sets the field text to "Hi".
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo f = null;
            // Climbs the base types because GetField does not return private fields declared on a
            // base class; the climb stops at the first type that declares the name.
            for (Type t = c.GetType(); f == null; t = t.BaseType)
            {
                f = t.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            // Writes the field itself, so no property setter or its side effects run.
            f.SetValue(c, fields[i + 1]);
        }
        return c;
    }

    static Text Txt(string name, GameObject parent, string text = "") => Add<Text>(Obj(name, parent), "text", text);

    static Image Img(string name, GameObject parent, string tag = "Untagged") => Add<Image>(Obj(name, parent, tag: tag));

    static Slider Sld(string name, GameObject parent)
    {
        Slider slider = Add<Slider>(Obj(name, parent));
        // Starts the slider at 1 rather than at its default.
        slider.value = 1;
        return slider;
    }

    /// <summary>
    /// The object carries no component and can be clicked only through Do's click, which checks
    /// that it is active and then calls the action.
    /// </summary>
    static void Btn(string name, GameObject parent, Action click) => _buttons[name] = new KeyValuePair<GameObject, Action>(Obj(name, parent), click);

    static SphereCollider Sphere(GameObject o, float radius, bool trigger = false, float y = 0) =>
        Add<SphereCollider>(o, "radius", radius, "isTrigger", trigger, "center", new Vector3(0, y, 0));

    static GameObject Panel(string name, GameObject parent, string text)
    {
        // Made inactive, so its text appears only when a script activates the panel, as WLSystem
        // does on a win or a loss.
        GameObject panel = Obj(name, parent, active: false);
        Txt(name + "Text", panel, text);
        return panel;
    }

    static void Ads(bool topBanner)
    {
        Add<AdsInitialize>(Obj("AdsInitialize"), "_appKey", "adincube-app-key");
        Add<AddsShower>(Obj("AddsShower"), "_topBanner", topBanner);
    }

    // ---- the scenes ----

    static void Menu()
    {
        Add<Analytics>(Obj("Analytics"), "propertyID", "flurry-api-key");
        Ads(false);
        GameObject services = Obj("Services");
        Add<ConfigurationService>(services);
        Add<AudioService>(services, "_menuTheme", new AudioClip("MenuTheme", 60), "_soundtracks", new[] { new AudioClip("Soundtrack", 120) });
        GameObject canvas = Obj("Canvas");
        GameObject main = Obj("Main", canvas), settings = Obj("Settings", canvas), modes = Obj("Modes", canvas);
        Menu menu = Add<Menu>(canvas, "_musicSlider", Sld("MusicSlider", settings), "_soundSlider", Sld("SoundSlider", settings),
            "_survivalTimeText", Txt("MaxLifeTimeText", modes), "_survivalKillsText", Txt("MaxKillsText", modes));
        Set(canvas.GetComponent<PanelScript>(), "_panels", new List<GameObject> { main, settings, modes });
        Btn("PlayButton", main, menu.OnButtonPlay);
        Btn("SettingsButton", main, menu.OnButtonSettings);
        Btn("QuitButton", main, menu.OnButtonQuit);
        Btn("MusicButton", settings, menu.OnButtonMusic);
        Btn("SoundButton", settings, menu.OnButtonSound);
        Btn("MainButton", settings, menu.OnButtonMain);
        Btn("NormalButton", modes, menu.OnButtonPlayNormalMode);
        Btn("SurvivalButton", modes, menu.OnButtonPlaySurvivalMode);
    }

    static void ChoseLevel()
    {
        Ads(true);
        GameObject canvas = Obj("Canvas");
        GameObject levels = Obj("Levels", canvas), loading = Obj("LoadingPanel", canvas, active: false);
        GameObject[] pages = { Obj("Page1", levels), Obj("Page2", levels) };
        ChoseLevel chose = Add<ChoseLevel>(canvas, "_openSprite", new Sprite("Open"), "_complitedSprite", new Sprite("Complited"),
            "_closeSprite", new Sprite("Closed"), "_panelLevels", levels, "_panelLoading", loading, "_loadingDelay", 3f,
            "_textLoading", Txt("LoadingText", loading, "Loading"), "_textLoading1", Txt("WaitText", loading, "Please wait"),
            "_imageLoading", Img("LoadingImage", loading));
        Set(canvas.GetComponent<PanelScript>(), "_panels", pages.ToList());
        for (int n = 1; n <= 10; n++)
        {
            // level is a new variable on each pass, so every lambda keeps its own number instead
            // of sharing n.
            int level = n + 1;
            // Button n sits on page (n - 1) / 5 and passes n + 1: buttons 1 to 5 go on Page1 and 6
            // to 10 on Page2, so 7_Level_Button is on Page2 and passes 8.
            Btn(n + "_Level_Button", pages[(n - 1) / 5], () => chose.OnClickLoadLevel(level));
            Add<Image>(_buttons[n + "_Level_Button"].Key);
            Txt(n + "_Level_Text", _buttons[n + "_Level_Button"].Key, n.ToString());
        }
        Btn("NextButton", pages[0], chose.OnClickNext);
        Btn("BackButton", pages[1], chose.OnClickBack);
        Btn("MainMenuButton", levels, chose.OnClickMainMenu);
        Btn("LoadingButton", levels, chose.OnClickLoading);
    }

    static void Loading()
    {
        Add<Loading>(Obj("Loading"), "_time", 2f);
        Add<ImageLoadRotator>(Img("Spinner", null).gameObject);
    }

    // The fighter with its camera, the damage image, the punch arm and the fight buttons, whom the enemies' AI targets.
    static void Fighter<THP, TAtack>(GameObject world, GameObject canvas, float z, params Component[] enemies) where THP : Component where TAtack : Component
    {
        GameObject player = Obj("Player", world, 0, 0, z, "Player");
        Add<THP>(player, "_hpBar", Img("HPBar", canvas), "_hpText", Txt("HPText", canvas), "_stepSounds", new AudioClip("Step", 0.4f), "_jumpSounds", new AudioClip("Jump", 0.6f));
        // The mask 1 << 8 = 256 holds only layer 8, the layer Enemy puts its enemies on.
        TAtack atack = Add<TAtack>(player, "_layerMask", (LayerMask)(1 << 8), "_attackSounds", new AudioClip("Attack", 0.5f),
            "_blockBar", Img("BlockBar", canvas), "_punchBar", Img("PunchBar", canvas), "_attackBar", Img("AttackBar", canvas),
            "_hpBg", Img("TargetHPBg", canvas), "_hpBar", Img("TargetHPBar", canvas), "_hpText", Txt("TargetHPText", canvas));
        Add<FirstPersonController>(player);
        Add<FPSInput>(player);
        Add<Rigidbody>(player);
        Sphere(player, 0.5f);
        Add<Animator>(Obj("PlayerModel", player, 0, 0, z));
        Add<Camera>(Obj("MainCamera", player, 0, 1.5f, z, "MainCamera"));
        Img("Damage_Image", canvas, "Damage_Image");
        Obj("Animator_Punch", player, 0, 1.5f, z, "Animator_Punch");
        // The methods are found by name on TAtack and invoked by reflection with no arguments, so
        // any attack type with these three public methods can be used.
        MethodInfo[] methods = { typeof(TAtack).GetMethod("AtackEnemy"), typeof(TAtack).GetMethod("PunchEnemy"), typeof(TAtack).GetMethod("Block") };
        Btn("AttackButton", canvas, () => methods[0].Invoke(atack, null));
        Btn("PunchButton", canvas, () => methods[1].Invoke(atack, null));
        Btn("BlockButton", canvas, () => methods[2].Invoke(atack, null));
        foreach (Component ai in enemies)
        {
            // Each enemy was built before this call, and here it gets this player's transform as
            // its target and the player's sphere collider.
            Set(ai, "_target", player.transform, "_playerTarget", player.GetComponent<SphereCollider>());
        }
    }

    // Made before the player, so that its AI moves before the player's attack in a frame.
    static TAI Enemy<TAI, THP>(string name, GameObject world, float x, float z, params object[] hpFields) where TAI : Component where THP : Component
    {
        GameObject enemy = Obj(name, world, x, 0, z);
        // Layer 8 is the one that the fighter's attack mask of 256 selects.
        enemy.layer = 8;
        TAI ai = Add<TAI>(enemy, "_attackAISounds", new AudioClip("EnemyAttack", 0.5f));
        Add<THP>(enemy, hpFields);
        Add<NavMeshAgent>(enemy, "speed", 1.5f, "stoppingDistance", 1.2f);
        // Adds a solid sphere raised 1.5 and a wider trigger sphere of radius 1 at the object's
        // origin.
        Sphere(enemy, 0.5f, false, 1.5f);
        Sphere(enemy, 1f, true);
        Add<Animator>(Obj(name + "Model", enemy, x, 0, z));
        return ai;
    }

    static void Level1()
    {
        GameObject world = Obj("World"), canvas = Obj("Canvas");
        // WLSystem on the same object reads this EventSystem and, on a win, saves _currLevel 1 as
        // Curr_Status_Level when it is higher than the stored value.
        Add<EventSystem>(world, "_currLevel", 1, "_countWin", 2);
        Add<WLSystem>(world, "_winPanel", Panel("WinPanel", canvas, "You win"), "_losePanel", Panel("LosePanel", canvas, "You lose"));
        // The enemies are built as arguments, so before the player; they start 1.2 and 1.45 ahead
        // of it on z, the first exactly at the agents' 1.2 stopping distance.
        Fighter<HPPlayer, Atack>(world, canvas, 0, Enemy<AI, HPEnemy>("Enemy1", world, 0, 1.2f, "_enemy", true), Enemy<AI, HPEnemy>("Enemy2", world, 0, 1.45f, "_enemy", true));
        Btn("RestartButton", canvas, Add<CanvasUI>(canvas).OnButtonRestart);
    }

    static void Survival()
    {
        GameObject world = Obj("World", tag: "World"), canvas = Obj("Canvas");
        GameObject game = Obj("GamePanel", canvas), pause = Obj("PausePanel", canvas), settings = Obj("SettingsPanel", canvas), end = Panel("EndPanel", canvas, "Game over");
        Add<Survival_System>(world, "_timeText", Txt("TimeText", game), "_killsText", Txt("KillsText", game),
            "_endTimeText", Txt("EndTimeText", end), "_endKillsText", Txt("EndKillsText", end));
        Set(world.GetComponent<PanelScript>(), "_panels", new List<GameObject> { end });
        // Here the player stands at z -1.2, so the enemies start 6.2 and about 9.25 away.
        Fighter<Survival_HP_Player, Survival_Atack>(world, game, -1.2f, Enemy<Survival_AI, AI_HP>("Enemy1", world, 0, 5), Enemy<Survival_AI, AI_HP>("Enemy2", world, 1, 8));
        Survival_UI ui = Add<Survival_UI>(Obj("Survival_UI", canvas), "_musicSlider", Sld("MusicSlider", settings), "_soundSlider", Sld("SoundSlider", settings));
        Set(ui.GetComponent<PanelScript>(), "_panels", new List<GameObject> { game, pause, settings });
        Btn("PauseButton", game, ui.OnButtonPause);
        Btn("ContinueButton", pause, ui.OnButtonContinue);
        Btn("SettingsButton", pause, ui.OnButtonSettings);
        Btn("MenuButton", pause, ui.OnButtonBackToMenu);
        Btn("RestartButton", pause, ui.OnButtonRestart);
        Btn("QuitButton", pause, ui.OnButtonQuit);
        Btn("BackButton", settings, ui.OnButtonBack);
        Btn("MusicButton", settings, ui.OnButtonMusic);
        Btn("SoundButton", settings, ui.OnButtonSound);
    }

    static void Scene01()
    {
        GameObject canvas = Obj("Canvas");
        GameObject player = Obj("Player", tag: "Player");
        GameObject model = Obj("PlayerModel", player);
        Add<Animator>(player);
        Sphere(player, 0.5f);
        Btn("JumpButton", canvas, Add<PlayerControlTPS>(player, "_rotate", model.transform).Jump);
        Add<PickUp>(player);
        Add<CameraControlTPS>(Obj("MainCamera", null, 0, 2.3f, -5, "MainCamera"));
        // Adds the Camera to the MainCamera object made just above, found again by its name.
        Add<Camera>(GameObject.Find("MainCamera"));
        Add<OrbitCamera>(Obj("OrbitCamera", null, 0, 3, -6), "target", player.transform);
        // 1 << 9 = 512 selects only layer 9, the layer of the Wall sphere below.
        Add<CameraCollision>(Obj("FollowCamera", null, 1, 4, -7), "target", player.transform, "DistanceAway", 4f, "DistanceUp", 1f, "CamOcclusion", (LayerMask)(1 << 9));
        Sphere(Obj("Wall", null, 0.55f, 3, -3.4f), 0.5f).gameObject.layer = 9;
        GameObject[] food = { Obj("Apple"), Obj("Bread"), Obj("Milk") };
        foreach (GameObject item in food)
        {
            Sphere(item, 0.5f, true);
            Add<PickableItem>(item);
        }
        Add<Generator>(Obj("Generator"), "_objects", food, "_spawnPoints", new[] { Obj("SpawnPoint1", null, 3, 0, 3), Obj("SpawnPoint2", null, -3, 0, 3), Obj("SpawnPoint3", null, 0, 0, 5) });
        Add<ScoreManager>(Obj("ScoreManager"), "_scoreText", Txt("ScoreText", canvas, "Score: 0"));
        Add<NewTimer>(Obj("NewTimer"), "_timer", Txt("TimerText", canvas), "_loseText", Txt("LoseText", canvas));
        Add<WLSystem>(Obj("WLSystem"), "_winPanel", Panel("WinPanel", canvas, "You win"), "_losePanel", Panel("LosePanel", canvas, "You lose"));
        Add<Lights>(Add<Light>(Obj("Light", null, 0, 5, 0)).gameObject);
        GameObject cheese = Obj("Cheese", tag: "Pick Ups");
        Sphere(cheese, 0.3f, true);
        Add<CheeseRotator>(cheese);
        // Taken out of the engine's object list, so the cheese gets no messages, is not printed by
        // show and is not destroyed at scene loads; CheeseSpawner gets it only as the thing to
        // spawn.
        Engine.Objects.Remove(cheese);
        // whatToSpawn holds the same cheese twice, and cloneSpawn starts as three empty slots, one
        // per cheese point.
        Add<CheeseSpawner>(Obj("CheeseSpawner"), "cheesePosition", new[] { Obj("CheesePoint1", null, 2, 0, -2).transform, Obj("CheesePoint2", null, -2, 0, -2).transform,
            Obj("CheesePoint3", null, 0, 0, -3).transform }, "whatToSpawn", new[] { cheese, cheese }, "cloneSpawn", new GameObject[3]);
    }
}
