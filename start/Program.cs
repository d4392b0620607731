using System;
using System.Globalization;
using System.Linq;
using Quametra;
using Quametra.Enemy;
using Quametra.Player;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the scene named by the first argument (the dungeon when there is none), then plays it
/// from lines of standard input: KEYS SECONDS, KEYS being KeyCode names joined with + or - for
/// none, held for SECONDS (0: one frame). A status line follows each.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (!Masmorra.Carregar(args.Length > 0 ? args[0] : Masmorra.Nome))
            return 1;

        string linha;
        while ((linha = Console.ReadLine()) != null)
        {
            var partes = linha.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (partes.Length != 2 || !(partes[0] == "-" || partes[0].Split('+').All(Enum.GetNames<KeyCode>().Contains))
                || !float.TryParse(partes[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var segundos) || segundos < 0)
            {
                Console.WriteLine("Linha ignorada: use TECLAS SEGUNDOS, como D 1, D+J 0.5 ou - 2");
                continue;
            }
            Host.Run(segundos, partes[0] == "-" ? new KeyCode[0] : partes[0].Split('+').Select(Enum.Parse<KeyCode>).ToArray());
            Console.WriteLine(Estado());
        }
        return 0;
    }

    static string Estado()
    {
        var heroi = PlayerController.Instance;
        var animador = heroi.GetComponent<Animator>();
        var inimigos = GameObject.FindGameObjectsWithTag("Enemy").Select(inimigo =>
            inimigo.name + " " + Posicao(inimigo.transform.position) + " Vida=" + inimigo.GetComponent<EnemyController>()._caractesristicas.Vida);
        return string.Format(CultureInfo.InvariantCulture,
            "t={0:0.00} heroi={1} Vida={2} direcao={3} caminhar={4} atacar={5} morto={6} fish-start={7} pescando={8} camera={9} fade={10:0.00} inimigos=[{11}] spawnpoints={12}",
            Time.time, Posicao(heroi.transform.position), heroi.caracteristica.Vida, heroi.animacao.Direcao,
            animador.GetInteger("caminhar"), animador.GetInteger("atacar"), animador.GetInteger("morto"), animador.GetInteger("fish-start"),
            heroi.pesca.pescando, Posicao(Camera.main.transform.position), FadeImage.Instance.GetComponent<Image>().color.a,
            string.Join("; ", inimigos), GameObject.FindGameObjectsWithTag("SpawnPoint").Length);
    }

    static string Posicao(Vector3 p)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", p.x, p.y, p.z);
    }
}
