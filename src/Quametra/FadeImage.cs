/*
 * Animates the alpha of a UI Image between minimo and maximo, or of a SpriteRenderer when no Image
 * is assigned. Other classes reach it through a static Instance. A call to _fade records the start
 * time, chooses the direction and starts a coroutine. While the fade runs, Update eases the alpha
 * with SmoothStep each frame. After duracao seconds the coroutine stops the per-frame updates,
 * snaps the alpha to its end value and runs the optional callback. A new call stops any pending
 * coroutine on this object, so the callback of an interrupted fade never runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Quametra
{
    public class FadeImage : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake. If several instances exist, whichever awakes last is used.
        /// </summary>
        public static FadeImage Instance;

        [SerializeField] private Image imagem;
        [SerializeField] private SpriteRenderer sprite;
        [SerializeField] private float maximo = 1;
        [SerializeField] private float duracao = 2;
        [SerializeField] private float minimo;
        float startTime;
        float finishTime;
        bool madeFadeIn;
        /// <summary>
        /// While true, Update applies the easing every frame. The end coroutine sets it false.
        /// </summary>
        bool fadeOparation;

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            // Only sets a start time. No fade runs until _fade is called.
            definirTempo();
        }

        void Update()
        {
            if (fadeOparation)
            {
                if (madeFadeIn)
                    realizarFadeIn();
                else
                    realizarFadeOut();
            }
        }
        void realizarFadeIn()
        {
            // Progress is elapsed time over duration, and SmoothStep clamps it to 0..1. For
            // example, with duracao 2 and 1 second elapsed, t is 0.5, and a fade from 0 to 1 gives
            // alpha 0.5. Only alpha changes; RGB is kept.
            var time = (Time.time - startTime) / duracao;
            if (imagem != null)
                imagem.color = new Color(imagem.color.r, imagem.color.g, imagem.color.b, Mathf.SmoothStep(minimo, maximo, time));
            else
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.SmoothStep(minimo, maximo, time));
        }

        void realizarFadeOut()
        {   
            // Same easing as the fade-in, run from maximo down to minimo.
            var time = (Time.time - startTime) / duracao;
            if (imagem != null)
                imagem.color = new Color(imagem.color.r, imagem.color.g, imagem.color.b, Mathf.SmoothStep(maximo, minimo, time));
            else
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, Mathf.SmoothStep(maximo, minimo, time));
        }

        void definirTempo()
        {
            startTime = Time.time;
        }

        IEnumerator finalizarOperacaoFade(Action callback)
        {
            // Waits the duration in effect when the coroutine started, then sets the exact end
            // alpha, so the last eased frame cannot leave it slightly short.
            yield return new WaitForSeconds(duracao);
            fadeOparation = false;
            if (madeFadeIn)
            {
                if (imagem != null)
                    imagem.color = new Color(imagem.color.r, imagem.color.g, imagem.color.b, maximo);
                else
                    sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, maximo);
            }
            else
            {
                if (imagem != null)
                    imagem.color = new Color(imagem.color.r, imagem.color.g, imagem.color.b, minimo);
                else
                    sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, minimo);
            }

            if (callback != null)
                callback();
        }

        /// <summary>
        /// A duration of 0 keeps the previous duracao instead of replacing it. A non-zero value is
        /// stored and used by later fades too, including those started through the other overload.
        /// </summary>
        public void  _fade(float duracao, bool fade, Action callback = null)
        {
            if(duracao != 0)
                this.duracao = duracao;

            definirTempo();
            madeFadeIn = fade;
            fadeOparation = true;
            // Stopping all coroutines first means only the newest fade finishes and calls back.
            StopAllCoroutines();
            StartCoroutine(finalizarOperacaoFade(callback));
        }

        /// <summary>
        /// Uses whatever duracao was last stored and runs no callback.
        /// </summary>
        public void _fade(bool fade)
        {
            definirTempo();
            madeFadeIn = fade;
            fadeOparation = true;
            StopAllCoroutines();
            StartCoroutine(finalizarOperacaoFade(null));
        }
    }
}
