/*
 * Holds the hero's health and shows it on a UI Slider. Init sets the slider's range from the
 * starting Vida. LevarDano subtracts damage, updates the bar, may knock the hero back, plays the
 * hurt animation and starts death at zero or below.
 */
using System;
using Quametra.Enemy;
using UnityEngine;
using UnityEngine.UI;

namespace Quametra.Player
{
    [System.Serializable]
    public class CaractesristicaPlayer
    {
        public int Vida;
        public Slider VidaSlider;

        public void Init()
        {
            // With a starting Vida of 10, a hit of 3 shows 7 out of 10.
            VidaSlider.maxValue = Vida;
            VidaSlider.value = Vida;
        }

        public void LevarDano(int valor, bool empurrar, DirecaoEnemy direcao)
        {
            Vida -= valor;

            // The Slider clamps to its range, so negative health shows as an empty bar.
            VidaSlider.value = Vida;

            if (empurrar)
            {
                // The push follows the enemy's last walking heading.
                PlayerController.Instance.move.Empurrar(direcao);
                PlayerController.Instance.animacao.TomarDano();
            }
            else
            {
                PlayerController.Instance.animacao.TomarDano();
            }

            Debug.Log("Vida do player " + Vida);

            if (Vida <= 0)
            {
                Debug.Log("Player Morto");

                PlayerController.Instance.animacao.Morrer(() =>
                {
                    Debug.Log("Reiniciar Scene");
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
