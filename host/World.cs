/*
 * Builds every room, exit, object, interaction and action once, in a static constructor, from
 * plain assets whose fields are set by name. Construction order matters. Verbs come first because
 * interactions point at them. Places come next because responses that add objects name a room.
 * Then come the objects, and exits come last because a room's exits may lead to rooms built after
 * it. GameController searches the Actions array by verb.
 */
using UnityEngine;

/// <summary>
/// The game's assets, built once as Unity loads them from the project: rooms, exits, things, their
/// interactions and responses, the eleven actions and the help text. No art: clips, sprites,
/// materials and textures are blank placeholders named for what they stand for.
/// </summary>
public static class World
{
    /// <summary>
    /// Text wrapped in this tag and &lt;/color&gt; marks a word the player can type. The host
    /// removes every tag on output, so "You could &lt;color=…&gt;enter&lt;/color&gt; the forest."
    /// prints as "You could enter the forest."
    /// </summary>
    public const string Highlight = "<color=#cb5655>";

    public static readonly InputAction[] Actions;
    public static readonly Room Cabin, Clearing, Edge, Woods, Road;
    /// <summary>
    /// These two texts are passed to the ending effects in the main scene.
    /// </summary>
    public const string TrueEnding = "The beast lies still in the iron jaws. The forest is quiet at last, and you walk home.";
    public const string FakeEnding = "You drive away and never look back. But every night, something scratches at your door.";

    static World()
    {
        // These are kept in locals because the interactions below and the Actions array must refer
        // to the same four verb assets.
        Examine examine = Verb<Examine>(InputActionTypes.Examine);
        Take take = Verb<Take>(InputActionTypes.Take);
        Use use = Verb<Use>(InputActionTypes.Use);
        Dig dig = Verb<Dig>(InputActionTypes.Dig);

        Cabin = Place("cabin", "Cabin", "You are in your hunting cabin. Something has been killing the sheep, and tonight you mean to end it.");
        Clearing = Place("clearing", "Clearing", "You stand in the clearing in front of the cabin.");
        Edge = Place("edge", "Forest edge", "The trees stand dark and close here. You could " + Highlight + "enter</color> the forest.");
        Woods = Place("woods", "Deep woods", "Branches hide the sky. A huge beast watches you from the shadows.");
        Road = Place("road", "Road", "Your truck waits on the road. You could " + Highlight + "escape</color> now and leave the beast behind.");

        // The rifle starts in no room; examining the cabinet adds it to the cabin. Its use runs
        // the shoot response, which holds both the empty-click clip and the gunshot clip, and its
        // magazine size is 3.
        HuntingRifle rifle = Thing<HuntingRifle>("hunting rifle", new[] { "rifle", "hunting rifle" }, "Your hunting rifle lies by the cabinet.",
            On(examine, "An old bolt-action rifle. Its magazine holds three rounds."),
            On(take, "You sling the hunting rifle over your shoulder."),
            On(use, "You raise the rifle and pull the trigger.",
                Asset<ShootRifle>("shoot").With("_emptyShotSound", Clip("empty click")).With("_gunshotSound", Clip("gunshot"))))
            .With("_magazineSize", 3);
        // The trap also starts in no room; digging the mound adds it to the clearing. Its armed
        // description is kept apart from its plain one.
        Trap trap = Thing<Trap>("trap", new[] { "trap", "iron trap" }, "An old iron trap lies in the dirt.",
            On(examine, "Heavy iron jaws on a strong spring."),
            On(take, "You take the iron trap."),
            On(use, "You pull the jaws open and set the trap on the ground.", Asset<SetTrap>("set trap")))
            .With("_armedDescription", "Your trap lies open, ready to snap.");

        // The cabin's list is set only after the rifle exists, because the cabinet's examine
        // response names it. The box here holds 4 cartridges, and using the whistle adds 2 spare
        // cartridges to the road.
        Cabin.With("_interactableObjects", new InteractableObject[]
        {
            Thing<InteractableObject>("cabinet", new[] { "cabinet" }, "A gun cabinet stands against the wall.",
                On(examine, "You open the cabinet.", Appear(Cabin, rifle))),
            Thing<Ammunition>("box of cartridges", new[] { "cartridges", "box" }, "A box of cartridges sits on the table.",
                On(take, "You pocket the cartridges.")).With("_amount", 4),
            Thing<InteractableObject>("whistle", new[] { "whistle" }, "A whistle hangs from a nail.",
                On(examine, "A hunter's whistle on a leather cord."),
                On(take, "You hang the whistle around your neck."),
                On(use, "You blow the whistle. Far away, your dog barks.", Asset<PlaySound>("whistle").With("_sound", Clip("whistle")),
                    Appear(Road, Thing<Ammunition>("spare cartridges", new[] { "cartridges", "spare cartridges" }, "Your dog has left spare cartridges by the truck.",
                        On(take, "You pocket the spare cartridges.")).With("_amount", 2)))),
            Thing<InteractableObject>("photo", new[] { "photo" }, "A photo is pinned above the bed.",
                On(examine, "Your family, smiling. You promised them you would come home."),
                On(take, "You put the photo in your pocket.")),
        });
        // The mound's dig is the one shown response that adds the trap, and it adds it to this
        // room. Both the shovel's use and the dig carry empty text.
        Clearing.With("_interactableObjects", new InteractableObject[]
        {
            Thing<Shovel>("shovel", new[] { "shovel" }, "A shovel is stuck in the ground by the door.",
                On(examine, "An old shovel, still sharp."),
                On(take, "You pull the shovel out of the ground."),
                On(use, "")),
            Thing<InteractableObject>("mound", new[] { "mound", "earth" }, "A mound of fresh earth rises near the trees.",
                On(examine, "The earth was turned recently. Something may be buried here."),
                On(dig, "", Appear(Clearing, trap))),
        });

        // Exits are set once every room exists. Each key is the word typed after go, and each
        // description highlights that word.
        Cabin.With("_exits", new[] { Way("out", Clearing, "The door leads " + Highlight + "out</color> to the clearing.") });
        Clearing.With("_exits", new[]
        {
            Way("in", Cabin, "Your cabin is back " + Highlight + "in</color>side."),
            Way("north", Edge, "A path runs " + Highlight + "north</color> to the forest."),
            Way("east", Road, "The track goes " + Highlight + "east</color> to the road."),
        });
        Edge.With("_exits", new[] { Way("south", Clearing, "The clearing lies to the " + Highlight + "south</color>.") });
        Woods.With("_exits", new[] { Way("south", Edge, "Light shows through the trees to the " + Highlight + "south</color>.") });
        Road.With("_exits", new[] { Way("west", Clearing, "The track leads " + Highlight + "west</color> to the clearing.") });

        // There are eleven actions. GameController matches a typed verb against the lowercase
        // action type name, so "reload" finds InputActionTypes.Reload. Enter is set up to lead
        // from the edge to the woods, and Escape to leave from the road.
        Actions = new InputAction[]
        {
            examine,
            Verb<Go>(InputActionTypes.Go),
            Verb<Inventory>(InputActionTypes.Inventory),
            take,
            use,
            Verb<Enter>(InputActionTypes.Enter).With("_initialRoomKey", Edge.Key).With("_targetRoom", Woods),
            Verb<Reload>(InputActionTypes.Reload).With("_reloadSound", Clip("reload")),
            Verb<Help>(InputActionTypes.Help).With("_helpText", "Type what you want to do: examine, go (north, south, east, west, in, out), "
                + "inventory, take, use, dig, reload, enter, escape, run or help. Examine or use a thing by its name, such as: use whistle."),
            Verb<Escape>(InputActionTypes.Escape).With("_escapeFromRoom", Road),
            dig,
            Verb<Run>(InputActionTypes.Run),
        };
    }

