/*
 * Works as a kill zone. When the player or an enemy enters its trigger, it deals 1000 damage
 * through that character's own damage method. After tempoParamatar seconds it hides the
 * character's sprite and disables its box collider. Colliders with any other tag are ignored. The
 * delayed hiding runs as a coroutine on this object, so it does not happen if this object is
 * disabled or destroyed before the wait ends.
 */
using Quametra.Enemy;
using Quametra.Player;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CairBuraco : MonoBehaviour
{
    public float tempoParamatar;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // The player's facing is read from the PlayerController singleton and cast to the
            // enemy direction enum that this damage method takes.
            collision.GetComponent<PlayerController>().caracteristica.LevarDano(1000, false, (DirecaoEnemy)PlayerController.Instance.animacao.Direcao);
            
            StartCoroutine(Matar(() => {
                collision.GetComponent<SpriteRenderer>().enabled = false;
                collision.GetComponent<BoxCollider2D>().enabled = false;
            }));
        }
        else if (collision.CompareTag("Enemy"))
        {
            // The enemy's facing is cast to the player direction enum that the enemy's damage
            // method takes.
            collision.GetComponent<EnemyController>()._caractesristicas.LevarDano(1000, (DirecaoPlayer)collision.GetComponent<EnemyController>()._animacoes.Direcao);

            StartCoroutine(Matar(() => {
                collision.GetComponent<SpriteRenderer>().enabled = false;
                collision.GetComponent<BoxCollider2D>().enabled = false;
            }));
        }
        
    }

    /// <summary>
    /// Waits tempoParamatar seconds of scaled time and then runs the callback.
    /// </summary>
    IEnumerator Matar(Action callback)
    {
        yield return new WaitForSeconds(tempoParamatar);
        callback();
    }
}
