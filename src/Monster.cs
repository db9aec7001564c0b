/*
 * Lets the beast be caught in a trap after a delay, and decides what a shot does. A trapped beast
 * dies and the true ending follows, while a free one dodges.
 */
using System.Collections;
using UnityEngine;

public class Monster : MonoBehaviour
{
    [SerializeField] private Room _room;
    public Room Room { get { return _room; } }

    [SerializeField] private float _deathDelay = 1f;

    /// <summary>
    /// The trap holding the monster; null while it is free.
    /// </summary>
    private Trap _trap;

    public void TrapMonster(Trap trap, float delay)
    {
        StartCoroutine(TrapMonsterCoroutine(trap, delay));
    }

    /// <summary>
    /// This runs on the monster, so destroying the monster before the delay ends stops the
    /// coroutine and the trap never closes.
    /// </summary>
    private IEnumerator TrapMonsterCoroutine(Trap trap, float delay)
    {
        // A delay of zero holds the monster at once, without waiting a frame.
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        _trap = trap;
        _trap.TrapStatus = Trap.Status.Active;
        Singleton<GameController>.Instance.LogString("The beast steps into your trap. The iron jaws snap shut and hold it fast.");
    }

    public void OnShot()
    {
        GameController controller = Singleton<GameController>.Instance;
        if (_trap != null)
        {
            controller.LogString("The shot hits the trapped beast. It falls, and does not get up.");
            Destroy(gameObject);
            // The ending coroutine runs on GameController, so it survives this Destroy. It starts
            // after _deathDelay, which is 1 second by default.
            controller.FinishGame(VictoryManager.VictoryType.True, _deathDelay);
        }
        else
        {
            controller.LogString("The beast leaps aside and your shot misses.");
        }
    }
}
