/*
 * Adds a configured object to a configured room once per game. It logs a nearby-object line when
 * the player stands in that room and a vague hint otherwise. The once-only flag is cleared again
 * by the game restart event.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TextAdventure/ActionResponses/AddObjectInRoom")]
public class AddObjectInRoom : ActionResponse
{
    [SerializeField] private Room _targetRoom;
    [SerializeField] private InteractableObject _targetObject;

    [System.NonSerialized] private bool _given;
    private void OnGameRestart()
    {
        _given = false;
    }

    /// <summary>
    /// Returns true only on the call that adds the object; later calls return false until a restart
    /// resets the flag.
    /// </summary>
    public override bool DoResponse(GameController controller)
    {
        Singleton<GameController>.Instance.OnGameRestart += OnGameRestart;
        if (!_given)
        {
            _targetRoom.InteractableObjects.Add(_targetObject);
            if(_targetRoom == controller.RoomNavigation.CurrentRoom)
            {
                controller.LogString("You notice a " + _targetObject.Name + " on the ground next to you.");
            }
            else
            {
                controller.LogString("You have a strange feeling in your guts, something have changed. Somewhere.");
            }
            _given = true;
            return true;
        }
        return false;
    }
}
