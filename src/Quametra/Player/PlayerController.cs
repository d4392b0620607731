/*
 * The hero's central MonoBehaviour. It publishes itself as Instance in Awake, wires its parts in
 * Start, and runs attack and fishing in Update and movement in FixedUpdate. While the hero is dead
 * or esperarPassagemSala is set, Update does nothing and FixedUpdate only stops the body.
 */
using System.Collections;
using UnityEngine;

namespace Quametra.Player
{
    public class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it is ready for other scripts' Start and Update. If there are several
        /// heroes, the last one to wake wins.
        /// </summary>
        public static PlayerController Instance;
        #region ATTRIBUTOS PJ
        public MovePlayer move;
        public AnimacaoPlayer animacao;
        public AtaquePlayer ataque;
        public CaractesristicaPlayer caracteristica;
        public PescarPlayer pesca;
        public AudioPlayer _audio;
        #endregion

        #region CONFIGURACOES GERIAS PJ
        [HideInInspector]
        public bool esperarPassagemSala;
        #endregion

        void Awake()
        {
            Instance = this;
        }

        // Start is called before the first frame update
        void Start()
        {
            move.Init(GetComponent<Rigidbody2D>());
            // The hero must have a parent transform that carries an Animator.
            animacao.Init(GetComponent<Animator>(), transform.parent.GetComponent<Animator>());
            ataque.Init();
            pesca.Init();
            _audio.Init(GetComponent<AudioSource>());
            // VidaSlider must be assigned before this call.
            caracteristica.Init();
        }

        // Update is called once per frame
        void Update()
        {
            if (caracteristica.Morto || esperarPassagemSala)
            {
                return;
            }

            // The B key plays the hurt animation without applying damage.
            if (Input.GetKeyDown(KeyCode.B))
            {
                animacao.TomarDano();
            }
            ataque.Update();
            pesca.Update();
        }

        void FixedUpdate()
        {
            if (caracteristica.Morto || esperarPassagemSala)
            {
                // Zeroes the velocity every step so a dead or waiting hero does not drift.
                move.resetarVelocity();
                return;
            }
            move.FixedUpdate();
        }

        public void IniciarCorotina(IEnumerator corotina)
        {
            StartCoroutine(corotina);
        }
    }
}
