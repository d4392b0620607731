/*
 * Tests of the hero in the loaded dungeon scene: walking and its animation, melee hits on enemies,
 * death ignoring input, the damage flag on the parent's animator, and fishing at the spot tagged
 * "Pesca". Each test reloads the scene with Cena.Carregar, then advances time with Host.Frame and
 * Host.Run, passing the keys held. Lancar gives both fishing tests the same fixed 1 to 2 s wait
 * and cast.
 */
using Quametra.Enemy;
using Quametra.Player;
using UnityEngine;
using Xunit;

public class HeroiTests
{
    [Fact]
    public void TeclaSeguradaMoveOHeroiNaVelocidadeESemTeclaEleFicaParado()
    {
        var heroi = Cena.Carregar();
        var animador = heroi.GetComponent<Animator>();

        Host.Run(1, KeyCode.D);
        // The hero starts at x 0, so after 1 s of D its x should equal Velocidade; three decimals
        // leave room for frame rounding.
        Assert.Equal(heroi.move.Velocidade, heroi.transform.position.x, 3);
        Assert.Equal(0, heroi.transform.position.y);
        Assert.Equal(2, animador.GetInteger("caminhar"));

        // A second without keys must leave x unchanged, so the hero stops at once and does not
        // drift.
        Host.Run(1);
        Assert.Equal(heroi.move.Velocidade, heroi.transform.position.x, 3);
        Assert.Equal(0, animador.GetInteger("caminhar"));
    }

    [Fact]
    public void AtaqueAtingeOsInimigosNaAreaEmpurraSoOEmpurravelEMataQuemChegaAZero()
    {
        var heroi = Cena.Carregar();
        // Kind 0 is expected to be pushed and kind 1 to stay put; both stand one unit above the
        // hero, inside the attack's reach.
        var empurravel = Cena.NovoInimigo(0, 0, 1);
        var firme = Cena.NovoInimigo(1, 0.5f, 1);
        // One frame lets the new enemies wake before their start positions are read.
        Host.Frame();
        var yEmpurravel = empurravel.transform.position.y;
        var yFirme = firme.transform.position.y;

        Host.Frame(KeyCode.J);
        Host.Run(0.2f);
        // Enemies start with 3 life, so each hit enemy should have lost exactly valorDano.
        Assert.Equal(3 - heroi.ataque.valorDano, empurravel._caractesristicas.Vida);
        Assert.Equal(3 - heroi.ataque.valorDano, firme._caractesristicas.Vida);
        // The pushable enemy sits above the hero, so the push moves it up by DistanciaRecuo.
        Assert.Equal(yEmpurravel + empurravel._move.DistanciaRecuo, empurravel.transform.position.y, 2);
        Assert.Equal(yFirme, firme.transform.position.y);

        // Life equal to valorDano means the next hit brings it to 0.
        firme._caractesristicas.Vida = heroi.ataque.valorDano;
        Host.Run(0.4f);
        // The log is captured to show that killing the enemy does not run the hero's death
        // message.
        var log = Cena.Log(() => Host.Frame(KeyCode.K));
        Assert.True(firme._caractesristicas.Morto);
        Assert.DoesNotContain("Player Morto", log);
        Assert.False(heroi.caracteristica.Morto);
    }

    [Fact]
    public void HeroiSemVidaNaoObedeceMaisETocaMorto()
    {
        var heroi = Cena.Carregar();

        // Damage equal to the current life brings the hero to 0; with false and NONE there is no
        // push, so an x still at 0 shows D was ignored.
        heroi.caracteristica.LevarDano(heroi.caracteristica.Vida, false, DirecaoEnemy.NONE);
        Host.Run(1, KeyCode.D, KeyCode.J);

        Assert.Equal(0, heroi.transform.position.x);
        Assert.Equal(1, heroi.GetComponent<Animator>().GetInteger("morto"));
        Assert.Equal(0, heroi.GetComponent<Animator>().GetInteger("atacar"));
    }

    [Fact]
    public void TeclaBTocaODanoNoAnimatorDoPai()
    {
        var heroi = Cena.Carregar();
        // The damage flag is read from the Animator of the hero's parent object, not the hero's
        // own.
        var pai = heroi.transform.parent.GetComponent<Animator>();
        Assert.False(pai.GetBool("dano"));

        Host.Frame(KeyCode.B);

        Assert.True(pai.GetBool("dano"));
    }
}

public class PescaTests
{
    static Vector3 Ponto => GameObject.FindGameObjectWithTag("Pesca").transform.position;

    /// <summary>
    /// Stands the hero beside the spot with a wait of 1 s, and casts with Space.
    /// </summary>
    static PlayerController Lancar()
    {
        var heroi = Cena.Carregar();
        // With the wait fixed to 1 to 2 s, a Space at 1.5 s is expected to land inside the bite
        // window.
        heroi.pesca.minTempoPescando = 1;
        heroi.pesca.maxTempoPescando = 2;
        Cena.Colocar(heroi, Ponto.x + 0.5f, Ponto.y);
        Host.Frame();
        Host.Frame(KeyCode.Space);
        return heroi;
    }

    [Fact]
    public void EspacoNoPontoLancaEEspacoNaJanelaFisgaOPeixe()
    {
        var heroi = Lancar();
        var animador = heroi.GetComponent<Animator>();

        // Casting snaps the hero's x onto the spot.
        Assert.Equal(Ponto.x, heroi.transform.position.x);
        Assert.True(heroi.pesca.pescando);
        Assert.Equal(1, animador.GetInteger("fish-start"));

        Host.Run(1.5f);
        Host.Frame(KeyCode.Space);
        Host.Run(1.6f);
        Assert.True(animador.GetBool("fish-get"));
        Host.Run(2);
        Assert.False(heroi.pesca.pescando);
    }

    [Fact]
    public void JanelaPerdidaLancaDeNovoEPCancelaAteSairDoPonto()
    {
        var heroi = Lancar();
        var animador = heroi.GetComponent<Animator>();

        // Without Space, fish-start drops to 0 at 1.5 s and is back at 1 by 3.1 s: the line is
        // cast again with no catch.
        Host.Run(1.5f);
        Assert.Equal(0, animador.GetInteger("fish-start"));
        Host.Run(1.6f);
        Assert.Equal(1, animador.GetInteger("fish-start"));
        Assert.False(animador.GetBool("fish-get"));

        Host.Frame(KeyCode.P);
        Assert.False(heroi.pesca.pescando);
        Assert.Equal(0, animador.GetInteger("fish-start"));
        var fonte = heroi.GetComponent<AudioSource>();
        // Clearing the clip shows that one frame at the spot sets a clip again.
        fonte.clip = null;
        Host.Frame();
        Assert.NotNull(fonte.clip);
        // Space right after P must not cast again while the hero is still at the spot; only
        // walking away and back allows it.
        Host.Frame(KeyCode.Space);
        Assert.False(heroi.pesca.pescando);

        Host.Run(0.5f, KeyCode.D);
        Host.Run(0.5f, KeyCode.A);
        Host.Frame(KeyCode.Space);
        Assert.True(heroi.pesca.pescando);
    }
}
