// Stand-in for the game engine (UnityEngine.Events, UnityEngine.SceneManagement): events and scene loading.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> ouvintes = new List<UnityAction>();

        public void AddListener(UnityAction call) { ouvintes.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction ouvinte in ouvintes.ToArray()) ouvinte();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Destroys all but the objects kept by DontDestroyOnLoad, then builds the scene.
        public static void LoadScene(int sceneBuildIndex) { Host.Carrega(sceneBuildIndex); }
    }
}
