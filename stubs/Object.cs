// Plain stand-in of the Unity engine that lets the scripts of src/ run here; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int ultimoId;
        internal readonly int id = ++ultimoId;
        string nome;

        public string name
        {
            get => this is Component c ? c.gameObject.name : nome;
            set
            {
                if (this is Component c)
                    c.gameObject.name = value;
                else
                    nome = value;
            }
        }

        /// <summary>
        /// Copies the whole hierarchy into the scene; serialized fields are copied as Unity's
        /// serializer does, references into the hierarchy pointing at the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copias = new Dictionary<Object, Object>();
            var copia = Copiar(original.transform, null, copias);
            foreach (var par in copias)
                if (par.Key is Component c && !(c is Transform))
                    Serializacao.CopiarCampos(c, par.Value, copias);
            copia.name = original.name + "(Clone)";
            copia.transform.position = position;
            return copia;
        }

        static GameObject Copiar(Transform original, Transform pai, Dictionary<Object, Object> copias)
        {
            var copia = new GameObject(original.name) { tag = original.gameObject.tag };
            copias[original.gameObject] = copia;
            copias[original] = copia.transform;
            copia.transform.SetParent(pai);
            copia.transform.local = original.local;
            foreach (var c in original.gameObject.components.Where(c => !(c is Transform)))
                copias[c] = copia.Anexar((Component)Activator.CreateInstance(c.GetType(), true));
            for (int i = 0; i < original.childCount; i++)
                Copiar(original.GetChild(i), copia.transform, copias);
            return copia;
        }

        /// <summary>
        /// Carried out at the end of the frame, or at once outside a frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Host.AoFimDoQuadro(() => Host.Destruir(obj));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool naCena = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Anexar(new Transform());
            Host.objetos.Add(this);
        }

        internal Component Anexar(Component componente)
        {
            componente.gameObject = this;
            components.Add(componente);
            return componente;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            var componente = (T)Activator.CreateInstance(typeof(T), true);
            Serializacao.Padroes(componente);
            return (T)Anexar(componente);
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objetos.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Looks on this object first, then on its descendants.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var achado = GetComponent<T>();
            for (int i = 0; achado == null && i < transform.childCount; i++)
                achado = transform.GetChild(i).GetComponentInChildren<T>();
            return achado;
        }

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component
    {
        internal Vector3 local;
        readonly List<Transform> filhos = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? local : new Vector3(parent.position.x + local.x, parent.position.y + local.y, parent.position.z + local.z);
            set => local = parent == null ? value : new Vector3(value.x - parent.position.x, value.y - parent.position.y, value.z - parent.position.z);
        }

        /// <summary>
        /// Keeps the world position, as Unity's SetParent does by default.
        /// </summary>
        public void SetParent(Transform pai)
        {
            var mundo = position;
            parent?.filhos.Remove(this);
            parent = pai;
            pai?.filhos.Add(this);
            position = mundo;
        }

        public int childCount => filhos.Count;

        public Transform GetChild(int index) => filhos[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Host.Frame sends the messages; they are found on the script whatever their access.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool acordou, iniciou;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.Avancar(new Host.Rotina { dono = this, passos = routine });
        }

        public void StopAllCoroutines()
        {
            foreach (var rotina in Host.rotinas.Where(r => r.dono == this))
                rotina.parada = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
