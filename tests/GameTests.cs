using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one loaded scene, so the games are played one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game played by typed lines from the start of the console program.
/// </summary>
public class GameTests
{
    private readonly StringWriter _output = new StringWriter();
    private readonly Player _player;
    /// <summary>
    /// Set by the first Play, so the boot, and the key that passes it, happen once per test.
    /// </summary>
    private bool _playing;

    public GameTests()
    {
        _player = new Player(_output);
    }

    private static GameController Game => Singleton<GameController>.Instance;
    private static RoomController Rooms => Singleton<RoomController>.Instance;

    /// <summary>
    /// Boots, passes the boot screen with a key and types the lines; returns what they printed.
    /// </summary>
    private string Play(params string[] lines)
    {
        if (!_playing)
        {
            _playing = true;
            _player.Boot();
            _player.Type("");
        }
        // Only what these lines print is returned; earlier output is cut off.
        int start = _output.ToString().Length;
        foreach (string line in lines)
        {
            _player.Type(line);
        }
        return _output.ToString().Substring(start);
    }

    /// <summary>
    /// q and -q are the same rotation, hence the absolute dot product; 0.9999 allows for float
    /// error.
    /// </summary>
    private static bool Same(Quaternion a, Quaternion b) => Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.9999f;

    private static bool Near(Vector3 a, Vector3 b) => (a - b).magnitude < 0.001f;

    /// <summary>
    /// Single throws when no child, or more than one, has the name.
    /// </summary>
    private static Transform Child(Transform parent, string name) => parent.Cast<Transform>().Single(child => child.gameObject.name == name);

    [Fact]
    public void BootScreenShowsItsLinesOneByOneThenAKeyLoadsTheGame()
    {
        _player.Boot(0.3f);
        Assert.Single(Scenes.BootText.text.Split('\n'), line => line != "");
        _player.Run(0.5f);
        Assert.Equal(2, Scenes.BootText.text.Split('\n').Count(line => line != ""));

        _player.Run(Player.SecondsPerLine);
        string boot = _output.ToString();
        Assert.Contains(DateTime.Now.ToString("yyyy/MM/dd"), boot);
        Assert.Contains("Machine: " + Environment.MachineName, boot);
        Assert.Contains("User: " + Environment.UserName, boot);
        Assert.Contains("Memory check 100%", boot);
        // Allows zero to three dots, whichever the prompt shows at this moment.
        Assert.Matches(@"\n\nPlease press any key\.{0,3}$", Scenes.BootText.text);

        Input.Press(0);
        _player.Run(1f);
        Assert.True(Scenes.BootText != null, "a click passes the boot screen");
        _player.Type("");
        Assert.True(Scenes.BootText == null && Scenes.LogText != null);
    }

    [Fact]
    public void NewGameShowsTheStartingRoomWithEmptyBagAndRifleDisplay()
    {
        Play();
        string output = _output.ToString();
        Assert.Contains("== Cabin ==\n" + World.Cabin.Description + "\nA gun cabinet stands against the wall.", output);
        Assert.Contains("The door leads out to the clearing.", output);
        Assert.Equal(Rooms.CurrentRoomInstance.CameraAnchor.position, Game.Camera.transform.position);
        Assert.Empty(Game.PlayerController.Inventory);
        Assert.Equal("", Player.RifleDisplay());
    }

    [Fact]
    public void TypedLinesAreLowerCasedEchoedAndPickTheActionByTheFirstKeptWord()
    {
        // "The" is dropped, and examine leads; the line is echoed lower-cased. An unknown verb is
        // only echoed.
        string output = Play("The EXAMINE this", "dance that");
        Assert.Contains("the examine this\n" + World.Cabin.Description, output);
        Assert.EndsWith("dance that", Scenes.LogText.text);
        string log = Scenes.LogText.text;
        // An empty line adds nothing to the log.
        Play("");
        Assert.Equal(log, Scenes.LogText.text);
        foreach (InputActionTypes type in Enum.GetValues<InputActionTypes>().Where(t => t != InputActionTypes.Count))
        {
            Assert.Equal(type, Game.GetActionByVerb(type.ToString().ToLower()).ActionType);
        }
    }

    [Fact]
    public void ExamineShowsRoomOrThingTextsAndResponses()
    {
        string output = Play("examine cabinet", "take rifle", "examine hunting rifle", "examine box", "examine dragon");
        Assert.Contains("You open the cabinet.\nYou notice a hunting rifle on the ground next to you.", output);
        Assert.Contains("examine hunting rifle\nAn old bolt-action rifle.", output);
        // The box has no examine interaction. The message uses its name, not the noun typed.
        Assert.Contains("You can't examine box of cartridges.", output);
        Assert.Contains("There is no dragon.", output);
    }

