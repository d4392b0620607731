using Quametra.Player;
using UnityEngine;

namespace Quametra.Enemy
{
    [System.Serializable]
    public class MoveEnemy
    {
        public float Velocidade = 2;
        public float DistanciaPerseguirPlayer = 5;
        public float DistanciaRecuo = 1;
        public float VelocidadeRecuo = 5; // Controle independente da velocidade de recuo

        [HideInInspector]
        public Rigidbody2D _rb;
        private EnemyController _enemy;
        private Vector2 movimentoAnterior;

        #region RECUAR INIMIGO
        private Transform pontoRecuo;
        private bool empurrando;
        private float distanciaRecuoAnterior;
        #endregion

        public void Init(Rigidbody2D rb, EnemyController enemy)
        {
            _rb = rb;
            _enemy = enemy;
            // Inicialize o ponto de recuo do inimigo
            pontoRecuo = new GameObject("Ponto Recuo Inimigo: " + enemy.name).transform;
        }

        /// <summary>
        /// Same knockback scheme as the hero: the transform is moved directly, bypassing the
        /// rigidbody.
        /// </summary>
        public void FixedUpdate()
        {
            if (empurrando)
            {
                // Movimento controlado para evitar travamento
                // A wall that keeps the distance from shrinking ends the push too.
                var distancia = Vector2.Distance(_enemy.transform.position, pontoRecuo.position);
                if (distancia > 0.05f && distancia < distanciaRecuoAnterior)
                {
                    distanciaRecuoAnterior = distancia;
                    _enemy.transform.position = Vector2.MoveTowards(
                        _enemy.transform.position,
                        pontoRecuo.position,
                        VelocidadeRecuo * Time.deltaTime // Controle independente de velocidade
                    );
                }
                else
                {
                    empurrando = false; // Finaliza o empurrão quando atinge o destino
                }
            }

            // Evita movimentos durante ataque, na área de ataque ou durante o empurrão
            if (_enemy._animacoes.Atacando || _enemy._ataque.PlayerAreaAtaque || empurrando)
            {
                _enemy._animacoes.Caminhar(DirecaoEnemy.NONE);
                return;
            }

            // Movimento principal do inimigo
            if (Vector2.Distance(_enemy.transform.position, PlayerController.Instance.transform.position) <= DistanciaPerseguirPlayer)
            {
                // Chase is a straight line that ignores colliders, because the transform is set
                // directly.
                _enemy.transform.position = Vector2.MoveTowards(
                    _enemy.transform.position,
                    PlayerController.Instance.transform.position,
                    Velocidade * Time.deltaTime
                );

                // Determina a direção do movimento para animar e atualizar a posição anterior
                if (_enemy.transform.position.y > movimentoAnterior.y)
                {
                    _enemy._animacoes.Caminhar(DirecaoEnemy.UP);
                }
                else if (_enemy.transform.position.x > movimentoAnterior.x)
                {
                    _enemy._animacoes.Caminhar(DirecaoEnemy.RIGHT);
                }
                else if (_enemy.transform.position.y < movimentoAnterior.y)
                {
                    _enemy._animacoes.Caminhar(DirecaoEnemy.DOWN);
                }
                else
                {
                    _enemy._animacoes.Caminhar(DirecaoEnemy.LEFT);
                }

                // Atualiza a posição anterior
                movimentoAnterior = _enemy.transform.position;
            }
            else
            {
                _enemy._animacoes.Caminhar(DirecaoEnemy.NONE);
            }
        }

        /// <summary>
        /// Enemies are pushed in the hero's direction; NONE still starts a push toward the previous
        /// target.
        /// </summary>
        public void Empurrar(DirecaoPlayer direcao)
        {
            Vector2 posicaoAtual = _enemy.transform.position;

            // Define o ponto para onde o inimigo será empurrado
            switch (direcao)
            {
                case DirecaoPlayer.UP:
                    pontoRecuo.position = new Vector2(posicaoAtual.x, posicaoAtual.y + DistanciaRecuo);
                    break;
                case DirecaoPlayer.RIGHT:
                    pontoRecuo.position = new Vector2(posicaoAtual.x + DistanciaRecuo, posicaoAtual.y);
                    break;
                case DirecaoPlayer.DOWN:
                    pontoRecuo.position = new Vector2(posicaoAtual.x, posicaoAtual.y - DistanciaRecuo);
                    break;
                case DirecaoPlayer.LEFT:
                    pontoRecuo.position = new Vector2(posicaoAtual.x - DistanciaRecuo, posicaoAtual.y);
                    break;
            }

            distanciaRecuoAnterior = float.MaxValue;
            empurrando = true; // Ativa o empurrão
        }

    }
}
