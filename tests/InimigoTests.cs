/*
 * Tests of enemies: chasing only within DistanciaPerseguirPlayer, attack timing and push on the
 * hero for both spawner kinds, pushes ending against a wall, and death in the pit. Positions are
 * set with Cena.Colocar and time advanced with Host.Run.
 */
using System;
using Quametra.Enemy;
using Quametra.Player;
using UnityEngine;
using Xunit;

public class InimigoTests
{
    [Fact]
    public void InimigoCriadoPersegueOHeroiSoDePerto()
    {
        var heroi = Cena.Carregar();
        var inimigo = Cena.Inimigo();
        var inicio = inimigo.transform.position;

        Host.Run(1);
        // With the hero far away the scene's enemy must not move at all in 1 s.
        Assert.Equal(inicio.x, inimigo.transform.position.x);

        // One unit inside the chase distance, to its left, so the enemy walks left: after 0.5 s
        // its x is start minus Velocidade times 0.5.
        Cena.Colocar(heroi, inicio.x - inimigo._move.DistanciaPerseguirPlayer + 1, inicio.y);
        Host.Run(0.5f);
        Assert.Equal(inicio.x - inimigo._move.Velocidade * 0.5f, inimigo.transform.position.x, 2);
    }

    /// <summary>
    /// From 3 units away the enemy walks into reach in about 0.9 s, then hits after delayAtaque.
    /// </summary>
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void InimigoNaAreaAtacaDepoisDoDelayUmaVezPorCicloEEmpurraSeEmpurrarPlayer(int tipo)
    {
        var heroi = Cena.Carregar();
        var inimigo = Cena.NovoInimigo(tipo, 3, 0);
        var ataque = inimigo._ataque;

        // The hero starts with 10 life; at 1.3 s the enemy is in reach but must not have hit yet.
        Host.Run(1.3f);
        Assert.Equal(10, heroi.caracteristica.Vida);
        Assert.Equal(0, heroi.transform.position.x);

        Host.Run(ataque.frequenciaAtaque);
        Assert.Equal(10 - ataque.valorDano, heroi.caracteristica.Vida);
        Assert.Equal(10 - ataque.valorDano, heroi.caracteristica.VidaSlider.value);
        // Only an enemy with empurrarPlayer pushes the hero, left by DistanciaRecuo; otherwise x
        // stays 0.
        Assert.Equal(ataque.empurrarPlayer ? -heroi.move.DistanciaRecuo : 0, heroi.transform.position.x, 1);
    }

    /// <summary>
    /// After every step a wall half a unit behind each puts them back, as the physics would.
    /// </summary>
    [Fact]
    public void EmpurraoContraAParedeTerminaEHeroiEInimigoVoltamAAndar()
    {
        var heroi = Cena.Carregar();
        var inimigo = Cena.NovoInimigo(0, 0, 4);
        Host.Frame();

        // LEFT pushes the hero toward negative x and UP pushes the enemy above it farther up,
        // against the walls clamped below.
        heroi.caracteristica.LevarDano(1, true, DirecaoEnemy.LEFT);
        inimigo._caractesristicas.LevarDano(1, DirecaoPlayer.UP);
        for (int i = 0; i < 10; i++)
        {
            Host.Frame();
            Cena.Colocar(heroi, Math.Max(heroi.transform.position.x, -0.5f), 0);
            Cena.Colocar(inimigo, 0, Math.Min(inimigo.transform.position.y, 4.5f));
        }
        Host.Run(0.5f, KeyCode.D);

        // Reaching about x 2 after 0.5 s of D shows the push ended and input works again; an enemy
        // y below 4 shows it chases again.
        Assert.Equal(2, heroi.transform.position.x, 1);
        Assert.True(inimigo.transform.position.y < 4);
    }

    [Fact]
    public void QuemCaiNoBuracoMorreESomeDepoisDeTempoParamatar()
    {
        var heroi = Cena.Carregar();
        var inimigo = Cena.Inimigo();
        var posicao = Cena.Componente<CairBuraco>().transform.position;

        Cena.Colocar(inimigo, posicao.x, posicao.y);
        // The hero starts 1.5 units above the pit and walks down onto it with S.
        Cena.Colocar(heroi, posicao.x, posicao.y + 1.5f);
        Host.Run(0.2f, KeyCode.S);
        Assert.True(inimigo._caractesristicas.Morto);
        Assert.True(heroi.caracteristica.Morto);
        Assert.True(heroi.GetComponent<SpriteRenderer>().enabled);

        // Both still show just after dying; a second later sprite and collider are off for both.
        Host.Run(1);
        Assert.False(heroi.GetComponent<SpriteRenderer>().enabled);
        Assert.False(heroi.GetComponent<BoxCollider2D>().enabled);
        Assert.False(inimigo.GetComponent<SpriteRenderer>().enabled);
        Assert.False(inimigo.GetComponent<BoxCollider2D>().enabled);
    }
}
