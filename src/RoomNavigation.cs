/*
 * Keeps the player's current room and changes it through named exits, random exits or teleports.
 * Every change goes through the CurrentRoom setter, which raises OnRoomChange with the old and new
 * room. Clear and TeleportToRoom null the field first, so the event fires even for the same room,
 * with null as the previous room.
 */
using UnityEngine;

public class RoomNavigation : MonoBehaviour
{

    [SerializeField] private Room _startingRoom;

    private System.Action<Room, Room> _onRoomChange;
    public event System.Action<Room, Room> OnRoomChange
    {
        add
        {
            _onRoomChange -= value;
            _onRoomChange += value;
        }

        remove { _onRoomChange -= value; }
    }

    private Room _currentRoom;
    public Room CurrentRoom
    {
        get { return _currentRoom; }
        private set
        {
            // Handlers run before the field is updated, so reading CurrentRoom inside a handler
            // still gives the old room.
            if (_currentRoom != value)
            {
                if (_onRoomChange != null)
                    _onRoomChange(_currentRoom, value);
                _currentRoom = value;
            }
        }
    }
    private GameController _gameController;
    // Use this for initialization
    void Awake()
    {
        _gameController = GetComponent<GameController>();
    }

    /// <summary>
    /// Clear nav's current room to make sure the OnRoomChange event get called, because GameController.Clear needs the room changed event
    /// </summary>
    public void Clear()
    {
        _currentRoom = null;
        CurrentRoom = _startingRoom;
    }


    public bool TryChangeRoomRandom()
    {
        Exit[] exits = _currentRoom.Exits;
        if (exits.Length > 0)
        {
            // The int overload of Random.Range excludes the upper bound: with 3 exits the index is
            // 0, 1 or 2.
            Exit exit = exits[Random.Range(0, exits.Length)];
            // The key comes from the room's own exits, so the lookup always finds an exit and true
            // is returned whenever exits exist.
            TryChangeRoom(exit.Key);
            return true;
        }
        return false;
    }

    public void TryChangeRoom(string directionNoun)
    {
        Exit targetExit = null;
        for (int i = 0; i < _currentRoom.Exits.Length; i++)
        {
            // Exact, case-sensitive match; when keys are duplicated, the first exit wins.
            if (string.Equals(_currentRoom.Exits[i].Key, directionNoun))
            {
                targetExit = _currentRoom.Exits[i];
                break;
            }
        }

        if (targetExit != null)
        {
            CurrentRoom = targetExit.Room;
            _gameController.LogString("You head to the " + directionNoun);
            _gameController.DisplayRoomText();
        }
        else
        {
            _gameController.LogString("There is no path to the " + directionNoun);
        }
    }

    public void TeleportToRoom(Room targetRoom)
    {
        _currentRoom = null; // force OnRoomChange even with CurrentRoom because it checks if previous != next 
        CurrentRoom = targetRoom;
        _gameController.DisplayRoomText();
        _gameController.DisplayLoggedText();
    }

}
