// Stand-in for the Unity engine: the host's part, which is not Unity's API. It registers the build
// scenes and the project's layers, starts a scene, steps frames, sets input, screen, audio spectrum
// and data path, clicks IMGUI and UI buttons and reads what OnGUI drew. The start and the tests use
// it; game code never does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static readonly string[] builtInLayers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        static float fixedTime;

        /// <summary>A fresh engine: no objects, scenes, layers, shaders, input or time.</summary>
        public static void Reset()
        {
            foreach (var go in Engine.objects.ToList()) Engine.Kill(go);
            Engine.pending.Clear(); Engine.toDestroy.Clear();
            Engine.coroutines.Clear(); Engine.invokes.Clear(); Engine.defer = 0;
            SceneManager.buildList.Clear(); SceneManager.next = null;
            SceneManager.active = new SceneManagement.Scene { name = "", buildIndex = -1 };
            LayerMask.names = new string[32];
            builtInLayers.CopyTo(LayerMask.names, 0);
            Shader.known.Clear();
            Time.time = 0; Time.frameCount = 0; Time.timeScale = 1; fixedTime = 0;
            Input.axes.Clear(); Input.held.Clear(); EndInputFrame();
            GUI.drawn.Clear(); GUI.click = null;
            Debug.log.Clear();
            Physics.Reset();
            Application.quit = false;
            AudioSource.spectrum = new float[0];
            Random.gen = new System.Random(0);
        }

        public static void Scene(string name, Action build) => SceneManager.buildList.Add((name, build));
        public static void Layer(int index, string name) => LayerMask.names[index] = name;
        public static void Shaders(params string[] names) => Shader.known.UnionWith(names);
        public static void DataPath(string path) => Application.dataPath = path;
        public static void ScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void Spectrum(float[] spectrum) => AudioSource.spectrum = spectrum;
        public static void Seed(int seed) => Random.gen = new System.Random(seed);

        public static bool Quit => Application.quit;
        public static IReadOnlyList<string> Log => Debug.log;
        /// <summary>The labels and [buttons] the last OnGUI pass drew.</summary>
        public static IReadOnlyList<string> Drawn => GUI.drawn;

        /// <summary>Loads a build scene at once, as the player does at launch.</summary>
        public static void Start(int index)
        {
            SceneManager.LoadScene(index);
            SwitchScene();
        }

        /// <summary>Creates objects as a scene holds them: Awake and OnEnable run once all exist.</summary>
        public static void Build(Action create)
        {
            Engine.defer++;
            try { create(); }
            finally { Engine.defer--; }
            Engine.Flush();
        }

        /// <summary>Takes a built object out of the scene, as a prefab asset to instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in go.GetComponentsInChildren<Transform>(true))
            {
                Engine.objects.Remove(t.gameObject);
                Engine.pending.RemoveAll(c => c.gameObject == t.gameObject);
            }
            return go;
        }

        public static void Axis(string name, float value) => Input.axes[name] = value;
        public static void Key(KeyCode key, bool pressed)
        {
            if (pressed && Input.held.Add(key)) Input.down.Add(key);
            if (!pressed && Input.held.Remove(key)) Input.up.Add(key);
        }
        public static void Button(string name) => Input.buttonsDown.Add(name);
        public static void MouseButton(int button) => Input.mouseDown.Add(button);
        public static void Mouse(Vector3 position) => Input.mousePosition = position;

        /// <summary>Clicks the active UI button of that name; false when there is none.</summary>
        public static bool Click(string name)
        {
            var button = GameObject.Find(name)?.GetComponent<UI.Button>();
            if (button == null) return false;
            button.onClick.Invoke();
            return true;
        }
        /// <summary>The next OnGUI pass finds this IMGUI button clicked.</summary>
        public static void ClickGui(string text) => GUI.click = text;

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Frame()
        {
            Time.frameCount++;
            float dt = Time.frameDelta * Time.timeScale;
            Starts();
            fixedTime += dt;
            while (dt > 0 && fixedTime >= Time.fixedDelta - 1e-6f)
            {
                fixedTime -= Time.fixedDelta;
                Time.inFixed = true;
                try { Broadcast("FixedUpdate"); Physics.Simulate(Time.fixedDelta); }
                finally { Time.inFixed = false; }
                Starts();
            }
            Time.time += dt;
            Broadcast("Update");
            foreach (var call in Engine.invokes.Where(c => c.at <= Time.time).ToList())
            {
                Engine.invokes.Remove(call);
                if (call.who) Engine.Send(call.who, call.method);
            }
            foreach (var co in Engine.coroutines.ToList())
            {
                if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy) { Engine.coroutines.Remove(co); continue; }
                if (co.frame < Time.frameCount && co.wakeAt <= Time.time) co.Step();
            }
            Broadcast("LateUpdate");
            GUI.drawn.Clear();
            Broadcast("OnGUI");
            // As Unity does, a pass that leaves layout groups open is reported.
            if (GUILayout.groups != 0) Debug.Log("Error: invalid GUILayout state; verify that all layout Begin/End calls match");
            GUILayout.groups = 0;
            GUI.click = null;
            EndInputFrame();
            foreach (var o in Engine.toDestroy.ToList()) Engine.DestroyNow(o);
            Engine.toDestroy.Clear();
            if (SceneManager.next != null && SceneManager.next.allowSceneActivation) SwitchScene();
        }

        static void EndInputFrame()
        {
            Input.down.Clear(); Input.up.Clear(); Input.buttonsDown.Clear(); Input.mouseDown.Clear();
        }

        static IEnumerable<Behaviour> Live() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>()
                .Where(b => b.awoken && b.enabled).ToList();

        static void Starts()
        {
            List<Behaviour> fresh;
            while ((fresh = Live().Where(b => !b.started).ToList()).Count > 0)
                foreach (var b in fresh)
                    if (!b.started && b && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Engine.Send(b, "Start"); }
        }

        static void Broadcast(string message)
        {
            foreach (var b in Live())
                if (b.started && b && b.enabled && b.gameObject.activeInHierarchy) Engine.Send(b, message);
        }

        // Objects not kept by DontDestroyOnLoad go; the new scene's objects are created.
        static void SwitchScene()
        {
            AsyncOperation op = SceneManager.next;
            SceneManager.next = null;
            foreach (var go in Engine.objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Engine.DestroyNow(go);
            Physics.Reset();
            var entry = SceneManager.buildList[op.scene];
            SceneManager.active = new SceneManagement.Scene { name = entry.name, buildIndex = op.scene };
            Build(entry.build);
        }
    }
}
