// Stand-in for the network package (Photon.Pun), offline: one client, no server, RPCs run at once here.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon.Pun
{
    public enum RpcTarget { All }

    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPCAttribute : Attribute
    {
    }

    public class PhotonView : MonoBehaviour
    {
        public bool IsMine { get { return true; } }

        // Calls the [PunRPC] method of that name on this view's object, at once.
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            foreach (Component c in gameObject.components.ToList())
            {
                MethodInfo metodo = c.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName
                    && m.GetCustomAttribute<PunRPCAttribute>() != null && m.GetParameters().Length == parameters.Length);
                if (metodo != null) metodo.Invoke(c, parameters);
            }
        }
    }

    public static class PhotonNetwork
    {
        public static bool IsMasterClient { get { return true; } }

        // Copies the prefab registered (made by Host.Asset) under that name into the scene.
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation)
        {
            GameObject prefab = Host.objects.First(o => o.asset && o.name == prefabName);
            GameObject copia = UnityEngine.Object.Instantiate(prefab);
            copia.transform.position = position;
            return copia;
        }
    }
}
