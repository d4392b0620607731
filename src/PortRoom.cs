/*
 * Acts as a door that moves the player into the neighbouring room. On any trigger entry it first
 * closes itself if the neighbour slot for its direction is empty. When it is open, no transition
 * is already running and the player did not just arrive through it, it freezes the player and
 * starts a two-second fade-in. When the fade ends, it puts the player on the facing door of the
 * neighbour, centres the camera on that room and fades back out. The arrival door is flagged so
 * the player, who spawns inside its trigger, is not sent straight back. That flag clears when the
 * player leaves the trigger.
 */
using Quametra;
using Quametra.Player;
using UnityEngine;

public class PortRoom : MonoBehaviour
{
    public DirecaoPlayer direcao;
    /// <summary>
    /// Set true in Start. Only VerificarPortaAberta changes it afterwards, and only to false, so a
    /// door that closes stays closed.
    /// </summary>
    [HideInInspector] public bool Aberta;
    [HideInInspector] public MoveRoom room;
    PlayerController player;
    /// <summary>
    /// Set by the door the player came through. It blocks this door until the player walks out of
    /// its trigger.
    /// </summary>
    [HideInInspector] public bool PlayerSaiuDestaPorta;
    /// <summary>
    /// Stops a second entry from starting another fade while a transition is waiting for its
    /// callback.
    /// </summary>
    bool realizandoMudanca;

    void Start()
    {
        Aberta = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Runs for any collider, not only the player, before the checks below.
        VerificarPortaAberta();

        if(Aberta && !realizandoMudanca)
            if (!PlayerSaiuDestaPorta)
                if (collision.CompareTag("Player"))
                {
                    player = collision.GetComponent<PlayerController>();
                    realizandoMudanca = true;
                    // Freezes the player through the controller flag for the whole fade.
                    // EsperarPassarPorta clears it again.
                    PlayerController.Instance.esperarPassagemSala = true;
                    // The fade lasts two seconds. FadeImage runs EsperarPassarPorta only after
                    // that time, and only if no other fade call interrupts it first.
                    FadeImage.Instance._fade(2, true, EsperarPassarPorta);
                }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (PlayerSaiuDestaPorta)
            if (collision.CompareTag("Player"))
                PlayerSaiuDestaPorta = false;
    }

    void VerificarPortaAberta()
    {
        // Direction maps to neighbour slot 0 up, 1 right, 2 down, 3 left.
        switch (direcao)
        {
            case DirecaoPlayer.UP:
                if (room.SalasVizinhas[0] == null)
                    Aberta = false;
                break;

            case DirecaoPlayer.RIGHT:
                if (room.SalasVizinhas[1] == null)
                    Aberta = false;
                break;

            case DirecaoPlayer.DOWN:
                if (room.SalasVizinhas[2] == null)
                    Aberta = false;
                break;
            case DirecaoPlayer.LEFT:
                if (room.SalasVizinhas[3] == null)
                    Aberta = false;
                break;
        }
    }
    
    /// <summary>
    /// Lands the player on the neighbour's door that faces back toward this one. For example, an UP
    /// door reads neighbour slot 0 and takes that room's door index 2 (down). A LEFT door reads
    /// slot 3 and takes door index 1 (right). The neighbour for this direction must exist, which
    /// VerificarPortaAberta ensured before the fade started.
    /// </summary>
    void EsperarPassarPorta() {

        Transform pontoSpawn = null;
        Transform posicaoCamera = null;

        switch (direcao)
        {
            case DirecaoPlayer.UP:
                pontoSpawn = room.SalasVizinhas[0].GetComponent<MoveRoom>().pontosSpawnplayerRoom[2].transform;
                posicaoCamera = room.SalasVizinhas[0].transform;
                break;

            case DirecaoPlayer.RIGHT:
                pontoSpawn = room.SalasVizinhas[1].GetComponent<MoveRoom>().pontosSpawnplayerRoom[3].transform;
                posicaoCamera = room.SalasVizinhas[1].transform;
                break;

            case DirecaoPlayer.DOWN:
                pontoSpawn = room.SalasVizinhas[2].GetComponent<MoveRoom>().pontosSpawnplayerRoom[0].transform;
                posicaoCamera = room.SalasVizinhas[2].transform;
                break;
            case DirecaoPlayer.LEFT:
                pontoSpawn = room.SalasVizinhas[3].GetComponent<MoveRoom>().pontosSpawnplayerRoom[1].transform;
                posicaoCamera = room.SalasVizinhas[3].transform;
                break;
        }

        player.transform.position = pontoSpawn.position;
        // Flags the arrival door so its trigger, which the player is now inside, does not start a
        // return trip.
        pontoSpawn.GetComponent<PortRoom>().PlayerSaiuDestaPorta = true;
        realizandoMudanca = false;
        var pos = posicaoCamera.position;
        // Keeps the camera's own depth and copies only the room's x and y, so a 2D camera stays in
        // front of the scene.
        pos.z = Camera.main.transform.position.z;
        Camera.main.transform.position = pos;
        PlayerController.Instance.esperarPassagemSala = false;
        // The fade-out has no callback, so the player can move again before the screen has fully
        // cleared.
        FadeImage.Instance._fade(2, false);
    }
}
