// Stand-in for the game engine (UnityEngine): objects, components and their lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string nome;
        internal bool destroyed;

        public virtual string name { get { return nome; } set { nome = value; } }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static GameObject Instantiate(GameObject original) { return Instantiate(original, null); }

        // Copies the object with its children and components; references into the original lead
        // to the copies, arrays are copied. The copy is in the scene.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> copias = new Dictionary<Object, Object>();
            GameObject copia = Copia(original, parent, copias);
            copia.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> par in copias)
            {
                if (par.Key is Component && !(par.Key is Transform))
                {
                    CopiaCampos((Component)par.Key, (Component)par.Value, copias);
                }
            }
            foreach (Object c in copias.Values.ToList())
            {
                if (c is Component) Host.Awake((Component)c);
            }
            return copia;
        }

        private static GameObject Copia(GameObject original, Transform parent, Dictionary<Object, Object> copias)
        {
            GameObject copia = new GameObject(original.name);
            copia.transform.parent = parent;
            copia.tag = original.tag;
            copia.activeSelf = original.activeSelf;
            copia.transform.localPosition = original.transform.localPosition;
            copias[original] = copia;
            copias[original.transform] = copia.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component novo = (Component)Activator.CreateInstance(c.GetType(), true);
                novo.gameObject = copia;
                copia.components.Add(novo);
                copias[c] = novo;
            }
            foreach (Transform filho in original.transform.children)
            {
                Copia(filho.gameObject, copia.transform, copias);
            }
            return copia;
        }

        /// <summary>
        /// Every instance field is copied by reflection, private and unserialized ones too, while
        /// the engine copies only serialized fields. A List or any collection other than an array
        /// stays shared between original and copy, while the engine gives the copy its own.
        /// </summary>
        private static void CopiaCampos(Component de, Component para, Dictionary<Object, Object> copias)
        {
            for (Type t = de.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var campo in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    campo.SetValue(para, Remapeia(campo.GetValue(de), copias));
                }
            }
        }

        private static object Remapeia(object valor, Dictionary<Object, Object> copias)
        {
            if (valor is Object && copias.TryGetValue((Object)valor, out Object copia)) return copia;
            if (valor is Array)
            {
                Array array = (Array)((Array)valor).Clone();
                for (int i = 0; i < array.Length; i++) array.SetValue(Remapeia(array.GetValue(i), copias), i);
                return array;
            }
            return valor;
        }

        public static void Destroy(GameObject obj) { Host.destruir.Add(obj); }

        /// <summary>
        /// This stub marks the root of the hierarchy to be kept. The engine applies
        /// DontDestroyOnLoad only to root objects and warns on any other.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject obj = target is Component ? ((Component)target).gameObject : (GameObject)target;
            obj.transform.root.gameObject.keep = true;
        }

        /// <summary>
        /// Only components are searched, so asking for GameObject gives an empty array; the engine
        /// returns the active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>()
        {
            return Host.NaCena().SelectMany(o => o.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() { return FindObjectsOfType<T>().FirstOrDefault(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        internal bool keep;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool active { get { return activeSelf; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Host.Awake(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.NaCena().FirstOrDefault(o => o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken;
        internal bool started;

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// Inactive objects are searched too, here and in GetComponentInChildren. The engine's
        /// versions without includeInactive skip components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T c = gameObject.GetComponent<T>();
            if (c != null) return c;
            foreach (Transform filho in transform.children)
            {
                c = filho.GetComponentInChildren<T>();
                if (c != null) return c;
            }
            return default(T);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        private Transform pai;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 forward = new Vector3(0, 0, 1);

        // Setting the parent keeps the world position, as in the engine.
        public Transform parent
        {
            get { return pai; }
            set
            {
                Vector3 mundo = position;
                if (pai != null) pai.children.Remove(this);
                pai = value;
                if (pai != null) pai.children.Add(this);
                position = mundo;
            }
        }

        public Transform root { get { return pai == null ? this : pai.root; } }

        public Vector3 position
        {
            // Only the parents' positions are summed, since this Transform has no rotation or
            // scale, unlike the engine's.
            get { return pai == null ? localPosition : pai.position + localPosition; }
            set { localPosition = pai == null ? value : value - pai.position; }
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d.magnitude > 0) forward = d / d.magnitude;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Console.WriteLine(message); }

        // Runs to the first yield at once; the rest runs as the frames pass.
        public void StartCoroutine(IEnumerator routine) { Host.Continua(this, routine); }

        public void Invoke(string methodName, float time)
        {
            Host.Continua(this, Espera(methodName, time));
        }

        private IEnumerator Espera(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Host.Envia(this, methodName);
        }
    }
}
