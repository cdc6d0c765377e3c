// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
        public float floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;
        public SendMessageOptions messageOptions = SendMessageOptions.RequireReceiver;
        public AnimationState animationState { get; internal set; }
    }

    /// <summary>A clip has a length (settable here, 1 s by default), a wrap mode and events; it moves nothing.</summary>
    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
        public float length = 1f;
        public WrapMode wrapMode = WrapMode.Default;
        public AnimationEvent[] events
        {
            get => eventList.ToArray();
            set { eventList.Clear(); if (value != null) eventList.AddRange(value); }
        }
        public void AddEvent(AnimationEvent evt) => eventList.Add(evt);
        internal List<AnimationEvent> EventList => eventList;
    }

    public sealed class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float speed = 1f;
        public float time;
        public bool enabled;
        public WrapMode wrapMode = WrapMode.Default;
        internal float firedUpTo = -1f;
        public float length => clip != null ? clip.length : 0f;
    }

    /// <summary>
    /// Legacy animation player: one clip plays at a time. Each frame (while active and enabled) its time advances
    /// by deltaTime * speed, every event passed fires once through SendMessage, a Loop clip restarts, and any other
    /// clip stops at its end (ClampForever holds there); then the next queued clip plays.
    /// </summary>
    public sealed class Animation : Behaviour, IEnumerable
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        List<string> queue = new List<string>();
        AnimationState current;
        public AnimationClip clip;
        public WrapMode wrapMode = WrapMode.Default;

        /// <summary>
        /// An unknown name gets a new state with a 1 s clip without events here; Unity's indexer
        /// returns null for a name it has no state for.
        /// </summary>
        public AnimationState this[string name] => State(name, true);
        public bool isPlaying => current != null && current.enabled;

        AnimationState State(string name, bool create)
        {
            if (name == null) return null;
            if (states.TryGetValue(name, out AnimationState s)) return s;
            if (!create) return null;
            AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
            return states[name] = new AnimationState { name = name, clip = c };
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { name = newName, clip = clip };
            if (this.clip == null) this.clip = clip;
        }
        public AnimationClip GetClip(string name) => states.TryGetValue(name, out AnimationState s) ? s.clip : null;

        public bool Play() => clip != null && Play(clip.name);
        /// <summary>Plays the named clip (a 1 s clip without events when unknown). Playing it again does not rewind.</summary>
        public bool Play(string animation)
        {
            AnimationState s = State(animation, true);
            // Never false for a non-null name, because unknown names are created; Unity's Play
            // returns false when the animation is not found.
            if (s == null) return false;
            if (current != null && current != s) { current.enabled = false; current.time = 0; }
            if (current != s || !s.enabled) { s.time = 0; s.enabled = true; s.firedUpTo = -1f; }
            current = s;
            return true;
        }
        /// <summary>
        /// No fade: both overloads simply Play and ignore fadeLength, whereas Unity's CrossFade
        /// blends the weights over that time.
        /// </summary>
        public void CrossFade(string animation) => Play(animation);
        public void CrossFade(string animation, float fadeLength) => Play(animation);

        /// <summary>Plays after the current clip ends; at once when nothing plays.</summary>
        public AnimationState PlayQueued(string animation)
        {
            if (!isPlaying) { Play(animation); return current; }
            // Returns the named state itself and skips a name that is already last in the queue;
            // Unity's PlayQueued queues a new cloned state on every call and returns that clone.
            if (queue.Count == 0 || queue[queue.Count - 1] != animation) queue.Add(animation);
            return State(animation, true);
        }

        public void Stop()
        {
            foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; }
            current = null;
            queue.Clear();
        }
        public void Stop(string name)
        {
            AnimationState s = State(name, false);
            if (s == null) return;
            s.enabled = false; s.time = 0;
            if (current == s) current = null;
        }
        /// <summary>Its states (foreach (AnimationState s in animation)).</summary>
        public IEnumerator GetEnumerator() => new List<AnimationState>(states.Values).GetEnumerator();
        public bool IsPlaying(string name) => current != null && current.enabled && current.name == name;


        internal void Advance(float dt)
        {
            AnimationState s = current;
            if (s == null || !s.enabled) { PlayNextQueued(); return; }
            float from = s.firedUpTo;
            s.time += dt * s.speed;
            WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode;
            float len = s.length;
            for (int loops = 0; loops < 1000; loops++)
            {
                float to = Math.Min(s.time, len);
                if (!Fire(s, from, to)) return;
                if (s.time < len) { s.firedUpTo = s.time; return; }
                // PingPong restarts from the start like Loop here, whereas Unity plays it
                // backwards on alternate passes.
                if ((mode == WrapMode.Loop || mode == WrapMode.PingPong) && len > 0)
                {
                    s.time -= len;
                    from = -1f;
                    continue;
                }
                if (mode == WrapMode.ClampForever) { s.time = len; s.firedUpTo = len; return; }
                s.enabled = false; s.time = 0;
                current = null;
                PlayNextQueued();
                return;
            }
        }

        void PlayNextQueued()
        {
            if (queue.Count == 0) return;
            string next = queue[0];
            queue.RemoveAt(0);
            Play(next);
        }

        /// <summary>Fires the events with from &lt; time &lt;= to. False when an event stopped or changed the clip.</summary>
        bool Fire(AnimationState s, float from, float to)
        {
            foreach (AnimationEvent e in s.clip.EventList.OrderBy(x => x.time).ToArray())
            {
                if (!(e.time > from && e.time <= to)) continue;
                e.animationState = s;
                bool found = false;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && c is MonoBehaviour mb) found |= Messages.SendEvent(mb, e);
                if (!found && e.messageOptions == SendMessageOptions.RequireReceiver)
                    Debug.LogError($"AnimationEvent '{e.functionName}' on animation '{s.name}' has no receiver! Are you missing a component?");
                if (current != s || !s.enabled || destroyed || !enabledCalled) return false;
            }
            return true;
        }

        internal override void AfterClone()
        {
            Dictionary<string, AnimationState> old = states;
            states = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> p in old)
                states[p.Key] = new AnimationState { name = p.Value.name, clip = p.Value.clip, speed = p.Value.speed, wrapMode = p.Value.wrapMode };
            queue = new List<string>();
            current = null;
        }
    }
}
