/*
 * Drives an enemy's animation and pairs each action with its sound. Init caches the enemy's own
 * Animator, its parent's Animator and the controller, and pushes the speed multipliers once.
 * Walking, attacking and dying each write a direction code from 1 to 4 into an integer Animator
 * parameter, while a hit fires a trigger on the parent Animator. Timed callbacks run as coroutines
 * started on EnemyController and wait for a clip's length. The last walking direction is
 * remembered, and attacks, death and the knockback of the hero all reuse it.
 */
using System.Collections;
using UnityEngine;

namespace Quametra.Enemy
{
    [System.Serializable]
    public class AnimacaoEnemy
    {
        [Header("Clips de Animacoes")]
        public AnimationClip Ataque;
        public AnimationClip Caminhada;
        /// <summary>
        /// morte.length sets how long Morrer waits before its callback, and Ataque.length does the
        /// same for atacar.
        /// </summary>
        public AnimationClip damage, morte;
        [Header("Ajustes de velocidade Animacoes")]
        public float multiplicadorWalk = 1, multiplicadorIdle = 1, multiplicadorAtaque = 1;
        /// <summary>
        /// _animador receives the walk, attack and death integers, and _parent receives only the
        /// "dano" trigger.
        /// </summary>
        private Animator _animador, _parent;
        /// <summary>
        /// Holds 1 to 4 from the last directional walk and starts at 0, which reads as NONE.
        /// Walking with NONE leaves it unchanged, so Direcao keeps the last real heading while the
        /// enemy stands still.
        /// </summary>
        private int ultimaDirecao;
        private EnemyController _enemy;

        /// <summary>
        /// Must run before any other member is used, since all of them dereference these fields.
        /// EnemyController.Start calls it.
        /// </summary>
        public void Init(Animator animador, Animator parent, EnemyController enemy)
        {
            _animador = animador;
            _parent = parent;
            _enemy = enemy;
            _animador.SetFloat("mul-walk", multiplicadorWalk);
            _animador.SetFloat("mul-ataque", multiplicadorAtaque);
            _animador.SetFloat("mul-idle", multiplicadorIdle);
        }

        #region CONTROLE DE ANIMACOES
        public void TomarDano()
        {
            // The hurt trigger goes to the parent Animator, not to the enemy's own.
            _parent.SetTrigger("dano");
            _enemy._audio.LevandoDano();
        }

        public void Caminhar(DirecaoEnemy caminhada)
        {
            // The codes follow DirecaoEnemy's declaration order, so casting ultimaDirecao back
            // yields the same direction. For example, RIGHT writes 2 and Direcao then returns
            // RIGHT.
            switch (caminhada)
            {
                case DirecaoEnemy.UP:
                    _animador.SetInteger("caminhar", 1);
                    ultimaDirecao = 1;
                    break;
                case DirecaoEnemy.RIGHT:
                    _animador.SetInteger("caminhar", 2);
                    ultimaDirecao = 2;
                    break;
                case DirecaoEnemy.DOWN:
                    _animador.SetInteger("caminhar", 3);
                    ultimaDirecao = 3;
                    break;
                case DirecaoEnemy.LEFT:
                    _animador.SetInteger("caminhar", 4);
                    ultimaDirecao = 4;
                    break;
                // NONE sets the parameter to 0 but keeps ultimaDirecao.
                default:
                    _animador.SetInteger("caminhar", 0);
                    break;
            }
            // The walk sound is requested on every call, including NONE. AudioEnemy ignores the
            // request while another clip is still playing.
            _enemy._audio.Caminhada();
        }

