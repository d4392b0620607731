using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lives on the object tagged Rooms. Every room's AddRoom adds itself to rooms in its Start, and
/// Update links each registered room to its neighbours.
/// </summary>
public class RoomTemplates : MonoBehaviour
{
    public List<GameObject> rooms;
    /// <summary>
    /// The room step: how far apart two neighbouring rooms stand along x and along y.
    /// </summary>
    public Vector2 distanciaSalas;
    int salasLigadas;

    /// <summary>
    /// Whenever rooms holds more rooms than it last linked, fills every MoveRoom.SalasVizinhas
    /// with the registered room one step away: 0 up, 1 right, 2 down, 3 left.
    /// </summary>
    void Update()
    {
        if (rooms.Count <= salasLigadas)
            return;

        Vector2[] passos =
        {
            new Vector2(0, distanciaSalas.y),
            new Vector2(distanciaSalas.x, 0),
            new Vector2(0, -distanciaSalas.y),
            new Vector2(-distanciaSalas.x, 0),
        };
        foreach (var sala in rooms)
            foreach (var vizinha in rooms)
                for (int i = 0; i < passos.Length; i++)
                    if (Mathf.Abs(vizinha.transform.position.x - sala.transform.position.x - passos[i].x) < 0.01f
                        && Mathf.Abs(vizinha.transform.position.y - sala.transform.position.y - passos[i].y) < 0.01f)
                        sala.GetComponent<MoveRoom>().SalasVizinhas[i] = vizinha;

        salasLigadas = rooms.Count;
    }
}
