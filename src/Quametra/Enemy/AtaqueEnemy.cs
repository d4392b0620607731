/*
 * Runs the enemy's attack cycle. EnemyAreaAtaque sets PlayerAreaAtaque, and Update starts one
 * DelayAtaque coroutine when the hero is inside and no cycle is running. That coroutine damages
 * the hero and plays the attack, then holds a cooldown before another cycle may begin.
 */
using System.Collections;
using Quametra.Player;
using UnityEngine;

namespace Quametra.Enemy
{
    [System.Serializable]
    public class AtaqueEnemy
    {
        /// <summary>
        /// Seconds between detecting the hero and checking for the hit.
        /// </summary>
        public float delayAtaque = 0.2f;
        /// <summary>
        /// Cooldown in seconds before the next cycle may start. With 0.2 and 2, a hero who stays in
        /// range is hit at most once every 2.2 s.
        /// </summary>
        public float frequenciaAtaque = 2;
        public int valorDano;
        public bool empurrarPlayer;
        [HideInInspector] public bool PlayerAreaAtaque;
        private AnimacaoEnemy _animacao;
        private EnemyController _enemy;
        private EnemyAreaAtaque _area;
        /// <summary>
        /// Ensures only one DelayAtaque runs at a time.
        /// </summary>
        private bool iniciouProcessoAtaque;

        public void Init(AnimacaoEnemy animacao, EnemyController enemy, EnemyAreaAtaque area)
        {
            _animacao = animacao;
            _enemy = enemy;
            _area = area;
            // Back-link that lets the trigger collider write PlayerAreaAtaque on this instance.
            _area.ataque = this;
        }

        public void Update()
        {
            if (_animacao.Atacando || iniciouProcessoAtaque)
            {
                return;
            }

            if (PlayerAreaAtaque)
            {
                iniciouProcessoAtaque = true;
                _enemy.IniciarCorotina(DelayAtaque());
            }
        }

        private IEnumerator DelayAtaque()
        {
            yield return new WaitForSeconds(delayAtaque);
            // Rechecked after the delay so the hero can dodge by leaving the area, and an enemy
            // killed meanwhile deals no damage; the cooldown still runs either way.
            if (PlayerAreaAtaque && !_enemy._caractesristicas.Morto)
            {
                // The hero is knocked back along the enemy's last walking heading.
                PlayerController.Instance.caracteristica.LevarDano(valorDano, empurrarPlayer, _enemy._animacoes.Direcao);
                // The callback is empty because atacar itself resets the attack parameter.
                _animacao.atacar(_animacao.Direcao, () =>
                {
                });
            }
            yield return new WaitForSeconds(frequenciaAtaque);
            iniciouProcessoAtaque = false;
        }

        #region PROPRIEDADES
        public bool Atacando
        {
            get
            {
                return _animacao.Atacando;
            }
        }
        #endregion

    }
}
