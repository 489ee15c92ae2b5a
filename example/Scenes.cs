/*
 * Builds each scene's objects in code, the way a scene file would lay them out. Register gives the
 * engine one builder per scene name. Build empties the shared object list and runs that builder.
 * Obj creates and records each object, and Add attaches a component and sets its fields from
 * name/value pairs. Find and All read that list for the host's commands.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FG_EnemyAI;
using FG_Graphics;
using Ouroboros;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// The scenes that the game loads by name, built as their scene files would hold them.
/// </summary>
public static class Scenes
{
    // Assets outlive the scenes.
    public static readonly AudioMixer Mixer = new AudioMixer();
    /// <summary>
    /// One clip is shared by every gun in every scene. It is created once, when Scenes is first
    /// used.
    /// </summary>
    static readonly AudioClip BeamSound = Clip("Beam", 0.5f);
    /// <summary>
    /// Holds only the current scene's objects, in creation order. Find returns the first match by
    /// name, so in LevelBoss "ChargeBar" finds the outer inactive object, not its child that holds
    /// the Image.
    /// </summary>
    static readonly List<GameObject> objects = new List<GameObject>();

    /// <summary>
    /// The named object of the current scene, active or not.
    /// </summary>
    public static GameObject Find(string name) => objects.First(go => go.name == name);

    public static IEnumerable<GameObject> All => objects;

    public static void Register()
    {
        // Each load runs its builder again, so reloading a scene gives fresh objects and fresh
        // component state.
        Engine.AddScene("MainMenu", () => Build(BuildMainMenu));
        Engine.AddScene("LevelBoss", () => Build(BuildLevelBoss));
        Engine.AddScene("BossFight", () => Build(BuildBossFight));
    }

    static void Build(System.Action build)
    {
        // Clearing first keeps Find and click from reaching objects of the previous scene.
        objects.Clear();
        build();
    }

    static void BuildMainMenu()
    {
        var menu = Obj("MainMenu");
        var settings = Obj("Settings");
        Add<MainMenu>(menu, "settingsMenu", settings, "mainMenu", Obj("Menu"));
        Add<AudioSettings>(settings, "mixer", Mixer,
            "musicVolumeSlider", Add<Slider>(Obj("MusicSlider", parent: settings)),
            "sfxVolumeSlider", Add<Slider>(Obj("SfxSlider", parent: settings)));
        // A single slider feeds ControlsSettings' masterSlider field.
        Add<ControlsSettings>(settings, "masterSlider", Add<Slider>(Obj("SensitivitySlider", parent: settings)));
        // The dropdown offers three resolutions, in this order: 1280x720, 1600x900, 1920x1080.
        Add<GraphicsSettings>(settings,
            "resolutionDropdown", Add<TMP_Dropdown>(Obj("ResolutionDropdown", parent: settings)),
            "fpsDropdown", Add<TMP_Dropdown>(Obj("FpsDropdown", parent: settings)),
            "resolutions", new[] { Size(1280, 720), Size(1600, 900), Size(1920, 1080) });

        var music = Obj("MusicManager");
        Add<MusicManager>(music, "musicClips", new[] { Clip("Theme", 1), Clip("Lullaby", 1) }, "musicSource", Add<AudioSource>(music));

        var placeholder = Add<TMP_Dropdown>(Obj("DropdownWithPlaceholder"));
        // Set after the component is added, so this dropdown starts at -1 while the other keeps
        // its default value.
        placeholder.value = -1;
        Add<DropdownSample>(Obj("DropdownSample"), "text", Add<TextMeshProUGUI>(Obj("DropdownText")),
            "dropdownWithoutPlaceholder", Add<TMP_Dropdown>(Obj("DropdownWithoutPlaceholder")),
            "dropdownWithPlaceholder", placeholder);
    }

    static void BuildLevelBoss()
    {
        // A centre of -0.5 with a height of 1 puts the ground's top at y = 0. The Ground layer
        // matches the player's groundMask.
        Add<BoxCollider>(Obj("Ground", V(0, -0.5f, 0), layer: "Ground"), "size", V(200, 1, 200));

        // At y = 1 with a 2-high box, the player spans 0 to 2 and rests on the ground. The
        // GroundCheck offset of -1 puts it at the box's bottom.
        var player = Obj("Player", V(0, 1, 0));
        player.tag = "Player";
        // One InputHandler per player is passed to movement, both guns, the dialogue and pausing,
        // so they all read the same input.
        var input = Add<InputHandler>(player);
        Add<BoxCollider>(player, "size", V(1, 2, 1));
        Add<PlayerMovement>(player, "rb", Add<Rigidbody>(player), "jumpForce", 5f,
            "groundCheck", Obj("GroundCheck", V(0, -1, 0), player).transform, "groundMask", (LayerMask)LayerMask.GetMask("Ground"),
            "walkSpeed", 5f, "sprintSpeed", 10f, "interpolation", 0.1f, "input", input);
        var cam = Obj("Camera", V(0, 0.6f, 0), player);
        Add<MouseLook>(cam);
        var crosshair = Obj("Crosshair", V(0, 0, 0.6f), cam).transform;
        // The guns start inactive under the camera, and GunPickup is given them as the object to
        // activate.
        var guns = Obj("Guns", parent: cam, active: false);
        var slowGun = Gun("SlowGun", guns, GunMode.Slowdown, crosshair, input);
        var speedGun = Gun("SpeedGun", guns, GunMode.Speedup, crosshair, input);
        // The two guns refer to each other, so these links are set only after both exist.
        slowGun._fastBeam = speedGun;
        speedGun._slowBeam = slowGun;

        var chargeBar = Obj("ChargeBar", active: false);
        Add<Image>(Obj("ChargeBar", parent: chargeBar));
        var pickup = Trigger("GunPickup", V(0, 1, 4), V(3, 2, 3));
        var gun = Obj("Gun", V(0, 0.5f, 0), pickup);
        Add<GunRotate>(gun, "rotationSpeed", 90f);
        Add<GunPickup>(pickup, "objectToPickup", gun, "objectToActivate", guns,
            "pickupInfoPanel", Obj("PickupPrompt", active: false), "chargeBar", chargeBar);

        // The platform, fan and spinning thing sit on the Beam layer, which every gun's
        // beamLayerMask includes. Their kinematic rigidbodies are moved by script rather than by
        // physics.
        var platform = Solid("Platform", V(0, 1.5f, 12), V(2, 1, 2), "Beam");
        Add<Rigidbody>(platform, "isKinematic", true);
        // Point1 is the platform's starting position, so it travels along z between 12 and 20.
        Add<PlatformMoveController>(platform, "point1", Obj("Point1", V(0, 1.5f, 12)).transform,
            "point2", Obj("Point2", V(0, 1.5f, 20)).transform, "speed", 0.05f);
        var fan = Solid("Fan", V(6, 2, 10), V(2, 2, 0.5f), "Beam");
        Add<FanSpin>(fan, "speed", 1f, "speedMultiplier", 90f, "rb", Add<Rigidbody>(fan, "isKinematic", true));
        var spinning = Solid("SpinningThing", V(-6, 2, 10), V(1, 2, 2), "Beam");
        Add<SpiningThing>(spinning, "speed", 1f, "speedMultiplier", 90f, "rb", Add<Rigidbody>(spinning, "isKinematic", true));

        var boingSound = Obj("BoingSound");
        // The bounce sound's AudioSource lives on its own object, separate from the pad.
        Add<Boing>(Solid("BoingPad", V(6, 0.25f, 0), V(2, 0.5f, 2)), "boingSound", Add<AudioSource>(boingSound, "clip", Clip("Boing", 0.5f)));

        var npc = Trigger("NPC", V(-6, 1, 0), V(3, 2, 3));
        var dialoguePanel = Obj("DialoguePanel", active: false);
        Add<DialogueSystem>(npc, "dialoguePanel", dialoguePanel, "dialogueText", Add<TextMeshProUGUI>(Obj("DialogueText", parent: dialoguePanel)),
            "dialogue", new Dialogue { sentences = new[] { "Hi!", "Take the guns." } },
            "audioSource", Add<AudioSource>(npc), "npcClip", Clip("NpcHello", 0.5f), "input", input);

        Add<CutScene1>(Trigger("CutsceneZone", V(-12, 1, 0), V(2, 2, 2)), "cutscene", Obj("Cutscene1", active: false), "player", player);
        Add<TunnelObstacle>(Trigger("TunnelObstacle", V(12, 5, 0), V(2, 2, 2)), "force", 500f, "dir", V(0, 0, 1));
        // The Death trigger is 200 wide at y = -20, so it catches a fall from anywhere off the
        // 200-wide ground.
        Add<Death>(Trigger("Death", V(0, -20, 0), V(200, 2, 200)), "fledMenu", Obj("FledMenu", active: false));
        Add<Rotator>(Obj("Rotator", V(0, 5, 30)), "angularSpeed", V(0, 45, 0));
        Pause(input);
        Add<loaderToBoss>(Trigger("LoaderToBoss", V(0, 1, -8), V(4, 2, 2)));
    }

    static void BuildBossFight()
    {
        var player = Obj("Player", V(0, 1, 0));
        player.tag = "Player";
        var input = Add<InputHandler>(player);
        // In this scene the player moves by TunnelMovement on a CharacterController instead of
        // PlayerMovement, heading along +z. triggered starts true.
        var tunnel = Add<TunnelMovement>(player, "controller", Add<CharacterController>(player), "dir", V(0, 0, 0.1f), "triggered", true);
        var cam = Obj("Camera", V(0, 0.6f, 0), player);
        Add<MouseLook>(cam);
        var crosshair = Obj("Crosshair", V(0, 0, 0.6f), cam).transform;
        Gun("MergedGun", cam, GunMode.Merged, crosshair, input);
        // Here the outer ChargeBar is active, unlike in LevelBoss.
        Add<Image>(Obj("ChargeBar", parent: Obj("ChargeBar")));

        var boss = Solid("Boss", V(0, 1.6f, 50), V(4, 4, 4), "Boss");
        // The four move points lie at z = 55, 60, 65 and 70, beyond the boss at z = 50. The
        // crosshair doubles as slowGunShootPoint.
        var ai = Add<BossAI>(boss, "player", player.transform, "counter", 20f, "bossfightLost", Obj("LostPanel", active: false),
            "slowGunShootPoint", crosshair, "_tunnel", tunnel,
            "pointsToMove", new[] { 55, 60, 65, 70 }.Select(z => Obj("BossPoint", V(0, 1.6f, z)).transform).ToArray(),
            "pressFToKill", Obj("PressF", active: false), "_explosion", Add<ParticleSystem>(boss), "win", Obj("WinPanel", active: false));
        var healthBar = Obj("HealthBar");
        // The health bar needs the AI and the AI needs the health bar, so the AI's field is set
        // after both exist.
        ai._healthBar = Add<EnemyHealthBar>(healthBar, "healthBar", Add<Image>(healthBar), "ai", ai);
        var projectile = Solid("BossProjectile", V(3, 2, 30), V(0.5f, 0.5f, 0.5f), "Beam");
        Add<BossProjectile>(projectile, "rb", Add<Rigidbody>(projectile, "useGravity", false));

        var cutsceneTrigger = Trigger("BossCutscene", V(0, 1, 0), V(4, 4, 4));
        var cutscene = new PlayableAsset();
        var controller = Add<BossCutsceneController>(cutsceneTrigger, "director", Add<PlayableDirector>(cutsceneTrigger),
            "bossCutscene", cutscene, "pen", Obj("Pen"), "bossPen", Obj("BossPen", active: false),
            "source", Add<AudioSource>(cutsceneTrigger), "clip", Clip("BossSeba", 1), "viiClip", Clip("Vii", 1),
            "player", player, "cam", Obj("CutsceneCamera"));
        // The signals name the controller's methods, so they can only be added once the controller
        // exists. They are added in time order: 0.5, 0.8, 1.4, then 2 s.
        cutscene.signals.Add((0.5f, controller.ChangePen));
        cutscene.signals.Add((0.8f, controller.PlayBossSebaSound));
        cutscene.signals.Add((1.4f, controller.PlayViiSound));
        cutscene.signals.Add((2f, controller.PostCutscene));
        Pause(input);
    }

    /// <summary>
    /// Each gun gets an inactive beam child 5 units ahead of it. Its shoot point is the shared
    /// crosshair, not the gun itself.
    /// </summary>
    static GunController Gun(string name, GameObject parent, GunMode mode, Transform shootPoint, InputHandler input)
    {
        var gun = Obj(name, parent: parent);
        var beam = Obj(name + "Beam", V(0, 0, 5), gun, false);
        return Add<GunController>(gun, "gunMode", mode, "shootPoint", shootPoint, "input", input,
            "beam", beam, "beamRenderer", Add<MeshRenderer>(beam), "beamRange", 100f,
            "beamLayerMask", (LayerMask)LayerMask.GetMask("Beam"), "source", Add<AudioSource>(gun), "beamSound", BeamSound);
    }

    /// <summary>
    /// Both gameplay scenes build their PauseManager here, with a hidden pause panel and the
    /// player's input.
    /// </summary>
    static void Pause(InputHandler input) =>
        Add<PauseManager>(Obj("PauseManager"), "pausePanel", Obj("PausePanel", active: false), "input", input);

    /// <summary>
    /// A trigger box detects overlaps without blocking, for pickups, zones and the NPC.
    /// </summary>
    static GameObject Trigger(string name, Vector3 position, Vector3 size)
    {
        var go = Obj(name, position);
        Add<BoxCollider>(go, "size", size, "isTrigger", true);
        return go;
    }

    /// <summary>
    /// A solid box blocks; the layer is left at the default unless one is named.
    /// </summary>
    static GameObject Solid(string name, Vector3 position, Vector3 size, string layer = null)
    {
        var go = Obj(name, position, layer: layer);
        Add<BoxCollider>(go, "size", size);
        return go;
    }

    // Position is local to the parent.
    static GameObject Obj(string name, Vector3 position = default, GameObject parent = null, bool active = true, string layer = null)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.transform.parent = parent?.transform;
        // Objects built inactive here, such as panels and beams, stay hidden until a script or a
        // "show" command activates them.
        go.SetActive(active);
        if (layer != null)
            go.layer = LayerMask.NameToLayer(layer);
        objects.Add(go);
        return go;
    }

    // Sets serialized fields by name, as a scene file does.
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        // The fields arrive as name/value pairs, e.g. "speed", 1f. Private fields are included. A
        // misspelt name makes GetField return null and throws, and an odd count throws on the
        // missing value.
        T component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(component, fields[i + 1]);
        return component;
    }

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    /// <summary>
    /// Written out in full because both UnityEngine and FG_Graphics declare a Resolution type.
    /// </summary>
    static FG_Graphics.Resolution Size(int width, int height) => new FG_Graphics.Resolution { width = width, height = height };
    /// <summary>
    /// Mono audio at 44100 samples per second, so a 0.5 s clip holds 22050 samples.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
}
