/*
 * Tests of rooms: loading the scene by name, crossing open doors with camera and fade, the fade's
 * timing and replacement, each room's neighbour list, and removal of touched spawn points.
 */
using Quametra;
using Quametra.Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SalaTests
{
    [Fact]
    public void LoadSceneCarregaAMasmorraENomeDesconhecidoNaoCarregaNada()
    {
        var heroi = Cena.Carregar();
        Assert.NotNull(GameObject.FindGameObjectWithTag("Rooms"));

        // An unknown name returns false and only logs; the loaded hero stays the instance and the
        // tagged Player.
        var log = Cena.Log(() => Assert.False(Masmorra.Carregar("Nada")));

        Assert.Contains("Scene 'Nada' couldn't be loaded", log);
        Assert.Same(heroi, PlayerController.Instance);
        Assert.True(heroi.gameObject == GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void PortaAbertaLevaHeroiECameraASalaVizinhaSemVoltarEPortaSemVizinhaFica()
    {
        var heroi = Cena.Carregar();
        var camera = Camera.main.transform;

        // Two seconds of D bring the hero to the right door, x 8 to 8.5, with the camera still on
        // the first room.
        Host.Run(2, KeyCode.D);
        Assert.InRange(heroi.transform.position.x, 8, 8.5f);
        Assert.Equal(0, camera.position.x);
        // With no keys the crossing carries the hero to x 11 and the camera to x 20, the next
        // room, keeping z at -10.
        Host.Run(2);
        Assert.Equal(11, heroi.transform.position.x, 3);
        Assert.Equal(20, camera.position.x);
        Assert.Equal(-10, camera.position.z);
        Host.Run(2);
        // Two seconds later the fade has cleared back to alpha 0.
        Assert.Equal(0, FadeImage.Instance.GetComponent<Image>().color.a);

        // Stepping back left through the door returns the hero to x 9 and the camera to 0, and
        // three more seconds show it does not bounce back.
        Host.Run(0.5f, KeyCode.D);
        Host.Run(0.4f, KeyCode.A);
        Host.Run(2.5f);
        Assert.Equal(9, heroi.transform.position.x, 3);
        Assert.Equal(0, camera.position.x);
        Host.Run(3);
        Assert.Equal(9, heroi.transform.position.x, 3);
        Assert.Equal(0, camera.position.x);

        // The first room has no left neighbour, so the hero walks on to x -12..-10 and the camera
        // stays.
        Host.Run(4, KeyCode.A);
        Assert.InRange(heroi.transform.position.x, -12, -10);
        Assert.Equal(0, camera.position.x);
    }

    [Fact]
    public void FadeSobeAteOMaximoEmDuracaoEChamaOCallbackUmaVez()
    {
        Cena.Carregar();
        var imagem = FadeImage.Instance.GetComponent<Image>();
        int chamadas = 0;

        // A 2 s fade up to opaque: at 1 s alpha is between, and at 2.1 s it is 1 with the callback
        // run once.
        FadeImage.Instance._fade(2, true, () => chamadas++);
        Host.Run(1);
        Assert.InRange(imagem.color.a, 0.1f, 0.9f);
        Assert.Equal(0, chamadas);
        Host.Run(1.1f);

        Assert.Equal(1, imagem.color.a);
        Assert.Equal(1, chamadas);
    }

    [Fact]
    public void FadePedidoAntesDoFimDoAnteriorTomaOLugarDele()
    {
        Cena.Carregar();
        var imagem = FadeImage.Instance.GetComponent<Image>();
        int antigo = 0, novo = 0;

        FadeImage.Instance._fade(2, true, () => antigo++);
        Host.Run(1);
        // The new fade down starts from the alpha reached, still partway at 1.1 s, ends at 0 after
        // 2.1 s, and the replaced fade's callback never runs.
        FadeImage.Instance._fade(2, false, () => novo++);
        Host.Run(1.1f);
        Assert.InRange(imagem.color.a, 0.1f, 0.9f);
        Host.Run(1);

        Assert.Equal(0, imagem.color.a);
        Assert.Equal(0, antigo);
        Assert.Equal(1, novo);
    }

    [Fact]
    public void CadaSalaSeRegistraEVizinhasSeguemOMapa()
    {
        Cena.Carregar();
        var salas = GameObject.FindGameObjectWithTag("Rooms").GetComponent<RoomTemplates>().rooms;

        Assert.Equal(3, salas.Count);
        var inicial = salas.Find(s => s.name == "Sala Inicial");
        var direita = salas.Find(s => s.name == "Sala Direita");
        var acima = salas.Find(s => s.name == "Sala Acima");
        // Neighbours run up, right, down, left: Sala Acima sits first for Sala Inicial, which sits
        // third for Sala Acima and fourth for Sala Direita.
        Assert.Equal(new[] { acima, direita, null, null }, inicial.GetComponent<MoveRoom>().SalasVizinhas);
        Assert.Equal(new[] { null, null, null, inicial }, direita.GetComponent<MoveRoom>().SalasVizinhas);
        Assert.Equal(new[] { null, null, inicial, null }, acima.GetComponent<MoveRoom>().SalasVizinhas);
    }

    [Fact]
    public void DestroyerRemoveSoOSpawnPointQueToca()
    {
        Cena.Carregar();

        var restantes = GameObject.FindGameObjectsWithTag("SpawnPoint");

        // Only the spawn point at y 3 is left; the others were touched and removed.
        Assert.Single(restantes);
        Assert.Equal(3, restantes[0].transform.position.y);
    }
}
