// Stand-in for the game engine (UnityEngine): the host's side, which loads scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // The scenes by build index, as the host builds them.
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static bool quit;

        private static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destruir = new List<GameObject>();
        private static readonly List<Rotina> rotinas = new List<Rotina>();
        private static readonly Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();

        private class Rotina
        {
            public MonoBehaviour dono;
            public IEnumerator passos;
            public int ate;
        }

        // A prefab: an asset, outside the scene, until Instantiate copies it in.
        public static GameObject Asset(string name)
        {
            GameObject obj = new GameObject(name);
            obj.asset = true;
            return obj;
        }

        // A left click at the board point (x, z), seen during the next frame.
        public static void Click(float x, float z)
        {
            Input.clicou = true;
            Input.mousePosition = new Vector3(x, z, 0);
        }

        // A UI button: its handler runs as the engine runs it, then a frame passes.
        public static void Button(Action handler)
        {
            try { handler(); }
            catch (Exception e) { Reporta(e); }
            Frame();
        }

        public static void Frame()
        {
            List<MonoBehaviour> todos = NaCena().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in todos)
            {
                if (!b.destroyed && b.enabled && !b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Envia(b, "Start");
                }
            }
            foreach (MonoBehaviour b in todos.Where(Pronto)) Envia(b, "FixedUpdate");
            Physics.Triggers();
            foreach (MonoBehaviour b in todos.Where(Pronto)) Envia(b, "Update");
            foreach (Rotina r in rotinas.ToList())
            {
                if (r.ate > frame) continue;
                rotinas.Remove(r);
                Continua(r.dono, r.passos);
            }
            foreach (GameObject obj in destruir.ToList()) DestroiAgora(obj);
            destruir.Clear();
            Input.clicou = false;
            frame++;
        }

        internal static void Carrega(int sceneBuildIndex)
        {
            foreach (GameObject obj in objects.ToList())
            {
                if (obj.transform.parent is null && !obj.keep) DestroiAgora(obj);
            }
            scenes[sceneBuildIndex]();
        }

        internal static IEnumerable<GameObject> NaCena()
        {
            return objects.Where(o => !o.transform.root.gameObject.asset && o.activeInHierarchy);
        }

        private static bool Pronto(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.started && b.gameObject.activeInHierarchy;
        }

        internal static void Awake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.awoken && !b.transform.root.gameObject.asset && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Envia(b, "Awake");
            }
        }

        internal static void Continua(MonoBehaviour dono, IEnumerator passos)
        {
            if (dono.destroyed) return;
            try
            {
                if (!passos.MoveNext()) return;
            }
            catch (Exception e)
            {
                Reporta(e);
                return;
            }
            WaitForSeconds espera = passos.Current as WaitForSeconds;
            int quadros = espera == null ? 1 : (int)Math.Ceiling(espera.seconds / Time.deltaTime - 0.001);
            rotinas.Add(new Rotina { dono = dono, passos = passos, ate = frame + Math.Max(quadros, 1) });
        }

        // Calls a message method by name, private ones too, the most derived first. An exception
        // is printed and the frame goes on, as in the engine.
        internal static void Envia(Component c, string mensagem, params object[] args)
        {
            if (!metodos.TryGetValue((c.GetType(), mensagem), out MethodInfo metodo))
            {
                for (Type t = c.GetType(); metodo == null && t != null; t = t.BaseType)
                {
                    metodo = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == mensagem && m.GetParameters().Length == args.Length);
                }
                metodos[(c.GetType(), mensagem)] = metodo;
            }
            if (metodo == null) return;
            try { metodo.Invoke(c, args); }
            catch (Exception e) { Reporta(e); }
        }

        private static void Reporta(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string onde = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + onde);
        }

        private static void DestroiAgora(GameObject obj)
        {
            if (obj.destroyed) return;
            foreach (Transform filho in obj.transform.children.ToList()) DestroiAgora(filho.gameObject);
            Transform pai = obj.transform.parent;
            if (!(pai is null)) pai.children.Remove(obj.transform);
            obj.destroyed = true;
            foreach (Component c in obj.components) c.destroyed = true;
            objects.Remove(obj);
        }
    }
}
