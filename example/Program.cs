// The start: does the Unity engine's part for one level; each line of input is one frame of 0.02 s.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using static UnityEngine.Object;

// Set by Application.quitting, so the QuitGame frame still prints its status, and the loop stops
// before reading another line.
bool quit = false;
Application.quitting += () => quit = true;
Level.Load();
for (string line; !quit && (line = Console.ReadLine()) != null;) Console.WriteLine(Level.Frame(line));

/// <summary>
/// Runs the engine's side of the level: it builds the objects, feeds input, sends the scripts'
/// messages in engine order and moves bodies and triggers itself. All state is static and lasts
/// until the next Load.
/// </summary>
public static class Level
{
    public static PlayerController player;
    public static SettingsScreen settings;
    public static AudioMixer mixer;
    /// <summary>
    /// GameObjects that have already had Start. Load clears it so that the new objects get their
    /// own Start.
    /// </summary>
    static readonly HashSet<GameObject> started = new();
    /// <summary>
    /// For each trigger, the colliders it overlapped at the last Step, so that enter can be told
    /// from exit.
    /// </summary>
    static readonly Dictionary<BoxCollider2D, Collider2D[]> touching = new();
    /// <summary>
    /// Set when any script calls SceneManager.LoadScene. Frame then reloads this level, whatever
    /// scene name was asked for.
    /// </summary>
    static bool loading;

    static Level()
    {
        SceneManager.loading += sceneName => loading = true;
        // The mouse starts at the screen centre, which ScreenToWorldPoint maps to the camera
        // position. Because this is set in the static constructor, Load does not reset it.
        Input.mousePosition = new Vector3(960, 540);
    }

