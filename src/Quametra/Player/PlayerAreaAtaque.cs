/*
 * Keeps the player's attack target list in step with the enemies overlapping this trigger. Enter
 * adds an enemy. Stay adds it again only if it is absent, which refills the list after an attack
 * clears it while enemies are still inside. Exit removes it.
 */
using System.Collections.Generic;
using UnityEngine;
using Quametra.Player;

namespace Quametra.Player
{
    public class PlayerAreaAtaque : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.CompareTag("Enemy"))
            {
                PlayerController.Instance.ataque._enemys.Add(collision.gameObject.GetComponent<Enemy.EnemyController>());
            }
        }

        private void OnTriggerStay2D(Collider2D collision)
        {
            if (collision.CompareTag("Enemy"))
            {
                // GetComponent is looked up on every stay callback, so this check runs each
                // physics step for each overlapping enemy.
                if (!PlayerController.Instance.ataque._enemys.Contains(collision.gameObject.GetComponent<Enemy.EnemyController>()))
                {
                    PlayerController.Instance.ataque._enemys.Add(collision.gameObject.GetComponent<Enemy.EnemyController>());
                }
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision.CompareTag("Enemy"))
            {
                // List.Remove drops only the first matching entry.
                PlayerController.Instance.ataque._enemys.Remove(collision.gameObject.GetComponent<Enemy.EnemyController>());
            }
        }
    }
}
