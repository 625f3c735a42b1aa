// Stand-in for the game engine (UnityEngine): box colliders, raycasts, triggers, the camera and the mouse.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    // The box ignores rotation and scale.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 min { get { return transform.position + center - size / 2; } }
        internal Vector3 max { get { return transform.position + center + size / 2; } }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        private static HashSet<(BoxCollider, BoxCollider)> pares = new HashSet<(BoxCollider, BoxCollider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Raycast(origin, direction, out RaycastHit hitInfo, maxDistance);
        }

        // The nearest active, non-trigger box on the ray; a box that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction / direction.magnitude;
            float melhor = maxDistance;
            // Trigger boxes are skipped, while the engine's raycasts hit triggers by default,
            // because Physics.queriesHitTriggers starts true.
            foreach (BoxCollider box in Boxes().Where(b => !b.isTrigger))
            {
                float entrada = Entrada(box, origin, d);
                if (entrada >= 0 && entrada <= melhor && (hitInfo.collider is null || entrada < melhor))
                {
                    melhor = entrada;
                    hitInfo.collider = box;
                }
            }
            return !(hitInfo.collider is null);
        }

        private static float Entrada(BoxCollider box, Vector3 o, Vector3 d)
        {
            Vector3 min = box.min, max = box.max;
            float perto = 0, longe = float.PositiveInfinity;
            bool dentro = true;
            for (int i = 0; i < 3; i++)
            {
                bool fora = o[i] < min[i] || o[i] > max[i];
                dentro &= !fora;
                if (d[i] == 0)
                {
                    if (fora) return -1;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                perto = Math.Max(perto, Math.Min(t1, t2));
                longe = Math.Min(longe, Math.Max(t1, t2));
            }
            return dentro || perto > longe ? -1 : perto;
        }

        private static IEnumerable<BoxCollider> Boxes()
        {
            return Host.NaCena().SelectMany(o => o.components).OfType<BoxCollider>();
        }

        // Each overlapping pair of triggers gets Enter once, Stay while they overlap and Exit when
        // they part, or when one side is deactivated or destroyed.
        internal static void Triggers()
        {
            // Only pairs of two triggers are tested, and no Rigidbody is needed. In the engine a
            // trigger also reports a plain collider it overlaps, and one of the two must carry a
            // Rigidbody.
            List<BoxCollider> gatilhos = Boxes().Where(b => b.isTrigger).ToList();
            HashSet<(BoxCollider, BoxCollider)> agora = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < gatilhos.Count; i++)
            {
                for (int j = i + 1; j < gatilhos.Count; j++)
                {
                    if (Sobrepoe(gatilhos[i], gatilhos[j])) agora.Add((gatilhos[i], gatilhos[j]));
                }
            }
            foreach ((BoxCollider a, BoxCollider b) in agora)
            {
                string mensagem = pares.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Avisa(a, mensagem, b);
                Avisa(b, mensagem, a);
            }
            foreach ((BoxCollider a, BoxCollider b) in pares.Where(p => !agora.Contains(p)))
            {
                Avisa(a, "OnTriggerExit", b);
                Avisa(b, "OnTriggerExit", a);
            }
            pares = agora;
        }

        private static bool Sobrepoe(BoxCollider a, BoxCollider b)
        {
            for (int i = 0; i < 3; i++)
            {
                if (a.min[i] >= b.max[i] || b.min[i] >= a.max[i]) return false;
            }
            return true;
        }

        private static void Avisa(BoxCollider box, string mensagem, BoxCollider outro)
        {
            foreach (MonoBehaviour b in box.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.destroyed) Host.Envia(b, mensagem, outro);
            }
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // A disabled camera can be returned here; the engine's Camera.main takes only an
            // enabled camera tagged MainCamera.
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        // A plain top-down camera: the screen point (x, y) is the board point (x, z = y).
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(new Vector3(pos.x, transform.position.y, pos.y), new Vector3(0, -1, 0));
        }
    }

    public static class Input
    {
        internal static bool clicou;
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only the left button is ever reported; the engine also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return button == 0 && clicou; }
    }
}
