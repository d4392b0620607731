/*
 * Hosts an enemy's serializable parts. Start wires animation, attack, movement, health and audio
 * to this object's components. Update runs the attack cycle and FixedUpdate runs the movement, and
 * both stop once the hero or the enemy is dead.
 */
using System.Collections;
using Quametra.Player;
using UnityEngine;

namespace Quametra.Enemy
{
    /// <summary>
    /// The declaration order fixes the values 0 to 4 that AnimacaoEnemy writes and casts back.
    /// </summary>
    public enum DirecaoEnemy
    {
        NONE,
        UP,
        RIGHT,
        DOWN,
        LEFT,
    }

    public class EnemyController : MonoBehaviour
    {
        public AtaqueEnemy _ataque;
        public AnimacaoEnemy _animacoes;
        public MoveEnemy _move;
        public CaractesristicaEnemy _caractesristicas;
        public AudioEnemy _audio;
        // Start is called before the first frame update
        void Start()
        {
            // The enemy must have a parent transform that carries an Animator.
            _animacoes.Init(GetComponent<Animator>(), transform.parent.GetComponent<Animator>(), this);
            // GetComponentInChildren also searches this object itself.
            _ataque.Init(_animacoes, this, GetComponentInChildren<EnemyAreaAtaque>());
            _move.Init(GetComponent<Rigidbody2D>(), this);
            _caractesristicas.Init(this);
            _audio.Init(GetComponent<AudioSource>());
        }

        // Update is called once per frame
        void Update()
        {
            // Relies on PlayerController.Instance, which the hero sets in Awake.
            if (PlayerController.Instance.caracteristica.Morto || _caractesristicas.Morto)
            {
                return;
            }

            _ataque.Update();
        }

        void FixedUpdate()
        {
            if (PlayerController.Instance.caracteristica.Morto || _caractesristicas.Morto)
            {
                return;
            }

            _move.FixedUpdate();
        }

        /// <summary>
        /// Lets the parts that are not MonoBehaviours run coroutines, which stop along with this
        /// component.
        /// </summary>
        public void IniciarCorotina(IEnumerator corotina)
        {
            StartCoroutine(corotina);
        }
    }
}
