using UnityEngine;

public class BeastController : MonoBehaviour
{
    [SerializeField] private Monster _monster;

    /// <summary>
    /// The monster standing in the player's current room, else null; a dead one is destroyed and
    /// so never in sight.
    /// </summary>
    public Monster GetMonsterOnSight()
    {
        if (_monster != null && _monster.Room == Singleton<GameController>.Instance.RoomNavigation.CurrentRoom)
        {
            return _monster;
        }
        return null;
    }
}