    /// <summary>
    /// Each call makes a new clip. The host prints sounds by clip name and groups those heard since
    /// the last print, so two gunshots print as "(sound: gunshot x2)".
    /// </summary>
    public static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// ScriptableObject types are made through CreateInstance, and the name given here is what the
    /// asset is known by.
    /// </summary>
    private static T Asset<T>(string name) where T : ScriptableObject, new()
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    /// <summary>
    /// The asset is named after its action type, and _actionType holds the same value that
    /// GetActionByVerb compares.
    /// </summary>
    private static T Verb<T>(InputActionTypes type) where T : InputAction, new() => Asset<T>(type.ToString()).With("_actionType", type);

    /// <summary>
    /// The empty array matters: Room copies it into a list on first use, and copying a null array
    /// would throw.
    /// </summary>
    private static Room Place(string key, string name, string description) =>
        Asset<Room>(name).With("_key", key).With("_name", name).With("_description", description).With("_interactableObjects", new InteractableObject[0]);

    /// <summary>
    /// Exit is a plain serializable class, not an asset, so it is made with new.
    /// </summary>
    private static Exit Way(string key, Room room, string description) =>
        new Exit().With("_key", key).With("_room", room).With("_description", description);

    private static T Thing<T>(string name, string[] nouns, string description, params Interaction[] interactions) where T : InteractableObject, new() =>
        Asset<T>(name).With("_name", name).With("_nouns", nouns).With("_description", description).With("_interactions", interactions);

    private static Interaction On(InputAction action, string text, params ActionResponse[] responses) =>
        new Interaction().With("_inputAction", action).With("_textResponse", text).With("_responses", responses);

    /// <summary>
    /// The response is named "add " plus the object's name, so the cabinet's response is "add
    /// hunting rifle".
    /// </summary>
    private static AddObjectInRoom Appear(Room room, InteractableObject obj) =>
        Asset<AddObjectInRoom>("add " + obj.Name).With("_targetRoom", room).With("_targetObject", obj);
}
