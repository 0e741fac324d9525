// Stand-in for Unity's scene and player loop: the loaded scene's objects, one frame of 0.02 s at a
// time, and what falls due in game time (Invoke calls, clip events, delayed Destroys).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        class Due
        {
            public double time;
            public int frame;
            public object owner;
            public string name;
            public Action run;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Due> pending = new List<Due>(), destroying = new List<Due>();
        static double time;
        static int frame;

        // Unloads everything: the host then builds the next scene.
        public static void NewScene()
        {
            roots.Clear(); pending.Clear(); destroying.Clear();
            time = 0; frame = 0;
            Time.timeScale = 1;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            Input.Reset();
            Physics2D.Reset();
        }

        internal static List<GameObject> All()
        {
            var all = new List<GameObject>();
            foreach (GameObject root in roots) AddTree(root, all);
            return all;
        }

        static void AddTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children) AddTree(child.gameObject, all);
        }

        // One frame: Start for new behaviours, FixedUpdate and the physics step (not while time is
        // stopped), Update, then what has fallen due.
        public static void Frame()
        {
            frame++;
            Input.NextFrame();
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.started || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                mb.Call("Start");
            }
            if (Time.timeScale > 0)
            {
                time += Time.deltaTime;
                Each(behaviours, "FixedUpdate");
                Physics2D.Step();
            }
            Each(behaviours, "Update");
            for (Due d = Next(pending, frame); d != null; d = Next(pending, frame)) d.run();
            for (Due d = Next(destroying, frame + 1); d != null; d = Next(destroying, frame + 1)) d.run();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in All())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void Each(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && mb.gameObject.activeInHierarchy) mb.Call(message);
        }

        // The earliest entry that is due and was set before this frame, taken off its list.
        static Due Next(List<Due> list, int beforeFrame)
        {
            Due next = null;
            foreach (Due d in list)
                if (d.time <= time + 1e-6 && d.frame < beforeFrame && (next == null || d.time < next.time)) next = d;
            list.Remove(next);
            return next;
        }

        // A negative delay means the next frame.
        internal static void Schedule(object owner, string name, float delay, Action run)
        {
            pending.Add(new Due { time = time + delay, frame = frame, owner = owner, name = name, run = run });
        }

        internal static bool IsPending(object owner, string name) => pending.Exists(d => d.owner == owner && d.name == name);

        internal static void Cancel(object owner) => pending.RemoveAll(d => d.owner == owner);

        // The object and its children leave the scene at the end of the frame, or after that much game time.
        internal static void Destroy(GameObject go, float delay)
        {
            destroying.Add(new Due { time = time + delay, frame = frame, owner = go, run = () => Remove(go) });
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            go.transform.SetParent(null);
            roots.Remove(go);
            var tree = new List<GameObject>();
            AddTree(go, tree);
            foreach (GameObject gone in tree)
            {
                gone.destroyed = true;
                foreach (Component c in gone.components) Cancel(c);
            }
        }
    }
}