    [Fact]
    public void GoLeadsThroughAnExitOrSaysThereIsNoPath()
    {
        string output = Play("go out", "go up");
        Assert.Contains("You head to the out\n" + World.Clearing.Description, output);
        Assert.Same(World.Clearing, Game.RoomNavigation.CurrentRoom);
        Assert.Equal("Clearing", Scenes.RoomName.text);
        Assert.Contains("There is no path to the up", output);
    }

    [Fact]
    public void InventoryListsTheBag()
    {
        string output = Play("inventory", "take whistle", "inventory");
        Assert.Contains("Your bagpack is empty.", output);
        Assert.Contains("You look in your bagpack, inside you have:\nwhistle", output);
    }

    [Fact]
    public void TakeMovesAThingFromTheRoomIntoTheBag()
    {
        string output = Play("take whistle", "take whistle", "take", "take cabinet");
        Assert.Contains("You hang the whistle around your neck.", output);
        Assert.EndsWith("What do you want to take?\ntake cabinet\n", output);
        Assert.DoesNotContain(World.Cabin.InteractableObjects, thing => thing.Name == "whistle");
        Assert.Contains(Game.PlayerController.Inventory, thing => thing.Name == "whistle");
        Assert.Contains("There is no whistle here to take.", output);
        Assert.Contains("What do you want to take?", output);
    }

    [Fact]
    public void UseRunsTheBagThingsUseTextAndResponses()
    {
        string output = Play("use whistle", "take whistle", "use whistle", "take photo", "use photo", "go out", "take shovel", "use shovel");
        // Use needs the thing in the bag. The photo in the bag has no use interaction.
        Assert.Contains("You don't have whistle in your bagpack.", output);
        Assert.Contains("You blow the whistle. Far away, your dog barks.\nYou have a strange feeling in your guts, something have changed. Somewhere.\n(sound: whistle)", output);
        Assert.Contains(World.Road.InteractableObjects, thing => thing.Name == "spare cartridges");
        Assert.Contains("You can't use photo.", output);
        Assert.Contains("use shovel\nNothing happened.", output);
    }

    [Fact]
    public void EnterAtTheForestEdgeLosesThePlayerInTheWoods()
    {
        // Enter anywhere but the forest edge only echoes the line.
        Assert.EndsWith("enter\n", Play("enter"));
        string output = Play("go out", "go north", "enter");
        Assert.Contains("lost in the woods", output);
        Assert.Contains(World.Woods.Description, output);
        Assert.Same(World.Woods, Game.RoomNavigation.CurrentRoom);
    }

    [Fact]
    public void ReloadMovesSpareRoundsIntoTheMagazine()
    {
        // A reload with the magazine already full plays no sound.
        Assert.DoesNotContain("(sound: reload)", Play("examine cabinet", "take rifle", "take cartridges", "reload"));
        // Two shots leave one round. The reload fills the three-round magazine from four spares,
        // leaving two: ●●● x2.
        string output = Play("use rifle", "use rifle", "reload");
        Assert.EndsWith("reload\n(sound: reload)\n[hunting rifle ●●● x2]\n", output);
    }

    [Fact]
    public void HelpShowsTheHelpText()
    {
        Assert.Contains("help\nType what you want to do:", Play("help"));
    }

    [Fact]
    public void EscapeFromTheRoadGivesTheFakeEnding()
    {
        // Escape anywhere but the road only echoes the line.
        Assert.EndsWith("escape\n", Play("escape"));
        string output = Play("go out", "go east", "escape");
        Assert.Contains(World.FakeEnding + "\n? Will you come back or forget?", output);
    }

    [Fact]
    public void DigWithAShovelGivesTheThingsDigResponsesOnce()
    {
        // Digging needs the shovel in the bag. The second dig of the mound prints only its echo,
        // so just one trap appears.
        string output = Play("go out", "dig mound", "take shovel", "dig", "dig tree", "dig mound", "dig mound");
        Assert.Contains("You don't have a shovel.", output);
        Assert.Contains("What do you want to dig?", output);
        Assert.Contains("There is no tree here.", output);
        Assert.EndsWith("dig mound\nYou notice a trap on the ground next to you.\ndig mound\n", output);
        Assert.Single(World.Clearing.InteractableObjects, thing => thing is Trap);
    }

