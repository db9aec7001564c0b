/*
 * Builds the start menu and the main game scene in code, one builder per scene name, and keeps
 * static references to the screen texts and fields that the host reads each time it prints.
 * Player.Boot calls Register before it loads StartMenu by name. Each builder creates and parents
 * objects, adds components, then sets their serialized fields by name through chained With calls.
 * The main scene wires every controller into one GameController, whose Start calls Clear and so
 * writes the first room's text to the log.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The two scenes the scripts load, built in code as Unity loads them: objects, components and their
/// serialized fields. Keeps the screen's texts and fields of the loaded scene for the host to print.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are assigned only by the builders below. Each stays null until the scene that owns it
    /// is built, and it keeps its last object after another scene loads, so the host checks each
    /// one for null before reading it.
    /// </summary>
    public static TextMeshProUGUI BootText, LogText, RoomName, RifleName, SpareCount;
    public static Transform Rounds;
    public static GameObject Spare;
    /// <summary>
    /// The true ending comes first and the fake one second. The host prints each one once, when it
    /// is active, non-empty and fully typed out, that is, when maxVisibleCharacters reaches the
    /// character count.
    /// </summary>
    public static TextMeshProUGUI[] Endings;
    public static TMP_InputField Answer;

    public static void Register()
    {
        // Each name is paired with the method that builds its scene. The names must match those
        // passed to SceneManager.LoadScene, such as StartMenu in Player.Boot.
        SceneManager.RegisterScene("StartMenu", BuildStartMenu);
        SceneManager.RegisterScene("MainScene", BuildMainScene);
    }

    private static void BuildStartMenu()
    {
        // The boot text and both audio sources sit on the menu object itself, and the StartMenu
        // component receives them through its serialized fields.
        GameObject menu = new GameObject("StartMenu");
        BootText = Text("Boot", menu.transform, "");
        AudioSource boot = menu.AddComponent<AudioSource>();
        boot.clip = World.Clip("boot");
        AudioSource bootLoop = menu.AddComponent<AudioSource>();
        bootLoop.clip = World.Clip("boot loop");
        menu.AddComponent<StartMenu>()
            .With("_bootTMP", BootText)
            .With("_audioSource", boot)
            .With("_bootLoopSounds", bootLoop)
            .With("_animator", menu.AddComponent<Animator>())
            .With("_bootLines", new[]
            {
                "HUNTER BIOS 1.0    %DATE%",
                "Machine: %MACHINENAME%",
                "User: %USERNAME%",
                "Memory check %COUNT100%",
                "Loading the forest... done",
            });
    }

    private static void BuildMainScene()
    {
        GameObject cameraObject = new GameObject("Main Camera");
        Camera camera = cameraObject.AddComponent<Camera>();
        // The transition material is held by BattleTransitions on the camera. GameController's
        // screen transition reads it from there and moves its _Cutoff from 0 to 1 and back.
        BattleTransitions transitions = cameraObject.AddComponent<BattleTransitions>().With("_transitionMaterial", new Material { name = "transition" });
        GameObject backdrop = Child("Backdrop", cameraObject.transform);
        backdrop.AddComponent<Renderer>().material = new Material { mainTexture = new Texture2D(216, 216) };
        backdrop.AddComponent<SetToPixelPerfect>();

        Transform canvas = new GameObject("Canvas").transform;
        LogText = Text("Log", canvas, "");
        TMP_InputField input = Field("Input", canvas, "What do you do?");
        RoomName = Text("Room name", canvas, "");
        Transform compass = Child("Compass", canvas).transform;

        GameObject rifleUI = Child("Rifle", canvas);
        RifleName = Text("Rifle name", rifleUI.transform, "");
        // Every child of Rounds becomes one mark in the host's rifle display: ● for a sprite named
        // full and ○ for any other. Three full rounds and one spent round therefore read as ●●●○.
        Rounds = Child("Rounds", rifleUI.transform).transform;
        Spare = Child("Spare", rifleUI.transform);
        SpareCount = Text("Spare count", Spare.transform, "");
        GameObject prefabs = new GameObject("Prefabs");
        // Deactivating the Prefabs parent keeps the round template out of the active hierarchy.
        // Because the template is not a child of Rounds, it never adds a mark itself.
        prefabs.SetActive(false);
        GameObject round = Child("Round", prefabs.transform);
        // The sprite names matter here. The rifle display compares each sprite name against
        // "full", so renaming that sprite would show every round as empty.
        AmmunitionItem roundTemplate = round.AddComponent<AmmunitionItem>()
            .With("_ammunition", round.AddComponent<Image>())
            .With("_fullAmmunition", new Sprite { name = "full" })
            .With("_emptyAmmunition", new Sprite { name = "empty" });
        HuntingRifleUI huntingRifleUI = rifleUI.AddComponent<HuntingRifleUI>()
            .With("_rifleName", RifleName)
            .With("_ammunationItemTemplate", roundTemplate)
            .With("_ammunitionContainer", Rounds)
            .With("_extraAmmoContainer", Spare)
            .With("_extraAmmoCount", SpareCount);

        GameObject audioObject = new GameObject("Audio");
        // The host prints sounds from the clips each AudioSource has played. This source and the
        // menu's two sources are therefore where clip names reach the output.
        AudioController audioController = audioObject.AddComponent<AudioController>().With("_audioSource", audioObject.AddComponent<AudioSource>());

        GameObject beasts = new GameObject("Beasts");
        // The beast is placed in the deep woods. BeastController reports it only while the current
        // room is that same room.
        Monster monster = Child("Beast", beasts.transform).AddComponent<Monster>().With("_room", World.Woods);
        BeastController beastController = beasts.AddComponent<BeastController>().With("_monster", monster);

        GameObject victory = new GameObject("Victory");
        Endings = new[] { Text("True ending", victory.transform, ""), Text("Fake ending", victory.transform, "") };
        TextTelexEffect trueEnding = Ending(Endings[0], World.TrueEnding);
        TextTelexEffect fakeEnding = Ending(Endings[1], World.FakeEnding);
        // The question contains the highlight tag. The host strips every tag when it writes, so
        // the prompt prints as "? Will you come back or forget?".
        Answer = Field("Answer", victory.transform, "Will you " + World.Highlight + "come back</color> or " + World.Highlight + "forget</color>?");
        victory.AddComponent<VictoryManager>()
            .With("_trueVictoryContainer", trueEnding)
            .With("_fakeVictoryContainer", fakeEnding)
            .With("_inputField", Answer);

        Transform rooms = new GameObject("Rooms").transform;
        // The cabin is an Interior room at z -6 with a yaw of 200. The others are Reference rooms
        // spaced 20 units apart: the clearing at the origin, the edge at z 20, the woods at z 40
        // and the road at x 20.
        AddRoom(rooms, World.Cabin, RoomInstance.Type.Interior, new Vector3(0, 1, -6), 200f);
        // AddRoom returns the room's visuals, not the room instance. The weathervane and the
        // preview therefore hang under the clearing's visuals and are shown and hidden with them.
        GameObject clearing = AddRoom(rooms, World.Clearing, RoomInstance.Type.Reference, new Vector3(0, 1, 0), 0f);
        AddRoom(rooms, World.Edge, RoomInstance.Type.Reference, new Vector3(0, 1, 20), 0f);
        AddRoom(rooms, World.Woods, RoomInstance.Type.Reference, new Vector3(0, 1, 40), 0f);
        AddRoom(rooms, World.Road, RoomInstance.Type.Reference, new Vector3(20, 1, 0), 0f);
        Child("Weathervane", clearing.transform).AddComponent<RotatingObject>().With("_rotationAmount", new Vector3(0, 45, 0));
        PreviewRotator preview = Child("Preview", clearing.transform).AddComponent<PreviewRotator>();
        preview.speed = 30f;
        preview.target0 = Child("Cabin model", preview.transform).transform;

        GameObject game = new GameObject("Game");
        RoomNavigation roomNavigation = game.AddComponent<RoomNavigation>().With("_startingRoom", World.Cabin);
        PlayerController playerController = game.AddComponent<PlayerController>()
            .With("_player", cameraObject.transform)
            .With("_rifleUI", huntingRifleUI);
        TextInput textInput = game.AddComponent<TextInput>().With("_inputField", input);
        game.AddComponent<RoomController>()
            .With("_startingDirection", RoomController.Direction.North)
            .With("_roomName", RoomName)
            .With("_compass", compass);
        // GameController gets every controller, the log text and World.Actions. Typed verbs are
        // looked up in that array.
        game.AddComponent<GameController>()
            .With("_roomNavigation", roomNavigation)
            .With("_playerController", playerController)
            .With("_beastController", beastController)
            .With("_audioController", audioController)
            .With("_camera", camera)
            .With("_textInput", textInput)
            .With("_battleTransitions", transitions)
            .With("_logText", LogText)
            .With("_inputActions", World.Actions);
    }

    private static GameObject Child(string name, Transform parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        return child;
    }

    private static TextMeshProUGUI Text(string name, Transform parent, string text)
    {
        TextMeshProUGUI tmp = Child(name, parent).AddComponent<TextMeshProUGUI>();
        tmp.text = text;
        return tmp;
    }

    private static TMP_InputField Field(string name, Transform parent, string placeholder)
    {
        // The placeholder is built as its own TextMeshProUGUI child. That is the component the
        // host reads when it prints the answer prompt.
        TMP_InputField field = Child(name, parent).AddComponent<TMP_InputField>();
        field.placeholder = Text("Placeholder", field.transform, placeholder);
        return field;
    }

    private static TextTelexEffect Ending(TextMeshProUGUI textMeshPro, string text)
    {
        // Each ending gets its own effect, which shares a newly made "type" clip and holds the
        // ending text. The TextMeshProUGUI itself is created empty.
        return textMeshPro.gameObject.AddComponent<TextTelexEffect>()
            .With("_typeSound", World.Clip("type"))
            .With("_text", text)
            .With("_textMeshPro", textMeshPro);
    }

    /// <summary>
    /// The room's instance, its camera anchor at the position facing yaw, and its visuals, hidden until entered.
    /// </summary>
    private static GameObject AddRoom(Transform parent, Room room, RoomInstance.Type type, Vector3 anchorPosition, float yaw)
    {
        GameObject instance = Child(room.Name, parent);
        Transform anchor = Child("Camera anchor", instance.transform).transform;
        anchor.position = anchorPosition;
        // Only yaw is set, so every anchor stays level, and a yaw of 0 faces along +z.
        anchor.rotation = Quaternion.Euler(new Vector3(0, yaw, 0));
        GameObject visuals = Child("Visuals", instance.transform);
        visuals.SetActive(false);
        // The instance is linked to its asset by room.Key, the same key the Room asset carries.
        instance.AddComponent<RoomInstance>()
            .With("_key", room.Key)
            .With("_roomType", type)
            .With("_cameraAnchor", anchor)
            .With("_visuals", visuals);
        return visuals;
    }
}
