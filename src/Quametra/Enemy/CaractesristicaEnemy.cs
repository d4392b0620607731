/*
 * Holds an enemy's health and applies hits to it. LevarDano subtracts damage, may knock the enemy
 * back through MoveEnemy, plays the hurt animation, and starts death once Vida is zero or below.
 * Morto is derived from Vida, so EnemyController stops updating as soon as health runs out.
 */
using Quametra.Player;
using UnityEngine;

namespace Quametra.Enemy
{
    [System.Serializable]
    public class CaractesristicaEnemy
    {
        public int Vida;
        public bool PodeSerEmpurrado;
        private EnemyController _enemy;
        public void Init(EnemyController enemy)
        {
            _enemy = enemy;
        }

        public void LevarDano(int valor, DirecaoPlayer direcao)
        {
            // Vida is not clamped and can go negative. Hits after death still subtract and call
            // Morrer again.
            Vida -= valor;

            if (PodeSerEmpurrado)
            {
                // The push follows the hero's direction.
                _enemy._move.Empurrar(direcao);
                _enemy._animacoes.TomarDano();
            }
            else
            {
                _enemy._animacoes.TomarDano();
            }

            Debug.Log("Vida do Inimigo " + _enemy.name + " esta em: " + Vida);

            if (Vida <= 0)
            {
                Debug.Log("Inimigo " + _enemy.name + " Morto");

                _enemy._animacoes.Morrer(() =>
                {
                    Debug.Log("Corpo do inimigo " + _enemy.name + "Vai ficar no chão");
                });
            }
        }

        public bool Morto
        {
            get
            {
                return Vida <= 0;
            }
        }
    }
}
