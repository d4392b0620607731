/*
 * Holds a room's four neighbour slots and its four door components, and links each door back to
 * this room so the door can look up its neighbours.
 */
using UnityEngine;

public class MoveRoom : MonoBehaviour
{
    public GameObject[] SalasVizinhas;
    public PortRoom[] pontosSpawnplayerRoom;

    void Awake()
    {
        // Awake replaces any arrays set in the inspector with empty four-slot arrays, so
        // neighbours must be assigned after Awake. PortRoom reads the slots as 0 up, 1 right, 2
        // down and 3 left.
        SalasVizinhas = new GameObject[4];
        pontosSpawnplayerRoom = new PortRoom[4];

        // Doors are taken in child order from the third child, so that container must hold at most
        // four doors, ordered up, right, down, left, to match the indices PortRoom uses.
        for (int i = 0; i < transform.GetChild(2).childCount; i++)
        {
            pontosSpawnplayerRoom[i] = transform.GetChild(2).GetChild(i).GetComponent<PortRoom>();
            pontosSpawnplayerRoom[i].room = this;
        }
    }
}
