using Quametra;
using Quametra.Enemy;
using Quametra.Player;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dungeon scene, built in code as a Unity scene file would hold it: three rooms, the hero,
/// the fade, a fishing spot, a pit, a Destroyer and an enemy spawner. No art: blank sprites.
/// </summary>
public static class Masmorra
{
    public const string Nome = "Masmorra";

    /// <summary>
    /// Does what the menu's button would: an object with LoadScene loads nomeCena. False when the
    /// scene could not be loaded.
    /// </summary>
    public static bool Carregar(string nomeCena)
    {
        Host.RegisterScene(Nome, Construir);
        var menu = new GameObject("Menu").AddComponent<LoadScene>();
        menu.sceneName = nomeCena;
        menu.loadScene();
        return Host.LoadedScene == nomeCena;
    }

    static void Construir()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);

        var tela = new GameObject("Fade");
        var imagem = tela.AddComponent<Image>();
        imagem.color = new Color(0, 0, 0, 0);
        Host.SetField(tela.AddComponent<FadeImage>(), "imagem", imagem);
        var vida = Filho(tela, "Vida").AddComponent<Slider>();

        new GameObject("Rooms") { tag = "Rooms" }.AddComponent<RoomTemplates>().distanciaSalas = new Vector2(20, 12);
        Sala("Sala Inicial", 0, 0);
        Sala("Sala Direita", 20, 0);
        Sala("Sala Acima", 0, 12);

        var raiz = new GameObject("Heroi");
        raiz.AddComponent<Animator>();
        var heroi = Caixa(Filho(raiz, "Player"), 1);
        heroi.tag = "Player";
        var controle = heroi.AddComponent<PlayerController>();
        controle.move.Velocidade = 5;
        controle.move.DistanciaRecuo = 1;
        controle.ataque.valorDano = 1;
        controle.caracteristica.Vida = 10;
        controle.caracteristica.VidaSlider = vida;
        controle.animacao.Ataque = Animacao("Ataque", 0.4f);
        controle.animacao.Caminhada = Animacao("Caminhada", 0.6f);
        controle.animacao.damage = Animacao("Dano", 0.3f);
        controle.animacao.morte = Animacao("Morte", 1);
        controle.animacao.startPeca = Animacao("Pesca", 0.5f);
        controle._audio.caminhada = new[] { Som("Passo", 0.3f) };
        controle._audio.ataque = new[] { Som("Golpe", 0.3f) };
        controle._audio.levandoDano = new[] { Som("Dor", 0.3f) };
        controle._audio.morrendo = new[] { Som("Queda", 0.3f) };
        controle._audio.pescando = new[] { Som("Linha", 0.3f) };
        Corpo(heroi);
        Caixa(Filho(heroi, "Area Ataque"), 1.6f).AddComponent<PlayerAreaAtaque>();
        Caixa(Filho(heroi, "Area Pesca"), 1).AddComponent<AreaPesca>();

        Caixa(Objeto("Pesca", 0, 3), 1).tag = "Pesca";
        Caixa(Objeto("Buraco", -3, -3), 1).AddComponent<CairBuraco>().tempoParamatar = 1;
        Caixa(Objeto("Destroyer", 3, -3), 1).AddComponent<Destroyer>();
        Caixa(Objeto("SpawnPoint", 3, -3), 1).tag = "SpawnPoint";
        Caixa(Objeto("SpawnPoint", 3, 3), 1).tag = "SpawnPoint";

        Objeto("Spawn Inimigos", 26, 0).AddComponent<SpawnEnemy>().enemys = new[]
        {
            Inimigo("Inimigo Empurravel", true),
            Inimigo("Inimigo Firme", false),
        };
    }

    /// <summary>
    /// A room with MoveRoom and AddRoom; its third child holds the doors up, right, down, left.
    /// </summary>
    static void Sala(string nome, float x, float y)
    {
        var sala = Objeto(nome, x, y);
        sala.AddComponent<MoveRoom>();
        sala.AddComponent<AddRoom>();
        Filho(sala, "Chao").AddComponent<SpriteRenderer>();
        Filho(sala, "Paredes").AddComponent<SpriteRenderer>();
        var portas = Filho(sala, "Portas");
        Porta(portas, DirecaoPlayer.UP, 0, 5);
        Porta(portas, DirecaoPlayer.RIGHT, 9, 0);
        Porta(portas, DirecaoPlayer.DOWN, 0, -5);
        Porta(portas, DirecaoPlayer.LEFT, -9, 0);
    }

    static void Porta(GameObject portas, DirecaoPlayer direcao, float x, float y)
    {
        var porta = Caixa(Filho(portas, "Porta " + direcao), 1);
        porta.transform.position = new Vector3(portas.transform.position.x + x, portas.transform.position.y + y, 0);
        porta.AddComponent<PortRoom>().direcao = direcao;
    }

    /// <summary>
    /// An enemy prefab, kept out of the scene: a parent with an Animator, the enemy and its attack
    /// area.
    /// </summary>
    static GameObject Inimigo(string nome, bool empurra)
    {
        var raiz = new GameObject(nome);
        raiz.AddComponent<Animator>();
        var inimigo = Caixa(Filho(raiz, nome), 1);
        inimigo.tag = "Enemy";
        var controle = inimigo.AddComponent<EnemyController>();
        controle._caractesristicas.Vida = 3;
        controle._caractesristicas.PodeSerEmpurrado = empurra;
        controle._ataque.delayAtaque = 0.5f;
        controle._ataque.frequenciaAtaque = 1.5f;
        controle._ataque.valorDano = 2;
        controle._ataque.empurrarPlayer = empurra;
        controle._animacoes.Ataque = Animacao("Ataque Inimigo", 0.4f);
        controle._animacoes.morte = Animacao("Morte Inimigo", 1);
        Corpo(inimigo);
        Caixa(Filho(inimigo, "Area Ataque"), 1.4f).AddComponent<EnemyAreaAtaque>();
        return Host.Prefab(raiz);
    }

    static void Corpo(GameObject objeto)
    {
        objeto.AddComponent<Rigidbody2D>();
        objeto.AddComponent<Animator>();
        objeto.AddComponent<AudioSource>();
        objeto.AddComponent<SpriteRenderer>();
    }

    static GameObject Objeto(string nome, float x, float y)
    {
        var objeto = new GameObject(nome);
        objeto.transform.position = new Vector3(x, y, 0);
        return objeto;
    }

    static GameObject Filho(GameObject pai, string nome)
    {
        var filho = new GameObject(nome);
        filho.transform.position = pai.transform.position;
        filho.transform.SetParent(pai.transform);
        return filho;
    }

    static GameObject Caixa(GameObject objeto, float lado)
    {
        objeto.AddComponent<BoxCollider2D>().size = new Vector2(lado, lado);
        return objeto;
    }

    static AnimationClip Animacao(string nome, float duracao)
    {
        return new AnimationClip { name = nome, length = duracao };
    }

    static AudioClip Som(string nome, float duracao)
    {
        return new AudioClip { name = nome, length = duracao };
    }
}
