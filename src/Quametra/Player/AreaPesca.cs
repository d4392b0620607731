/*
 * Tells the player's fishing component when its trigger enters or leaves a Pesca-tagged area, and
 * stores that area's transform as the spot the player snaps to when casting. Leaving also clears
 * Cancelado, so fishing cancelled with P can start again on the next visit.
 */
using Quametra.Player;
using UnityEngine;

namespace Quametra.Player
{
    public class AreaPesca : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.CompareTag("Pesca"))
            {
                PlayerController.Instance.pesca.AreaPesca = true;
                PlayerController.Instance.pesca.posicaoPesca = collision.transform;
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision.CompareTag("Pesca"))
            {
                PlayerController.Instance.pesca.AreaPesca = false;
                PlayerController.Instance.pesca.Cancelado = false;
            }
        }
    }
}
