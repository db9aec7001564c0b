using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class RoomController : Singleton<RoomController>
{
    /// <summary>
    /// Count is a sentinel for "no direction yet"; Inside marks interior rooms where the compass is
    /// hidden.
    /// </summary>
    public enum Direction { North, South, East, West, Inside, Count }

    /// <summary>
    /// Camera yaw for each outdoor direction; Inside and Count have no entry, so looking them up
    /// here would throw.
    /// </summary>
    private readonly Dictionary<Direction, Vector3> RotationFromDirection = new Dictionary<Direction, Vector3>
    {
        {Direction.North, new Vector3(0,0,0)},
        {Direction.South, new Vector3(0,180,0)},
        {Direction.East, new Vector3(0,90,0)},
        {Direction.West, new Vector3(0,-90,0)},
    };
    /// <summary>
    /// The compass turns on Z because it is a UI element, with the same angle as the camera yaw for
    /// each direction, e.g. East is 90.
    /// </summary>
    private readonly Dictionary<Direction, Vector3> CompassRotationFromDirection = new Dictionary<Direction, Vector3>
    {
        // compass rotation matching each camera direction
        {Direction.Inside, new Vector3(0,0,0)},
        {Direction.North, new Vector3(0,0,0)},
        {Direction.South, new Vector3(0,0,180)},
        {Direction.East, new Vector3(0,0,90)},
        {Direction.West, new Vector3(0,0,-90)},
    };

    [SerializeField] private Direction _startingDirection;

    [SerializeField] private float _cameraMoveAnimDuration = 2f;
    [SerializeField] private float _cameraRotateAnimDuration = 2f;

    [SerializeField] private TextMeshProUGUI _roomName;
    [SerializeField] private Transform _compass;

    private GameController _gameController;

    /// <summary>
    ///  RoomInstances are the actual rooms we want to see, they holds how the mesh will be rendered and other components
    /// </summary>
    private List<RoomInstance> _registeredRooms = new List<RoomInstance>();

    /// <summary>
    /// keep track of current direction to animate turning towards the direction
    /// </summary>
    private Direction _currentDirection = Direction.Count;

    private Coroutine _cameraAnimationCoroutine;
    /// <summary>
    /// The running camera move's callback, null when no move runs; a stopped move runs it at once,
    /// so its rooms still get their enter and exit events.
    /// </summary>
    private System.Action _onCameraMovementFinished;

    /// <summary>
    /// Current RoomInstance, holds CameraAnchor and other data the rendering of the room instance needs
    /// </summary>
    private RoomInstance _currentRoomInstance;
    /// <summary>
    /// Are we currently doing a closeUp animation or not?
    /// </summary>
    private bool _duringCloseUp = false;
    /// <summary>
    /// current close up courroutine
    /// </summary>
    private Coroutine _closeUpCoroutine;

    /// <summary>
    /// Position of the cameras before doing closeUp animation, used to interpolate to and fro with closeup
    /// </summary>
    private Vector3 _positionBeforeCloseUp;
    /// <summary>
    /// Rotation of the cameras before doing closeUp animation, used to interpolate to and fro with closeup
    /// </summary>
    private Quaternion _rotationBeforeCloseUp;

    /// <summary>
    /// RoomInstance in which the player currently is
    /// </summary>
    public RoomInstance CurrentRoomInstance { get { return _currentRoomInstance; } }

    /// <summary>
    /// Called after the room on RoomNavigation changed
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    private void OnRoomChange(Room from, Room to)
    {
        // Entering a new room cancels any running close-up so it cannot pull the camera back to
        // the old room's position.
        if (_closeUpCoroutine != null)
            StopCoroutine(_closeUpCoroutine);
        _duringCloseUp = false;

        _roomName.text = to.Name;

        RoomInstance fromInstance = GetRoomInstance(from);
        RoomInstance toInstance = GetRoomInstance(to);
        _currentRoomInstance = toInstance;

        Quaternion rotation;
        // The direction must be set before SetCameraPosition, which reads it to show or hide the
        // compass and to pick its target rotation.
        _currentDirection = GetFacingDirection(fromInstance, toInstance, out rotation);
        // move and rotate the camera to the expected position and rotation of the room
        // toRoomInstance is the rendering instance of the next room, which holds the anchor for the camera
        SetCameraPosition(toInstance.CameraAnchor.position, rotation, () =>
        {
            // after move, update roomData and invoke on enter or exit events
            string previousKey = (from != null) ? from.Key : null;
            string newKey = to.Key;
            // Enter and exit events fire only after the camera has arrived, so room visuals switch
            // once the move is finished.
            for (int i = 0; i < _registeredRooms.Count; i++)
            {
                // If the old and new keys match, only enter runs, because the else branch is
                // skipped.
                if (_registeredRooms[i].Key == newKey)
                {
                    _registeredRooms[i].SetRoomData(to);
                    _registeredRooms[i].OnRoomEnter();
                }
                else if (_registeredRooms[i].Key == previousKey)
                {
                    _registeredRooms[i].OnRoomExit();
                }
            }
        }, from != null);
    }

    void Awake()
    {
        _gameController = GetComponent<GameController>();
        // Needs GameController on the same GameObject; without it GetComponent returns null and
        // this line throws.
        _gameController.RoomNavigation.OnRoomChange += OnRoomChange;
    }

    /// <summary>
    /// Register the scene room on the RoomController's list
    /// </summary>
    /// <param name="roomInstance"></param>
    public void RegisterRoomInstance(RoomInstance roomInstance)
    {
        // Registering the same instance twice is ignored, so enter and exit events fire once per
        // room.
        if(!_registeredRooms.Contains(roomInstance))
        {
            _registeredRooms.Add(roomInstance);
        }
    }

    /// <summary>
    /// Get a room instance based on its Key, which is the key name 
    /// </summary>
    /// <param name="room"></param>
    private RoomInstance GetRoomInstance(Room room)
    {
        if (room != null)
            return GetRoomInstance(room.Key);
        else
            return null;
    }

    /// <summary>
    /// Get a room instance based on its Key, which is the key name 
    /// </summary>
    /// <param name="roomKey"></param>
    private RoomInstance GetRoomInstance(string roomKey)
    {
        // Linear search by key; the first match wins if two instances share a key, and null is
        // returned when none matches.
        for (int i = 0; i < _registeredRooms.Count; i++)
        {
            if (_registeredRooms[i].Key == roomKey)
                return _registeredRooms[i];
        }
        return null;
    }

    /// <summary>
    /// Stop the current camera animation, if any
    /// </summary>
    public void StopCameraAnimation()
    {
        //Stop the coroutine that currently executes gradual camera rotation and movement (when camera direction has changed)
        if (_cameraAnimationCoroutine != null)
        {
            // Clearing the handle stops a later call from stopping a coroutine that has already
            // been stopped.
            StopCoroutine(_cameraAnimationCoroutine);
            _cameraAnimationCoroutine = null;
            if (_onCameraMovementFinished != null)
                _onCameraMovementFinished();
            _onCameraMovementFinished = null;
        }
    }

    /// <summary>
    /// Return current rotation direction (if moving from/to inside/reference)
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="rotation"></param>
    private Direction GetFacingDirection(RoomInstance from, RoomInstance to, out Quaternion rotation)
    {
        // Falls back to identity for room types that neither branch handles; those also return
        // Count.
        rotation = Quaternion.identity;
        switch (to.RoomType)
        {
            case RoomInstance.Type.Reference:
                // With no previous room, as on the first load or after Clear, the configured
                // starting direction is used.
                Direction dir = _startingDirection;
                if (from != null)
                {
                    Vector3 diff = to.CameraAnchor.position - from.CameraAnchor.position;

                    // The dominant horizontal axis of the move picks the facing, e.g. a diff of
                    // (10,0,3) gives East; a tie on |x| and |z| falls to the North/South branch.
                    if (Mathf.Abs(diff.x) > Mathf.Abs(diff.z))
                    {
                        dir = diff.x > 0 ? Direction.East : Direction.West;
                    }
                    else
                    {
                        dir = diff.z > 0 ? Direction.North : Direction.South;
                    }
                }
                // Convert from Euler angles and store in order to interpolate with slerp
                rotation = Quaternion.Euler(RotationFromDirection[dir]);
                return dir;
            case RoomInstance.Type.Interior:
                // Interior rooms use the anchor's own rotation instead of a compass direction.
                rotation = to.CameraAnchor.rotation;
                return Direction.Inside;
            default:
                return Direction.Count;
        }
    }
    /// <summary>
    /// Animate towards position (views are bound to a position)
    /// </summary>
    /// <param name="position"></param>
    /// <param name="rotation"></param>
    private void SetCameraPosition(Vector3 position, Quaternion rotation, System.Action onCameraMovementFinished = null, bool animate = true)
    {
        // The compass is hidden while inside an interior, since there is no cardinal facing there.
        _compass.gameObject.SetActive(_currentDirection != Direction.Inside);
        if (animate)
        {
            //Stop in case the player is spamming buttons
            if (_cameraAnimationCoroutine != null)
            {
                // Restarting from the camera's current pose lets a new move start cleanly from
                // halfway through an earlier one, whose rooms still get their events.
                StopCameraAnimation();
            }
            //Actually move the camera
            _onCameraMovementFinished = onCameraMovementFinished;
            _cameraAnimationCoroutine = StartCoroutine(MoveCameraTo(position, rotation, onCameraMovementFinished));
        }
        else
        {
            // A running move is ended first, or it would go on pulling the camera to its own target.
            StopCameraAnimation();
            _gameController.Camera.transform.position = position;
            _gameController.Camera.transform.rotation = rotation;
            // The direct path snaps the compass too, so it matches the animated path's end state.
            _compass.localRotation = Quaternion.Euler(CompassRotationFromDirection[_currentDirection]);
            if (onCameraMovementFinished != null)
            {
                onCameraMovementFinished();
            }
        }
    }

    /// <summary>
    /// Animation function: rotate then move towards toPosition
    /// </summary>
    /// <param name="toPosition"></param>
    /// <param name="toRotation"></param>
    private IEnumerator MoveCameraTo(Vector3 toPosition, Quaternion toRotation, System.Action onCameraMovementFinished)
    {
        float timer = 0f;

        Vector3 fromPosition = _gameController.Camera.transform.position;
        Quaternion fromRotation = _gameController.Camera.transform.rotation;
        Quaternion fromRotationCompassQuat = _compass.localRotation;
        Quaternion toRotationCompassQuat = Quaternion.Euler(CompassRotationFromDirection[_currentDirection]);

        //rotation the camera first, if required
        if (!toRotation.Equals(_gameController.Camera.transform.rotation))
        {
            while (timer < _cameraRotateAnimDuration)
            {
                timer += Time.deltaTime;
                // delta can go slightly past 1 on the last frame; Slerp clamps it, so the pose
                // ends exactly on the target.
                float delta = timer / _cameraRotateAnimDuration;

                // Rotate camera and compass
                _gameController.Camera.transform.rotation = Quaternion.Slerp(fromRotation, toRotation, delta);
                _compass.localRotation = Quaternion.Slerp(fromRotationCompassQuat, toRotationCompassQuat, delta);
                yield return null;
            }
        }

        //move the camera
        timer = 0f;
        // Movement always runs its full duration, even when the position does not change.
        while (timer < _cameraMoveAnimDuration)
        {
            timer += Time.deltaTime;
            float delta = timer / _cameraMoveAnimDuration;

            _gameController.Camera.transform.position = Vector3.Lerp(fromPosition, toPosition, delta);

            yield return null;
        }

        // A move stopped before this point has had its callback run by StopCameraAnimation.
        _onCameraMovementFinished = null;
        if (onCameraMovementFinished != null)
            onCameraMovementFinished();
    }

    // closeup functions

    public void CloseUp(Transform target, float movementDuration, float closeUpDuration)
    {
        // Ignores new close-up requests while one is playing, so the saved return pose is not
        // overwritten.
        if (_duringCloseUp)
            return;

        // The handle is kept so a room change can cancel the close-up.
        _closeUpCoroutine = StartCoroutine(CloseUpAnimation(target, movementDuration, closeUpDuration));
    }

    /// <summary>
    /// lerp from camera to target, wait then go back
    /// </summary>
    private IEnumerator CloseUpAnimation(Transform target, float movementDuration, float closeUpDuration)
    {
        _duringCloseUp = true;
        // Waits for a running room move to end, so the close-up starts from and returns to the
        // room's own pose.
        while (_onCameraMovementFinished != null)
            yield return null;
        float timer = 0f;

        Vector3 fromPosition = _gameController.Camera.transform.position;
        Quaternion fromRotation = _gameController.Camera.transform.rotation;

        Vector3 toPosition = target.position;
        Quaternion toRotation = target.rotation;
        // Runs twice: the first pass goes camera to target, then from and to swap and the second
        // pass returns to the original pose.
        for (int i = 0; i < 2; i++)
        {
            while (timer < movementDuration)
            {
                timer += Time.deltaTime;
                float delta = timer / movementDuration;

                _gameController.Camera.transform.rotation = Quaternion.Slerp(fromRotation, toRotation, delta);
                _gameController.Camera.transform.position = Vector3.Lerp(fromPosition, toPosition, delta);

                yield return null;
            }
            // The timer is reset for the return trip; without this the second loop would not run.
            timer = 0f;

            Quaternion tmpQuat = fromRotation;
            fromRotation = toRotation;
            toRotation = tmpQuat;
            Vector3 tmpVec = fromPosition;
            fromPosition = toPosition;
            toPosition = tmpVec;

            // The hold happens only between the outbound and return legs.
            if (i == 0) // we only wait for the first one (after we already swapped from/to and mix (end of for))
                yield return new WaitForSeconds(closeUpDuration);
        }
        // Only reached if the coroutine runs to the end; a stop elsewhere has to clear this flag
        // itself.
        _duringCloseUp = false;
    }

    // look at function

    public void LookAtTarget(Transform target, float movementDuration)
    {
        // No handle is kept, so this animation cannot be cancelled and may overlap other camera
        // coroutines.
        StartCoroutine(LookAtTargetAnimation(target, movementDuration));
    }

    /// <summary>
    /// Face target without changing position
    /// </summary>
    private IEnumerator LookAtTargetAnimation(Transform target, float movementDuration)
    {
        float timer = 0f;
        Vector3 cameraPos = _gameController.Camera.transform.position;
        // The target is flattened to the camera's height so the camera only yaws and never
        // pitches.
        Vector3 targetPos = new Vector3(target.position.x, cameraPos.y, target.position.z);

        // camera rotation from,to quaternion
        Quaternion fromRotation = _gameController.Camera.transform.rotation;
        // If the target sits directly above or below the camera, the look vector is zero.
        Quaternion toRotation = Quaternion.LookRotation(targetPos - cameraPos, Vector3.up);

        // compass rotation from, to quaternion
        Quaternion fromRotationCompass = _compass.rotation;
        Vector3 dirToTargetCompass = target.position - _gameController.Camera.transform.position;
        // Atan2(x, z) gives the compass yaw from north, e.g. a target straight east gives 90
        // degrees.
        float angleDelta = Mathf.Atan2(dirToTargetCompass.x, dirToTargetCompass.z) * Mathf.Rad2Deg;
        Quaternion toRotationCompass = Quaternion.Euler(new Vector3(0,0,angleDelta));

        while (timer < movementDuration)
        {
            timer += Time.deltaTime;
            float delta = timer / movementDuration;

            _gameController.Camera.transform.rotation = Quaternion.Slerp(fromRotation, toRotation, delta);
            // World rotation is used here, while the other animations set localRotation.
            _compass.rotation = Quaternion.Slerp(fromRotationCompass, toRotationCompass, delta);
            yield return null;
        }
    }
}
