/*
 * Plays a randomly chosen clip for walking, attacking, being hurt or dying on a single
 * AudioSource. One shared flag blocks any new sound, of any kind, until the current clip's length
 * has passed, so a death sound is skipped if another clip is still running. The wait runs as a
 * coroutine on the EnemyController found on the AudioSource's GameObject.
 */
using System.Collections;
using UnityEngine;

namespace Quametra.Enemy
{
    [System.Serializable]
    public class AudioEnemy
    {
        /// <summary>
        /// An empty array makes its method do nothing. Length is read, so the arrays must not be
        /// null.
        /// </summary>
        public UnityEngine.AudioClip[] caminhada, ataque, levandoDano, morrendo;
        private AudioSource Fonte;
        private EnemyController _enemy;
        /// <summary>
        /// Set when a clip starts and cleared by the coroutine after that clip's length.
        /// </summary>
        private bool esperarAudio;

        public void Init(AudioSource fonte)
        {
            Fonte = fonte;
            // The controller is looked up on the same GameObject as the source. A null source
            // gives a null controller.
            _enemy = fonte != null ? fonte.GetComponent<EnemyController>() : null;
        }

        public void Caminhada()
        {
            if (!esperarAudio && caminhada.Length != 0)
            {
                esperarAudio = true;
                // Random.Range with integers excludes the upper bound, so a Length of 3 picks
                // index 0, 1 or 2.
                AudioClip audio = caminhada[UnityEngine.Random.Range(0, caminhada.Length)];
                Fonte.clip = audio;
                // Stop before Play makes the new clip start from its beginning.
                Fonte.Stop();
                Fonte.Play();

                IniciarEspera(EsperarAudioFinalizar(audio.length, () =>
                {
                    esperarAudio = false;
                }));
            }
        }

        public void Ataque()
        {
            if (!esperarAudio && ataque.Length != 0)
            {
                esperarAudio = true;
                AudioClip audio = ataque[UnityEngine.Random.Range(0, ataque.Length)];
                Fonte.clip = audio;
                Fonte.Stop();
                Fonte.Play();

                IniciarEspera(EsperarAudioFinalizar(audio.length, () =>
                {
                    esperarAudio = false;
                }));
            }
        }

        public void LevandoDano()
        {
            if (!esperarAudio && levandoDano.Length != 0)
            {
                esperarAudio = true;
                AudioClip audio = levandoDano[UnityEngine.Random.Range(0, levandoDano.Length)];
                Fonte.clip = audio;
                Fonte.Stop();
                Fonte.Play();

                IniciarEspera(EsperarAudioFinalizar(audio.length, () =>
                {
                    esperarAudio = false;
                }));
            }
        }

        public void Morrendo()
        {
            if (!esperarAudio && morrendo.Length != 0)
            {
                esperarAudio = true;
                AudioClip audio = morrendo[UnityEngine.Random.Range(0, morrendo.Length)];
                Fonte.clip = audio;
                Fonte.Stop();
                Fonte.Play();

                IniciarEspera(EsperarAudioFinalizar(audio.length, () =>
                {
                    esperarAudio = false;
                }));
            }
        }

        private void IniciarEspera(IEnumerator corotina)
        {
            // Without a controller no coroutine runs, so esperarAudio stays true and this source
            // plays no further clip.
            if (_enemy != null)
            {
                _enemy.IniciarCorotina(corotina);
            }
        }

        private IEnumerator EsperarAudioFinalizar(float time, System.Action callback)
        {
            yield return new WaitForSeconds(time);
            callback();
        }
    }
}
