/*
 * Moves the hero each physics step. A pending knockback slides the transform toward a recoil
 * point. Attacking, being pushed or fishing zeroes the velocity. Otherwise the arrow keys or WASD
 * set a velocity on the Rigidbody2D along one axis, along with the walk animation. Empurrar,
 * called when an enemy hits, places the recoil point DistanciaRecuo units away along the enemy's
 * heading.
 */
using Quametra.Enemy;
using UnityEngine;

namespace Quametra.Player
{
    [System.Serializable]
    public class MovePlayer
    {
        [Header("Velocidade de caminhada do Player")]
        public float Velocidade;
        [HideInInspector]
        public Rigidbody2D _rb;

        #region RECUAR PLAYER
        [Header("Configuracao de Empurro do Player por Parte dos Inimigos")]
        public float DistanciaRecuo = 1;
        public float VelocidadeRecuo = 5; // Controle independente da velocidade de recuo

        /// <summary>
        /// Created once in Init as a scene object and reused for every push.
        /// </summary>
        private Transform pontoRecuo;
        private bool empurrando;
        /// <summary>
        /// The previous step's distance, reset to MaxValue on each push so the first step always
        /// passes.
        /// </summary>
        private float distanciaRecuoAnterior;

        #endregion

        /// <summary>
        /// Must run before FixedUpdate or Empurrar.
        /// </summary>
        public void Init(Rigidbody2D rb)
        {
            _rb = rb;
            pontoRecuo = new GameObject("Recuo Player").transform;
        }

        public void FixedUpdate()
        {
            if (empurrando)
            {
                // Movimento controlado para evitar travamento
                var distancia = Vector2.Distance(PlayerController.Instance.transform.position, pontoRecuo.position);
                // For example, distances of 1.0, 0.9 and 0.8 keep the push going, but a repeated
                // 0.8 ends it.
                if (distancia > 0.05f && distancia < distanciaRecuoAnterior)
                {
                    distanciaRecuoAnterior = distancia;
                    // Moves the transform directly; the Rigidbody velocity is zeroed below while
                    // the push lasts. On the step where the push ends, input is handled in that
                    // same step.
                    PlayerController.Instance.transform.position = Vector2.MoveTowards(
                        PlayerController.Instance.transform.position,
                        pontoRecuo.position,
                        VelocidadeRecuo * Time.deltaTime // Controle independente de velocidade
                    );
                }
                else
                {
                    // Ends within 0.05 of the target, or as soon as the distance stops
                    // shrinking because a collider holds the hero back.
                    empurrando = false; // Finaliza o empurrão quando atinge o destino
                }
            }

            // Any of these freezes the hero and switches the walk animation to idle.
            if (PlayerController.Instance.animacao.Atacando || empurrando || PlayerController.Instance.pesca.pescando)
            {
                _rb.velocity = new Vector2(0, 0);
                PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.NONE);
                return;
            }

            // The order of the checks sets priority: up, then down, left and right. Holding two
            // keys moves along the first one only.
            if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
            {
                _rb.velocity = new Vector2(0, Velocidade);
                PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.UP);
            }
            else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
            {
                _rb.velocity = new Vector2(0, -Velocidade);
                PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.DOWN);
            }
            else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
            {
                _rb.velocity = new Vector2(-Velocidade, 0);
                PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.LEFT);
            }
            else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            {
                _rb.velocity = new Vector2(Velocidade, 0);
                PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.RIGHT);
            }
            else
            {
                _rb.velocity = new Vector2(0, 0);
                PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.NONE);
            }
        }

        /// <summary>
        /// With NONE, pontoRecuo stays where the last push left it, but the push still starts.
        /// </summary>
        public void Empurrar(DirecaoEnemy direcao)
        {
            Vector2 posicaoAtual = PlayerController.Instance.transform.position;

            switch (direcao)
            {
                case DirecaoEnemy.UP:
                    pontoRecuo.position = new Vector2(posicaoAtual.x, posicaoAtual.y + DistanciaRecuo);
                    break;
                case DirecaoEnemy.RIGHT:
                    pontoRecuo.position = new Vector2(posicaoAtual.x + DistanciaRecuo, posicaoAtual.y);
                    break;
                case DirecaoEnemy.DOWN:
                    pontoRecuo.position = new Vector2(posicaoAtual.x, posicaoAtual.y - DistanciaRecuo);
                    break;
                case DirecaoEnemy.LEFT:
                    pontoRecuo.position = new Vector2(posicaoAtual.x - DistanciaRecuo, posicaoAtual.y);
                    break;
            }

            distanciaRecuoAnterior = float.MaxValue;
            empurrando = true; // Ativa o empurrão
        }

        /// <summary>
        /// PlayerController calls this when the hero is dead or waiting on a room transition.
        /// </summary>
        public void resetarVelocity()
        {
            _rb.velocity = new Vector2(0, 0);
            PlayerController.Instance.animacao.Caminhar(DirecaoPlayer.NONE);
        }

    }
}