    static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y);
        g.SetActive(active);
        return g;
    }

    static BoxCollider2D Trigger(Component c, float width, float height)
    {
        var area = c.GetComponent<BoxCollider2D>() ?? c.gameObject.AddComponent<BoxCollider2D>();
        area.size = new Vector2(width, height);
        area.isTrigger = true;
        return area;
    }

    // the level as its scene would build it, every Inspector field filled
    public static void Load()
    {
        // Every GameObject has a Transform, so this destroys all of them, inactive ones too.
        // PlayerPrefs are left as they are.
        foreach (var t in FindObjectsOfType<Transform>(true)) Destroy(t.gameObject);
        started.Clear();
        touching.Clear();
        loading = false;
        // A fresh mixer on each load, so any value set on the old one is lost.
        mixer = new AudioMixer();
        player = Make("Player", 0, 0.5f, "Player").AddComponent<PlayerController>();
        player.gameObject.layer = 6;
        player.Audio = player.gameObject.AddComponent<AudioSource>();
        player.puffs = Make("Puffs").AddComponent<ParticleSystem>();
        player.landing = Make("Landing").AddComponent<ParticleSystem>();
        var eye = Make("Eye");
        eye.AddComponent<Animator>();
        eye.AddComponent<Eyeanimator>().player = player.gameObject;
        var follow = Make("Main Camera", 0, 0, "MainCamera").AddComponent<CameraFollow>();
        follow.gameObject.AddComponent<Camera>();
        follow.player = player.transform;
        follow.cameraOffset = new Vector3(0, 0, -10);

        Make("Ground", 0, -0.5f).AddComponent<BoxCollider2D>().size = new Vector2(12, 1);
        var crate = Make("Crate", -1.5f, 0.5f, "Movable");
        crate.layer = 7;
        crate.AddComponent<Rigidbody2D>();
        crate.AddComponent<BoxCollider2D>();
        var duck = Make("Duck", 2.5f, 0.25f, "Duck").AddComponent<Duckie>();
        duck.gameObject.AddComponent<Rigidbody2D>();
        duck.gameObject.AddComponent<AudioSource>();
        duck.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        var house = Make("House", -4, 1.5f).AddComponent<Inside>();
        house.area = Trigger(house, 3, 3);
        var pit = Make("Pit", 9, -5).AddComponent<Respawnpoint>();
        Trigger(pit, 6, 2);
        pit.checkpoint = Make("Checkpoint", 0, 0.5f).transform;
        var popup = Make("Tutorial Trigger", 4, 1).AddComponent<Tutorialpopup>();
        Trigger(popup, 1, 2);
        // Inactive, so GameObject.Find and Status do not see it until a script shows it.
        popup.Tutorial = Make("Tutorial", active: false);
        var sign = Make("Sign", -1, 1).AddComponent<Interactables>();
        sign.message = "Stand still, then drag.";
        Make("AudioManager").AddComponent<AudioManager>().audioMixer = mixer;

        // Both menus start inactive, so they get no Start or Update. The words Frame sends to
        // every object still reach them.
        var menu = Make("Main Menu", active: false).AddComponent<MainMenuFunctonality>();
        settings = Make("Settings", active: false).AddComponent<SettingsScreen>();
        var s = settings;
        s.theMixer = mixer;
        (s.fullScreenToggle, s.vsyncToggle) = (new Toggle(), new Toggle());
        (s.masterSlider, s.musicSlider, s.sfxSlider) = (new Slider(), new Slider(), new Slider());
        (s.mastLabel, s.musicLabel, s.sfxLabel) = (new TMP_Text(), new TMP_Text(), new TMP_Text());
        var pause = Make("PauseMenu").AddComponent<PauseMenu>();
        pause.pauseMenuUI = Make("Pause Menu UI", active: false);
        pause.mainMenu = menu.gameObject;
        pause.settingsMenu = menu.settingsScreen = s.gameObject;
        menu.firstLevel = "Level1";
        menu.pauseMenu = pause;
    }

    /// <summary>
    /// With once, an object gets the message only the first time. started.Add runs only after the
    /// active check, so an object made active later gets Start on its first active frame.
    /// </summary>
    static void Send(string methodName, bool once = false, bool inactive = false)
    {
        foreach (var t in FindObjectsOfType<Transform>(inactive))
        {
            // The bool test skips objects destroyed earlier in this same pass.
            if (t && (inactive || t.gameObject.activeSelf) && (!once || started.Add(t.gameObject))) t.gameObject.SendMessage(methodName);
        }
    }

    // one frame: input (what played last frame has ended), Start, Update, FixedUpdate, physics, the Eye's clip event; returns the status line
    public static string Frame(string line)
    {
        // The first word picks the input. An empty line gives no input and just advances one
        // frame.
        var w = line.Split(' ');
        var s = settings;
        Input.horizontal = w[0] == "right" ? 1 : w[0] == "left" ? -1 : 0;
        Input.jump = w[0] == "jump";
        Input.escape = w[0] == "esc";
        Input.mouseDown = w[0] == "click";
        Input.mouseUp = w[0] == "release";
        foreach (var a in FindObjectsOfType<AudioSource>()) a.isPlaying = false;
        foreach (var p in FindObjectsOfType<ParticleSystem>()) p.isPlaying = false;
        switch (w[0])
        {
            // Screen pixels, at 108 to a unit from (960,540): "click 1068 540" lands one unit
            // right of the camera.
            case "click": case "move": Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2])); break;
            case "master": s.masterSlider.value = float.Parse(w[1]); s.SetMasterVolume(); break;
            case "music": s.musicSlider.value = float.Parse(w[1]); s.SetMusicVolume(); break;
            case "sfx": s.sfxSlider.value = float.Parse(w[1]); s.SetSFXVolume(); break;
            case "fullscreen": s.fullScreenToggle.isOn = !s.fullScreenToggle.isOn; break;
            case "vsync": s.vsyncToggle.isOn = !s.vsyncToggle.isOn; break;
            // Any other word, such as a button method like Resume, is sent to every object,
            // inactive ones included, before Start and Update.
            default: Send(w[0], inactive: true); break;
        }
        // While paused, timeScale is 0, so deltaTime is 0 and physics is skipped. Update still
        // runs, so escape can resume.
        Time.deltaTime = 0.02f * Time.timeScale;
        Send("Start", true);
        Send("Update");
        if (Time.timeScale > 0)
        {
            Send("FixedUpdate");
            Step();
        }
        var eye = GameObject.Find("Eye").GetComponent<Animator>();
        // Sent on every frame that Standing stays true, in place of the clip's event.
        if (eye.GetBool("Standing")) eye.gameObject.SendMessage("Eyeopened");
        var status = Status(eye);
        // Reloading after the status means the returned line still shows the old level. The next
        // frame runs the new one.
        if (loading) Load();
        return status;
    }

    // bodies move by their velocity on unfrozen axes; triggers hear who starts and stops overlapping them
    static void Step()
    {
        // Moves by a fixed 0.02 s with no gravity or collision. At velocity (-10,0) a body moves
        // 0.2 per frame, so three frames put it at x=-0.6.
        foreach (var body in FindObjectsOfType<Rigidbody2D>())
        {
            var frozen = body.constraints;
            float x = frozen.HasFlag(RigidbodyConstraints2D.FreezePositionX) ? 0 : body.velocity.x;
            float y = frozen.HasFlag(RigidbodyConstraints2D.FreezePositionY) ? 0 : body.velocity.y;
            body.transform.position += new Vector3(x, y) * 0.02f;
        }
        foreach (var trigger in FindObjectsOfType<BoxCollider2D>().Where(c => c.isTrigger))
        {
            // Every active collider inside the trigger's box counts, other triggers included,
            // except the trigger itself.
            var now = Physics2D.OverlapBoxAll(trigger.transform.position, trigger.size, 0).Where(c => c != trigger).ToArray();
            // On a trigger's first Step, before is empty, so anything already overlapping gets
            // OnTriggerEnter2D then.
            var before = touching.GetValueOrDefault(trigger, new Collider2D[0]);
            touching[trigger] = now;
            // Enters go before exits. A collider that was destroyed or made inactive drops out of
            // now and gets an exit.
            foreach (var c in now.Except(before)) trigger.gameObject.SendMessage("OnTriggerEnter2D", c);
            foreach (var c in before.Except(now)) trigger.gameObject.SendMessage("OnTriggerExit2D", c);
        }
    }

    static string Status(Animator eye)
    {
        var pc = player;
        var crate = GameObject.Find("Crate");
        var camera = Camera.main;
        // A name is listed if either the player's or the Eye's animator has it set, and names keep
        // this fixed order.
        var bools = new[] { "IsMoving", "IsJumping", "IsFalling", "Standing" }.Where(b => pc.animator.GetBool(b) || eye.GetBool(b));
        // Find sees only active objects, so this lists which of these are showing.
        var shown = new[] { "Tutorial", "Main Menu", "Settings", "Pause Menu UI", "Sign" }.Where(n => GameObject.Find(n) != null);
        // Only sources and particle systems started this frame, because Frame clears isPlaying
        // first.
        var played = FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.gameObject.name)
            .Concat(FindObjectsOfType<ParticleSystem>().Where(p => p.isPlaying).Select(p => p.gameObject.name));
        float Volume(string name) => mixer.GetFloat(name, out var value) ? value : 0;
        return $"pos={pc.transform.position} vel={pc.rb2d.velocity} grounded={pc.isgrounded} flipX={pc.sr.flipX} anim={string.Join(",", bools)}"
            + $" eyeopen={pc.eyeopen} cursor={Cursor.visible} selected={(pc.selectedObject ? pc.selectedObject.name : "")}"
            + $" crate={crate.transform.position} layer={crate.layer} camera={camera.transform.position} mask={camera.cullingMask}"
            + $" timeScale={Time.timeScale} shown={string.Join(",", shown)} played={string.Join(",", played)}"
            + $" volumes={Volume("Master_vol")},{Volume("Music_vol")},{Volume("SFX_vol")}"
            + $" labels={settings.mastLabel.text},{settings.musicLabel.text},{settings.sfxLabel.text}"
            + $" fullScreen={Screen.fullScreen} vSyncCount={QualitySettings.vSyncCount}";
    }
}
