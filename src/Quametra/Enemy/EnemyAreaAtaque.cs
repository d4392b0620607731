/*
 * A trigger collider that flags, on AtaqueEnemy, whether an object tagged Player is inside the
 * enemy's attack zone.
 */
using UnityEngine;

namespace Quametra.Enemy
{
  public class EnemyAreaAtaque : MonoBehaviour
  {
    /// <summary>
    /// Assigned by AtaqueEnemy.Init. A trigger firing before that would find it null.
    /// </summary>
    [HideInInspector] public AtaqueEnemy ataque;

    private void OnTriggerEnter2D(Collider2D collision)
    {
      if (collision.CompareTag("Player"))
      {
        ataque.PlayerAreaAtaque = true;
      }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
      if (collision.CompareTag("Player"))
      {
        ataque.PlayerAreaAtaque = false;
      }
    }
  }
}
