using System;
using System.IO;
using System.Linq;
using Quametra.Enemy;
using Quametra.Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the start's dungeon scene and wakes it with one frame, as the start does.
/// </summary>
static class Cena
{
    public static PlayerController Carregar()
    {
        Assert.True(Masmorra.Carregar(Masmorra.Nome));
        Host.Frame();
        return PlayerController.Instance;
    }

    public static EnemyController Inimigo() => GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyController>();

    /// <summary>
    /// The script of an untagged object of the scene, such as the pit or the spawner.
    /// </summary>
    public static T Componente<T>() => GameObject.FindGameObjectsWithTag("Untagged").Select(o => o.GetComponent<T>()).First(c => c != null);

    /// <summary>
    /// A new enemy of the spawner's kind tipo, at the given place.
    /// </summary>
    public static EnemyController NovoInimigo(int tipo, float x, float y)
    {
        return UnityEngine.Object.Instantiate(Componente<SpawnEnemy>().enemys[tipo], new Vector3(x, y, 0), Quaternion.identity).transform.GetComponentInChildren<EnemyController>();
    }

    public static void Colocar(Component objeto, float x, float y) => objeto.transform.position = new Vector3(x, y, 0);

    /// <summary>
    /// What the scripts log while the action runs.
    /// </summary>
    public static string Log(Action acao)
    {
        var saida = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            acao();
        }
        finally
        {
            Console.SetOut(saida);
        }
        return log.ToString();
    }
}