        /// <summary>
        /// Sets "atacar" to the direction code, and after Ataque.length seconds sets it back to 0
        /// and runs the callback. While the parameter is nonzero, Atacando is true, which holds off
        /// AtaqueEnemy and MoveEnemy. With NONE no case matches: nothing is scheduled and only the
        /// sound plays.
        /// </summary>
        public void atacar(DirecaoEnemy direcao, System.Action esperarAtaqueFinalizar)
        {
            switch (direcao)
            {
                case DirecaoEnemy.UP:
                    _animador.SetInteger("atacar", 1);
                    _enemy.IniciarCorotina(esperarAcaoAnimacao(Ataque.length, () =>
                    {
                        _animador.SetInteger("atacar", 0);
                        // The callback is invoked directly, so it must not be null.
                        esperarAtaqueFinalizar();
                    }));
                    break;
                case DirecaoEnemy.RIGHT:
                    _animador.SetInteger("atacar", 2);
                    _enemy.IniciarCorotina(esperarAcaoAnimacao(Ataque.length, () =>
                    {
                        _animador.SetInteger("atacar", 0);
                        esperarAtaqueFinalizar();
                    }));
                    break;
                case DirecaoEnemy.DOWN:
                    _animador.SetInteger("atacar", 3);
                    _enemy.IniciarCorotina(esperarAcaoAnimacao(Ataque.length, () =>
                    {
                        _animador.SetInteger("atacar", 0);
                        esperarAtaqueFinalizar();
                    }));
                    break;
                case DirecaoEnemy.LEFT:
                    _animador.SetInteger("atacar", 4);
                    _enemy.IniciarCorotina(esperarAcaoAnimacao(Ataque.length, () =>
                    {
                        _animador.SetInteger("atacar", 0);
                        esperarAtaqueFinalizar();
                    }));
                    break;
            }
            _enemy._audio.Ataque();
        }

        /// <summary>
        /// Clears and rebinds the Animator first, so leftover walk or attack values do not compete
        /// with the death state. The death direction is then taken from Direcao. If the enemy never
        /// walked, Direcao is NONE, so no death value is set and the callback is not scheduled.
        /// </summary>
        public void Morrer(System.Action esperarAnimacao = null)
        {
            ResetarParametrosAnimator();
            switch (Direcao)
            {
                case DirecaoEnemy.UP:
                    _animador.SetInteger("morto", 1);

                    if (esperarAnimacao != null)
                    {
                        _enemy.IniciarCorotina(esperarAcaoAnimacao(morte.length, esperarAnimacao));
                    }
                    break;
                case DirecaoEnemy.RIGHT:
                    _animador.SetInteger("morto", 2);

                    if (esperarAnimacao != null)
                    {
                        _enemy.IniciarCorotina(esperarAcaoAnimacao(morte.length, esperarAnimacao));
                    }
                    break;
                case DirecaoEnemy.DOWN:
                    _animador.SetInteger("morto", 3);

                    if (esperarAnimacao != null)
                    {
                        _enemy.IniciarCorotina(esperarAcaoAnimacao(morte.length, esperarAnimacao));
                    }
                    break;
                case DirecaoEnemy.LEFT:
                    _animador.SetInteger("morto", 4);

                    if (esperarAnimacao != null)
                    {
                        _enemy.IniciarCorotina(esperarAcaoAnimacao(morte.length, esperarAnimacao));
                    }
                    break;
            }
            _enemy._audio.Morrendo();
        }
        #endregion

        #region CONTROLE CORROTINA
        /// <summary>
        /// Delay helper that runs on EnemyController, so it stops if that component's object is
        /// disabled or destroyed.
        /// </summary>
        private IEnumerator esperarAcaoAnimacao(float time, System.Action callback)
        {
            yield return new WaitForSeconds(time);
            callback();
        }
        #endregion

        #region FUNCOES
        /// <summary>
        /// Zeroes walk and attack, then Rebind restarts the Animator from its default state.
        /// </summary>
        public void ResetarParametrosAnimator()
        {
            _animador.SetInteger("caminhar", 0);
            _animador.SetInteger("atacar", 0);
            _animador.Rebind();
        }
        #endregion

        #region PROPRIEDADES
        /// <summary>
        /// True from atacar until its reset callback runs.
        /// </summary>
        public bool Atacando
        {
            get
            {
                return _animador.GetInteger("atacar") != 0;
            }
        }

        public bool Pescando
        {
            get
            {
                return _animador.GetBool("pescando");
            }
        }

        public DirecaoEnemy Direcao
        {
            get
            {
                // 0 maps to NONE, and 1 to 4 map to UP, RIGHT, DOWN and LEFT in order.
                return (DirecaoEnemy)ultimaDirecao;
            }
        }
        #endregion
    }
}