    [Fact]
    public void RunTakesARandomExit()
    {
        string output = Play("go out", "run");
        Assert.Contains("This is too much, you decide to run aimlessly.", output);
        // Run picks a random exit, so only the destination being one of the clearing's exits is
        // checked.
        Assert.Contains(World.Clearing.Exits, exit => exit.Room == Game.RoomNavigation.CurrentRoom);
    }

    [Fact]
    public void RifleDisplayFollowsPickupsShotsAndReloads()
    {
        Play("examine cabinet", "take rifle");
        Assert.Equal("hunting rifle ●●●", Player.RifleDisplay());
        // ● is a loaded round, ○ an empty one, and x the spare count. Four spares after one shot
        // give x4, and the reload moves one in, leaving x3.
        Play("take cartridges", "use rifle");
        Assert.Equal("hunting rifle ●●○ x4", Player.RifleDisplay());
        Play("reload");
        Assert.Equal("hunting rifle ●●● x3", Player.RifleDisplay());
    }

    [Fact]
    public void ShotWithAnEmptyRifleOnlyClicks()
    {
        // Three shots empty the three-round magazine; the fourth only clicks.
        Play("examine cabinet", "take rifle", "use rifle", "use rifle", "use rifle");
        string output = Play("use rifle");
        Assert.EndsWith("You raise the rifle and pull the trigger.\n(sound: empty click)\n", output);
        Assert.Equal(0, Game.PlayerController.CurrentRifle.LoadedAmmunitions);
    }

    [Fact]
    public void TrapHoldsTheBeastAndAShotGivesTheTrueEnding()
    {
        // Without a set trap, the shot at the beast misses.
        string output = Play("examine cabinet", "take rifle", "go out", "take shovel", "dig mound", "take trap", "go north", "enter", "use rifle");
        Assert.Contains("The beast leaps aside and your shot misses.", output);
        output = Play("use trap", "examine");
        Assert.Contains("You pull the jaws open and set the trap on the ground.\nThe beast steps into your trap.", output);
        Trap trap = World.Woods.InteractableObjects.OfType<Trap>().Single();
        Assert.Equal(Trap.Status.Active, trap.TrapStatus);
        // Once the beast is caught, the trap's armed description is not shown.
        Assert.DoesNotContain("Your trap lies open", output);
        output = Play("use rifle");
        Assert.Contains("The shot hits the trapped beast.", output);
        Assert.Contains(World.TrueEnding + "\n? Will you come back or forget?", output);
    }

