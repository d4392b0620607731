/*
 * Holds the serializable parts that PlayerController keeps and drives. AudioPlayer picks a random
 * clip for each action, AnimacaoPlayer sets Animator parameters by direction, PescarPlayer runs
 * the fishing loop and AtaquePlayer damages the enemies gathered by the attack trigger. None of
 * these classes is a MonoBehaviour, so all their timed waits run as coroutines on
 * PlayerController.Instance. That makes them depend on that singleton, and on its coroutines not
 * being stopped early. PescarPlayer.CancelarPesca stops every one of them, then frees the audio
 * lock and resets the animator so neither is left stuck.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Quametra.Enemy;
using Quametra.Player;


namespace Quametra.Player
{
    [Serializable]
    public class AudioPlayer
    {
        public AudioClip[] caminhada;
        public AudioClip[] ataque;
        public AudioClip[] levandoDano;
        public AudioClip[] morrendo;
        public AudioClip[] pescando;

        AudioSource Fonte;
        /// <summary>
        /// A single lock shared by all five actions. While any clip plays, every other request is
        /// dropped, not queued, until the wait for that clip's length ends.
        /// </summary>
        bool esperarAudio;

        /// <summary>
        /// Must run before any play method, since each of them uses Fonte.
        /// </summary>
        public void Init(AudioSource fonte)
        {
            Fonte = fonte;
        }

        public void Caminhada()
        {
            if (!esperarAudio && caminhada.Length != 0)
            {
                esperarAudio = true;
                // The integer Random.Range excludes its maximum. With three clips, the index is 0,
                // 1 or 2.
                var audio = caminhada[UnityEngine.Random.Range(0, caminhada.Length)];
                Fonte.clip = audio;
                // Stopping before playing restarts the source from the start of the new clip.
                Fonte.Stop();
                Fonte.Play();
                // The lock is released after the clip's length in scaled time, through a coroutine
                // on the player's controller.
                PlayerController.Instance.IniciarCorotina(EsperarAudioFinalizar(audio.length, () => { 
                    esperarAudio = false; }));
            }
        }

        public void Ataque()
        {
            if (!esperarAudio && ataque.Length != 0)
            {
                esperarAudio = true;
                var audio = ataque[UnityEngine.Random.Range(0, ataque.Length)];
                Fonte.clip = audio;
                Fonte.Stop();
                Fonte.Play();
                PlayerController.Instance.IniciarCorotina(EsperarAudioFinalizar(audio.length, () => { 
                    esperarAudio = false; }));
            }
        }

        public void LevandoDano()
        {
            if (!esperarAudio && levandoDano.Length!= 0)
            {
                esperarAudio = true;
                var audio = levandoDano[UnityEngine.Random.Range(0, levandoDano.Length)];
                Fonte.clip = audio;
                Fonte.Stop();
                Fonte.Play();
                PlayerController.Instance.IniciarCorotina(EsperarAudioFinalizar(audio.length, () => { 
                    esperarAudio = false; }));
            }
        }

        public void Morrendo()
        {
            if (!esperarAudio && morrendo.Length != 0)
            {
                esperarAudio = true;
                var audio = morrendo[UnityEngine.Random.Range(0, morrendo.Length)];
                Fonte.clip = audio;
                Fonte.Stop();
                Fonte.Play();
                PlayerController.Instance.IniciarCorotina(EsperarAudioFinalizar(audio.length, () => { 
                    esperarAudio = false; }));
            }
        }

        public void Pescando()
        {
            if (!esperarAudio && pescando.Length != 0)
            {
                esperarAudio = true;
                var audio = pescando[UnityEngine.Random.Range(0, pescando.Length)];
                Fonte.clip = audio;
                Fonte.Stop();
                Fonte.Play();
                PlayerController.Instance.IniciarCorotina(EsperarAudioFinalizar(audio.length, () => { 
                    esperarAudio = false; }));
            }
        }

        /// <summary>
        /// Frees the lock when its wait was stopped before the clip ended.
        /// </summary>
        public void LiberarAudio()
        {
            esperarAudio = false;
        }

        IEnumerator EsperarAudioFinalizar(float time, Action callback)
        {
            yield return new WaitForSeconds(time);
            callback();
        }
    }
    [Serializable]
    public class AnimacaoPlayer
    {
        [Header("Ajustes de velocidade Animacoes")]
        public float multiplicadorWalk = 1;
        public float multiplicadorIdle = 1;
        public float multiplicadorAtaque = 1;

        [Header("Clips de Animacoes")]
        public AnimationClip Ataque;
        public AnimationClip Caminhada;
        public AnimationClip damage;
        public AnimationClip morte;
        public AnimationClip startPeca;

        Animator _animador;
        Animator _parent;
        /// <summary>
        /// Starts at 1, and only Caminhar updates it, so the last facing survives idle frames.
        /// Direcao casts it straight back to DirecaoPlayer.
        /// </summary>
        int ultimaDirecao = 1;

        /// <summary>
        /// The speed multipliers are sent once here. Changing the fields later has no effect unless
        /// Init runs again.
        /// </summary>
        public void Init(Animator animador, Animator parent)
        {
            _animador = animador;
            _parent = parent;
            _animador.SetFloat("mul-walk", multiplicadorWalk);
            _animador.SetFloat("mul-ataque", multiplicadorAtaque);
            _animador.SetFloat("mul-idle", multiplicadorIdle);
        }

        /// <summary>
        /// Clears the walk, attack and fish parameters and rebinds the animator first, so the death
        /// value is set on a fresh state. The optional callback runs after morte's length. The
        /// death sound is requested whatever the direction.
        /// </summary>
        public void Morrer(Action esperarAnimacao = null)
        {
            ResetarParametrosAnimator();
            switch (Direcao)
            {
                case DirecaoPlayer.UP:
                    _animador.SetInteger("morto", 1);
                    if (esperarAnimacao != null)
                        PlayerController.Instance.IniciarCorotina(esperarAcaoAnimacao(morte.length, esperarAnimacao));
                    break;
                case DirecaoPlayer.RIGHT:
                    _animador.SetInteger("morto", 2);
                    if (esperarAnimacao != null)
                        PlayerController.Instance.IniciarCorotina(esperarAcaoAnimacao(morte.length, esperarAnimacao));
                    break;
                case DirecaoPlayer.DOWN:
                    _animador.SetInteger("morto", 3);
                    if (esperarAnimacao != null)
                        PlayerController.Instance.IniciarCorotina(esperarAcaoAnimacao(morte.length, esperarAnimacao));
                    break;
                case DirecaoPlayer.LEFT:
                    _animador.SetInteger("morto", 4);
                    if (esperarAnimacao != null)
                        PlayerController.Instance.IniciarCorotina(esperarAcaoAnimacao(morte.length, esperarAnimacao));
                    break;
                default:
                     break;
            }
            PlayerController.Instance._audio.Morrendo();
        }

        /// <summary>
        /// INIT sets fish-start to the last walking direction and returns it to 0 after time
        /// seconds. WHILE and FINISH fire triggers instead. In each case the callback runs after
        /// time seconds, and the fishing sound is requested on every call, subject to the audio
        /// lock.
        /// </summary>
        public void Pescar(PescaPlayer pesca, float time = 0, Action callback = null)
        {
            switch (pesca)
            {
                case PescaPlayer.INIT:
                    _animador.SetInteger("fish-start", ultimaDirecao);
                    PlayerController.Instance.IniciarCorotina(esperarAcaoAnimacao(time, () => { 
                        _animador.SetInteger("fish-start", 0);
                        if (callback != null)
                            callback();
                    }));
                    break;
                case PescaPlayer.WHILE:
                    _animador.SetTrigger("fish-atencao");
                    PlayerController.Instance.IniciarCorotina(esperarAcaoAnimacao(time, () => {
                        if (callback != null)
                            callback();
                    }));
                    break;
                case PescaPlayer.FINISH:
                    _animador.SetTrigger("fish-get");
                    PlayerController.Instance.IniciarCorotina(esperarAcaoAnimacao(time, () => {
                        if (callback != null)
                            callback();
                    }));
                    break;
                default:
                    break;
            }
            PlayerController.Instance._audio.Pescando();
        }

        /// <summary>
        /// Only the damage trigger on the parent Animator is set, so walk and attack parameters are
        /// left as they are.
        /// </summary>
        public void TomarDano(Action esperarAnimacao = null)
        {
            _parent.SetTrigger("dano");
            if (esperarAnimacao != null)
                PlayerController.Instance.IniciarCorotina(esperarAcaoAnimacao(damage.length, esperarAnimacao));
            
            PlayerController.Instance._audio.LevandoDano();
        }

        /// <summary>
        /// Can be called every frame. An unmatched direction sets caminhar to 0 without changing
        /// the stored facing, and the walk sound plays only when the audio lock is free.
        /// </summary>
        public void Caminhar(DirecaoPlayer caminhada)
        {
            switch (caminhada)
            {
                case DirecaoPlayer.UP:
                    _animador.SetInteger("caminhar", 1);
                    ultimaDirecao = 1;
                    break;
                case DirecaoPlayer.RIGHT:
                    _animador.SetInteger("caminhar", 2);
                    ultimaDirecao = 2;
                    break;
                case DirecaoPlayer.DOWN:
                    _animador.SetInteger("caminhar", 3);
                    ultimaDirecao = 3;
                    break;
                case DirecaoPlayer.LEFT:
                    _animador.SetInteger("caminhar", 4);
                    ultimaDirecao = 4;
                    break;
                default:
                    _animador.SetInteger("caminhar", 0);
                    break;
            }
            PlayerController.Instance._audio.Caminhada();
        }

        /// <summary>
        /// The animator parameter itself acts as the attack lock. It stays non-zero for Ataque's
        /// length, then returns to 0 just before the callback runs. For an unmatched direction no
        /// timer starts and the callback is never called.
        /// </summary>
        public void atacar(DirecaoPlayer direcao, Action esperarAtaqueFinalizar)
        {

            switch (direcao)
            {
                case DirecaoPlayer.UP:
                    _animador.SetInteger("atacar", 1);
                    PlayerController.Instance.IniciarCorotina(esperarAcaoAnimacao(Ataque.length, () => { _animador.SetInteger("atacar", 0); esperarAtaqueFinalizar(); }));
                    break;
                case DirecaoPlayer.RIGHT:
                    _animador.SetInteger("atacar", 2);
                    PlayerController.Instance.IniciarCorotina(esperarAcaoAnimacao(Ataque.length, () => { _animador.SetInteger("atacar", 0); esperarAtaqueFinalizar(); }));
                    break;
                case DirecaoPlayer.DOWN:
                    _animador.SetInteger("atacar", 3);
                    PlayerController.Instance.IniciarCorotina(esperarAcaoAnimacao(Ataque.length, () => { _animador.SetInteger("atacar", 0); esperarAtaqueFinalizar(); }));
                    break;
                case DirecaoPlayer.LEFT:
                    _animador.SetInteger("atacar", 4);
                    PlayerController.Instance.IniciarCorotina(esperarAcaoAnimacao(Ataque.length, () => { _animador.SetInteger("atacar", 0); esperarAtaqueFinalizar(); }));
                    break;
                default:
                    break;
            }

            PlayerController.Instance._audio.Ataque();
        }

        /// <summary>
        /// Rebind returns the animator to its default state, after the integer parameters have been
        /// cleared.
        /// </summary>
        public void ResetarParametrosAnimator()
        {
            _animador.SetInteger("caminhar", 0);
            _animador.SetInteger("atacar", 0);
            _animador.SetInteger("fish-start", 0);
            _animador.Rebind();
        }

        IEnumerator esperarAcaoAnimacao(float time, Action callback)
        {
            yield return new WaitForSeconds(time);
            callback();
        }

        /// <summary>
        /// True while the attack parameter is non-zero. AtaquePlayer uses it to ignore new attack
        /// input.
        /// </summary>
        public bool Atacando => _animador.GetInteger("atacar") != 0;

        public DirecaoPlayer Direcao => (DirecaoPlayer)ultimaDirecao;

    }

    [Serializable]
    public class PescarPlayer
    {
        /// <summary>
        /// The integer Random.Range excludes its maximum, so the wait before the attention window
        /// is 5 to 9 whole seconds with these defaults.
        /// </summary>
        public int minTempoPescando = 5, maxTempoPescando = 10;
        public float tempoEmAtencao = 1f;
        public bool AreaPesca;
        public Transform posicaoPesca;
        public bool pescando;

        bool fisgarPeixe;
        public bool Cancelado;
        bool habilitarPegarPeixe;

        public void Init()
        {
        }

        public void Update()
        {
            // Death or a cancel stops all input here, including P. Cancelado is cleared only when
            // AreaPesca leaves the fishing trigger.
            if (PlayerController.Instance.caracteristica.Morto || Cancelado)
                return;
           
            if (AreaPesca)
                if (!pescando)
                    if (Input.GetKeyDown(KeyCode.Space))
                {
                        // pescando stays true through recasts and is cleared only by
                        // FinalizarPesca or CancelarPesca, so Space cannot start a second cycle.
                        pescando = true;
                        IniciarPesca();
                }

            // Space counts only while the window is open. The press that starts a cast cannot
            // hook, because the window is still closed then.
            if (Input.GetKeyDown(KeyCode.Space))
                if (habilitarPegarPeixe)
                    fisgarPeixe = true;

            
            if(Input.GetKeyDown(KeyCode.P))
            {
                Cancelado = true;
                CancelarPesca();
            }
        }

        void IniciarPesca()
        {
            // Snaps the player to the stored fishing spot on every cast, including recasts.
            PlayerController.Instance.transform.position = posicaoPesca.position;
            var time = UnityEngine.Random.Range(minTempoPescando, maxTempoPescando);
            PlayerController.Instance.animacao.Pescar(PescaPlayer.INIT, time, AtencaoPesca);
        }

        void AtencaoPesca()
        {
            PlayerController.Instance.StartCoroutine(EsperarTempoAtencao());
        }

        /// <summary>
        /// The window opens here and stays open through this wait and through the WHILE animation
        /// wait that follows. With tempoEmAtencao 1, Space is accepted for about 2 seconds before
        /// the result is checked.
        /// </summary>
        IEnumerator EsperarTempoAtencao()
        {
            habilitarPegarPeixe = true;
            yield return new WaitForSeconds(tempoEmAtencao);
            PlayerController.Instance.animacao.Pescar(PescaPlayer.WHILE, tempoEmAtencao, () => { 
                // On a miss the cycle recasts. The flags are cleared after IniciarPesca, which
                // only schedules the next wait, so the next window starts closed.
                if (!fisgarPeixe) {
                    IniciarPesca();
                    fisgarPeixe = false;
                    habilitarPegarPeixe = false;
                    return;
                }

                PegarPeixe();
                fisgarPeixe = false;
                habilitarPegarPeixe = false;
            });
        }

        void PegarPeixe()
        {
            // The catch animation runs for 2 seconds, then FinalizarPesca clears pescando so a new
            // cast can start.
            PlayerController.Instance.animacao.Pescar(PescaPlayer.FINISH, 2f, FinalizarPesca);
        }
        
        void FinalizarPesca()
        {
            pescando = false;
        }
        
        /// <summary>
        /// Stops every coroutine running on PlayerController, not only the fishing ones, so it
        /// frees the audio lock that a stopped wait would have freed. Then it resets the animator.
        /// </summary>
        public void CancelarPesca()
        {
            pescando = false;
            fisgarPeixe = false;
            habilitarPegarPeixe = false;
            PlayerController.Instance.StopAllCoroutines();
            PlayerController.Instance._audio.LiberarAudio();
            PlayerController.Instance.animacao.ResetarParametrosAnimator();
            
        }
    }

    [Serializable]
    public class AtaquePlayer
    {
        public int valorDano;
        /// <summary>
        /// Filled and emptied by PlayerAreaAtaque's trigger callbacks. Init must create it before
        /// any trigger fires.
        /// </summary>
        public List<Quametra.Enemy.EnemyController> _enemys;

        public void Init()
        {
            _enemys = new List<Quametra.Enemy.EnemyController>();
        }

        public void Update()
        {
            // While the attack animation runs, J and K are ignored, which limits attacks to one
            // per Ataque clip length.
            if (PlayerController.Instance.animacao.Atacando)
                return;

            if (Input.GetKeyDown(KeyCode.J) || Input.GetKeyDown(KeyCode.K))
            {
                PlayerController.Instance.animacao.atacar(PlayerController.Instance.animacao.Direcao, () =>
                {

                });
                // Damage lands on the press itself, not when the animation ends, once for each
                // entry in the list. The list is then cleared, and OnTriggerStay2D refills it with
                // enemies still overlapping.
                for (int i = 0; i < _enemys.Count; i++)
                    _enemys[i]._caractesristicas.LevarDano(valorDano, PlayerController.Instance.animacao.Direcao);

                _enemys.Clear();
            }
        }

        public bool Atacando => PlayerController.Instance.animacao.Atacando;
    }
}
