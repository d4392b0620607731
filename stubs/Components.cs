// Plain stand-in of the Unity engine that lets the scripts of src/ run here; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// Host.Frame tests the boxes for overlap and sends the trigger messages.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    /// <summary>
    /// Host.Frame moves its object by velocity each physics step, with no collision response.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    /// <summary>
    /// Keeps its parameters by name; a trigger reads as a true bool until Rebind clears them all.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parametros = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => parametros[name] = value;

        public void SetInteger(string name, int value) => parametros[name] = value;

        public int GetInteger(string name) => (int)parametros.GetValueOrDefault(name);

        public void SetTrigger(string name) => parametros[name] = 1;

        public bool GetBool(string name) => parametros.GetValueOrDefault(name) != 0;

        public void Rebind() => parametros.Clear();
    }

    /// <summary>
    /// Nothing is heard here; Play and Stop only stand for the engine's playback.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AnimationClip : Object
    {
        public float length;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// value is kept between 0 and maxValue.
    /// </summary>
    public class Slider : Behaviour
    {
        float maximo = 1, valor;

        public float maxValue
        {
            get => maximo;
            set
            {
                maximo = value;
                this.value = valor;
            }
        }

        public float value
        {
            get => valor;
            set => valor = System.Math.Clamp(value, 0, maximo);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads a scene that the host registered, at the end of the frame or at once outside one.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!Host.cenas.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Host.AoFimDoQuadro(() => Host.Carregar(sceneName));
        }
    }
}