    [Fact]
    public void EndingTypesOutThenComeBackStartsAFreshGameAndForgetQuits()
    {
        Play("examine cabinet", "take whistle", "go out", "go east");
        // Five seconds into the typed ending, 1 to 30 characters are visible.
        _player.Type("escape", 5f);
        TextMeshProUGUI ending = Scenes.Endings[1];
        int shown = ending.maxVisibleCharacters;
        Assert.InRange(shown, 1, 30);
        // A key speeds up the typing: more than 20 further characters in one second.
        _player.Type("", 1f);
        Assert.True(ending.maxVisibleCharacters - shown > 20, "a key speeds the typing up");
        _player.Run(Player.SecondsPerLine);

        // Any answer but come back or forget asks again.
        string output = Play("maybe");
        Assert.EndsWith("? Do you want to come back or forget?\n", output);
        // The first game took the whistle and made the rifle appear. A fresh game shows the
        // whistle again and no rifle until the cabinet is examined.
        output = Play("come back");
        Assert.Contains("A whistle hangs from a nail.", output);
        Assert.DoesNotContain(World.Cabin.InteractableObjects, thing => thing is HuntingRifle);
        Assert.Contains("You notice a hunting rifle", Play("examine cabinet"));

        Play("go out", "go east", "escape", "forget");
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void CameraTurnsAndMovesToTheNewRoomWhoseVisualsShowWhenItArrives()
    {
        Play();
        Transform compass = Child(Scenes.RoomName.transform.parent, "Compass");
        // The compass is hidden in the cabin, an interior room, and shown once outside.
        Assert.False(compass.gameObject.activeSelf, "no compass inside");
        // One second into the move the clearing's visuals are still hidden; they show once the
        // camera arrives.
        _player.Type("go out", 1f);
        GameObject clearingVisuals = Child(Rooms.CurrentRoomInstance.transform, "Visuals").gameObject;
        Assert.False(clearingVisuals.activeSelf);
        _player.Run(4f);
        Assert.True(clearingVisuals.activeSelf);
        Assert.Equal(Rooms.CurrentRoomInstance.CameraAnchor.position, Game.Camera.transform.position);
        Assert.True(Same(Quaternion.identity, Game.Camera.transform.rotation), "north, along the move");
        Assert.True(compass.gameObject.activeSelf);

        Play("go east");
        // Going east, the camera yaws 90° and the compass turns 90° about Z.
        Assert.True(Same(Quaternion.Euler(new Vector3(0, 90, 0)), Game.Camera.transform.rotation));
        Assert.True(Same(Quaternion.Euler(new Vector3(0, 0, 90)), compass.localRotation));
        Assert.False(clearingVisuals.activeSelf);

        Transform target = new GameObject("Target").transform;
        target.position = Game.Camera.transform.position + new Vector3(0, 0, 5);
        Vector3 start = Game.Camera.transform.position;
        // After 1.1 s the camera is at the target, and 2 s later it is back where it started.
        Rooms.CloseUp(target, 1f, 1f);
        _player.Run(1.1f);
        Assert.True(Near(target.position, Game.Camera.transform.position));
        _player.Run(2f);
        Assert.True(Near(start, Game.Camera.transform.position));
        Rooms.LookAtTarget(target, 1f);
        _player.Run(1.1f);
        Assert.True(Same(Quaternion.identity, Game.Camera.transform.rotation), "faces the target to the north");

        // A move, a close-up or a snap into a room that starts while a move runs.
        GameObject roadVisuals = Child(Rooms.CurrentRoomInstance.transform, "Visuals").gameObject;
        // Go west is cut off one second in by go north, and the road's visuals stay hidden.
        _player.Type("go west", 1f);
        Play("go north");
        Assert.False(roadVisuals.activeSelf, "the stopped move's room is left");
        _player.Type("go south", 1f);
        // A close-up started mid-move still ends at the new room's anchor, facing south (yaw 180).
        Rooms.CloseUp(target, 1f, 2f);
        _player.Run(Player.SecondsPerLine);
        Assert.Equal(Rooms.CurrentRoomInstance.CameraAnchor.position, Game.Camera.transform.position);
        Assert.True(Same(Quaternion.Euler(new Vector3(0, 180, 0)), Game.Camera.transform.rotation));
        // Enter 0.3 s into a move lands in the woods, at its anchor.
        _player.Type("go north", 0.3f);
        Play("enter");
        Assert.Equal(World.Woods.Key, Rooms.CurrentRoomInstance.Key);
        Assert.Equal(Rooms.CurrentRoomInstance.CameraAnchor.position, Game.Camera.transform.position);
    }

    [Fact]
    public void ScreenTransitionDrivesTheMaterialCopyWhileTypedInputIsOff()
    {
        Play("go out", "go north");
        // Half a second in, the cutoff is between 0.2 and 0.8. A line typed during the transition
        // is not taken, and the cutoff ends at 0.
        _player.Type("enter", 0.5f);
        BattleTransitions transitions = Game.Camera.GetComponent<BattleTransitions>();
        float cutoff = transitions.TransitionMaterialInstance.GetFloat("_Cutoff");
        Assert.InRange(cutoff, 0.2f, 0.8f);
        _player.Type("help", 3f);
        Assert.DoesNotContain("help", Scenes.LogText.text);
        Assert.Equal(0f, transitions.TransitionMaterialInstance.GetFloat("_Cutoff"));
    }

    [Fact]
    public void SceneHelpersRotateAndScaleTheirObjects()
    {
        Play("go out");
        Transform visuals = Child(Rooms.CurrentRoomInstance.transform, "Visuals");
        Transform weathervane = Child(visuals, "Weathervane");
        Transform model = Child(Child(visuals, "Preview"), "Cabin model");
        Quaternion vane = weathervane.localRotation, preview = model.localRotation;
        _player.Run(1f);
        // After one second, the vane has turned by its 45° Y amount and the model by 30° about up.
        Assert.True(Same(vane * Quaternion.Euler(new Vector3(0, 45, 0)), weathervane.localRotation));
        Assert.True(Same(preview * Quaternion.AngleAxis(30, Vector3.up), model.localRotation));
        Transform backdrop = Child(Game.Camera.transform, "Backdrop");
        // Compared to three decimal places.
        Assert.Equal(2f, backdrop.localScale.x, 3);
    }
}
