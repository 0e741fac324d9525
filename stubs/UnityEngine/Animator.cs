// Stand-in for Unity's Animator: it keeps its parameters, and where the host gave it a clip for a
// trigger or for a parameter's new value ("jumping=1"), it plays that clip's events, as Unity's
// animation events do: each a message to this GameObject at its time. The clips themselves are art.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public Dictionary<string, (string method, float time)[]> clips = new Dictionary<string, (string, float)[]>();
        Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetTrigger(string name) => Play(name);

        public void SetBool(string name, bool value) => Change(name, value);
        public void SetInteger(string name, int value) => Change(name, value);
        public void SetFloat(string name, float value) => values[name] = value;

        void Change(string name, object value)
        {
            if (values.TryGetValue(name, out object old) && old.Equals(value)) return;
            values[name] = value;
            Play(name + "=" + value);
        }

        // A listed clip that starts drops the events still pending from the previous one.
        void Play(string clip)
        {
            if (!clips.TryGetValue(clip, out var events)) return;
            SceneManager.Cancel(this);
            foreach (var e in events)
                SceneManager.Schedule(this, e.method, e.time, () => gameObject.Message(e.method));
        }

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.values = new Dictionary<string, object>(values);
            return copy;
        }
    }
}
