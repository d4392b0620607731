using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lives on the object tagged Rooms. Every room's AddRoom adds itself to rooms in its Start.
/// </summary>
public class RoomTemplates : MonoBehaviour
{
    public List<GameObject> rooms;
}
