// Stand-in for Unity's player loop, scene loading, Time, Input, Application, Random and Screen: only
// the members that the game's scripts and the console host call. Engine is not Unity's API: it is
// how the host steps frames of simulated time. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static string PendingScene;
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private static bool _loading;

        /// <summary>
        /// One frame: a requested scene load, then Start where it has not run, Update, coroutines,
        /// and the destroys asked for during the frame.
        /// </summary>
        public static void Step(float deltaTime)
        {
            if (PendingScene != null)
                Load();
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;

            MonoBehaviour[] behaviours = Find<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(Running).Where(b => !b._started))
            {
                behaviour._started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(Running))
            {
                Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in Coroutines.ToArray())
            {
                if (!Running(coroutine.Owner))
                    coroutine.Done = true;
                else if (!coroutine.Done && coroutine.Ready)
                    coroutine.Advance();
            }
            Coroutines.RemoveAll(c => c.Done);
            Input.EndFrame();

            foreach (Object obj in _toDestroy.ToArray())
            {
                if (obj is GameObject gameObject)
                {
                    gameObject.transform.parent?._children.Remove(gameObject.transform);
                    DestroyTree(gameObject);
                }
                else
                {
                    obj._destroyed = true;
                }
            }
            _toDestroy.Clear();
        }

        private static bool Running(MonoBehaviour behaviour) => behaviour != null && behaviour.gameObject.activeInHierarchy;

        /// <summary>
        /// Replaces the scene: the old objects are destroyed, the registered builder makes the new
        /// ones with their fields, then each active component wakes.
        /// </summary>
        private static void Load()
        {
            foreach (GameObject gameObject in Scene.ToArray())
            {
                DestroyTree(gameObject);
            }
            Coroutines.Clear();
            _toDestroy.Clear();
            _loading = true;
            Scenes[PendingScene]();
            PendingScene = null;
            _loading = false;
            foreach (GameObject gameObject in Scene.ToArray())
            {
                Wake(gameObject);
            }
        }

        private static void DestroyTree(GameObject gameObject)
        {
            gameObject._destroyed = true;
            gameObject._components.ForEach(c => c._destroyed = true);
            Scene.Remove(gameObject);
            gameObject.transform._children.ForEach(child => DestroyTree(child.gameObject));
        }

        internal static void Wake(GameObject gameObject)
        {
            if (_loading || !gameObject.activeInHierarchy)
                return;
            foreach (MonoBehaviour behaviour in gameObject._components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour._awoken)
                {
                    behaviour._awoken = true;
                    Send(behaviour, "Awake");
                }
            }
            foreach (Transform child in gameObject.transform._children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        /// <summary>
        /// Calls the target's parameterless message method (Awake, Start, Update), public or not, if it has one.
        /// </summary>
        internal static void Send(object target, string message)
        {
            (Type, string) key = (target.GetType(), message);
            if (!_messages.TryGetValue(key, out MethodInfo method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                _messages[key] = method;
            }
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Destroy(Object obj) => _toDestroy.Add(obj);

        internal static IEnumerable<T> Find<T>() where T : Object
        {
            return Scene.Where(g => g.activeInHierarchy).SelectMany(g => g._components).OfType<T>().Where(c => c != null);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        private static bool _anyKeyDown;
        private static int _mouseButton = -1;

        public static bool anyKeyDown => _anyKeyDown;
        public static bool GetMouseButtonDown(int button) => _anyKeyDown && _mouseButton == button;

        /// <summary>
        /// Not Unity's API: the host presses a key (no mouse button) or clicks a mouse button, down for the next frame.
        /// </summary>
        public static void Press(int mouseButton = -1)
        {
            _anyKeyDown = true;
            _mouseButton = mouseButton;
        }

        internal static void EndFrame()
        {
            _anyKeyDown = false;
            _mouseButton = -1;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Not Unity's API: set by Quit for the host to end; the host clears it when it starts.
        /// </summary>
        public static bool QuitRequested { get; set; }

        public static void Quit() => QuitRequested = true;
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => _random.Next(minInclusive, maxExclusive);
        public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
    }

    public static class Screen
    {
        public static int height => 1080;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Not Unity's API: the host names a scene and the builder that makes its objects.
        /// </summary>
        public static void RegisterScene(string sceneName, Action build) => Engine.Scenes[sceneName] = build;

        /// <summary>
        /// The scene is replaced at the start of the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.PendingScene = sceneName;
    }
}
