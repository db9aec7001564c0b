using UnityEngine;

/// <summary>
/// One room as the scene shows it: where the camera stands, and the visuals shown while the player is there.
/// </summary>
public class RoomInstance : MonoBehaviour
{
    /// <summary>
    /// Reference rooms face by the move's direction; Interior rooms use the anchor's own rotation.
    /// </summary>
    public enum Type { Reference, Interior }

    /// <summary>
    /// Matches the Key of the Room it shows.
    /// </summary>
    [SerializeField] private string _key;
    public string Key { get { return _key; } }

    [SerializeField] private Type _roomType;
    public Type RoomType { get { return _roomType; } }

    [SerializeField] private Transform _cameraAnchor;
    public Transform CameraAnchor { get { return _cameraAnchor; } }

    [SerializeField] private GameObject _visuals;

    private Room _roomData;

    private void Awake()
    {
        Singleton<RoomController>.Instance.RegisterRoomInstance(this);
    }

    public void SetRoomData(Room room)
    {
        _roomData = room;
    }

    public void OnRoomEnter()
    {
        _visuals.SetActive(true);
    }

    public void OnRoomExit()
    {
        _visuals.SetActive(false);
    }
}
