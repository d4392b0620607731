using Quametra;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FadeTests
{
    [Fact]
    public void FadeInSobeAteOMaximoEChamaOCallbackUmaVez()
    {
        Image imagem = null;
        Host.RegisterScene("Fade", () =>
        {
            var tela = new GameObject("Fade");
            imagem = tela.AddComponent<Image>();
            imagem.color = new Color(0, 0, 0, 0);
            Host.SetField(tela.AddComponent<FadeImage>(), "imagem", imagem);
        });
        UnityEngine.SceneManagement.SceneManager.LoadScene("Fade");
        Host.Frame();
        int chamadas = 0;

        FadeImage.Instance._fade(2, true, () => chamadas++);
        Host.Run(1);
        Assert.InRange(imagem.color.a, 0.1f, 0.9f);
        Assert.Equal(0, chamadas);
        Host.Run(1.1f);

        Assert.Equal(1f, imagem.color.a);
        Assert.Equal(1, chamadas);
    }
}
