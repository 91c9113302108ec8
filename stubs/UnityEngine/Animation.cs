// Stand-in for UnityEngine's animation (nothing is drawn): an Animator whose states (name, length,
// next state, StateMachineBehaviours) are given by the host and advance in simulated time, and the
// legacy Animation with named clips.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public sealed class Animator : Behaviour
    {
        private sealed class State
        {
            internal string Name;
            internal float Length;
            internal string Next;
            internal StateMachineBehaviour[] Behaviours;
        }

        /// <summary>Multiplies the time of every state; 0 pauses.</summary>
        public float speed = 1f;

        /// <summary>Optional (not a Unity API): the float parameter that multiplies the speed of
        /// the state named by SpeedState.</summary>
        public string SpeedParameter;

        /// <summary>Optional (not a Unity API): the state that SpeedParameter speeds up.</summary>
        public string SpeedState;

        private List<State> states = new List<State>();

        [NonSerialized]
        private State current;
        [NonSerialized]
        private double stateTime;
        [NonSerialized]
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized]
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>Not a Unity API: adds a state (the first one added is entered on enable). When
        /// its time reaches length it is left for next; a null next keeps it.</summary>
        public void AddState(string name, float length, string next, params StateMachineBehaviour[] behaviours)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            State state = new State();
            state.Name = name;
            state.Length = length;
            state.Next = next;
            state.Behaviours = behaviours ?? new StateMachineBehaviour[0];
            states.Add(state);
            if (states.Count == 1 && enabledState)
            {
                current = state;
                stateTime = 0.0;
            }
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        /// <summary>Leaves the current state (OnStateExit) and enters the named one.</summary>
        public void Play(string stateName)
        {
            State target = Find(stateName);
            if (target == null)
            {
                Debug.LogWarning("Animator.Play: no state named '" + stateName + "' on " + name);
                return;
            }
            if (!enabledState)
            {
                Debug.LogWarning("Animator is not playing: " + name + " is inactive or disabled");
                return;
            }
            if (ReferenceEquals(current, target))
            {
                return;
            }
            Enter(target);
        }

        private State Find(string stateName)
        {
            foreach (State state in states)
            {
                if (state.Name == stateName)
                {
                    return state;
                }
            }
            return null;
        }

        private void Enter(State next)
        {
            State left = current;
            current = next;
            stateTime = 0.0;
            if (left != null)
            {
                foreach (StateMachineBehaviour behaviour in left.Behaviours)
                {
                    if (IsDead(behaviour))
                    {
                        continue;
                    }
                    try
                    {
                        behaviour.OnStateExit(this, default(AnimatorStateInfo), 0);
                    }
                    catch (Exception e)
                    {
                        StandInScheduler.LogException(e);
                    }
                }
            }
        }

        /// <summary>One frame: the current state's time moves on; at its length it moves to next.</summary>
        internal void Advance(float deltaTime)
        {
            if (current == null)
            {
                return;
            }
            float rate = speed;
            float parameter;
            if (SpeedParameter != null && current.Name == SpeedState && floats.TryGetValue(SpeedParameter, out parameter))
            {
                rate *= parameter;
            }
            stateTime += (double)deltaTime * rate;
            for (int hops = 0; hops < 16 && current != null && current.Next != null && stateTime + StandInScheduler.Epsilon >= current.Length && enabledState; hops++)
            {
                double over = stateTime - current.Length;
                State next = Find(current.Next);
                if (next == null)
                {
                    Debug.LogWarning("Animator: state '" + current.Name + "' leads to unknown state '" + current.Next + "'");
                    return;
                }
                Enter(next);
                stateTime = Math.Max(0.0, over);
            }
        }

        private void OnEnable()
        {
            current = states.Count > 0 ? states[0] : null;
            stateTime = 0.0;
        }

        private void OnDisable()
        {
            current = null;
        }
    }

    public sealed class AnimationClip : Object
    {
        public bool legacy;
        public WrapMode wrapMode;

        /// <summary>Seconds (settable here: the host gives the clip's length).</summary>
        public float length;

        public AnimationClip()
        {
        }
    }

    public sealed class Animation : Behaviour
    {
        private sealed class Entry
        {
            internal string Name;
            internal AnimationClip Clip;
        }

        public AnimationClip clip;
        public WrapMode wrapMode;

        private List<Entry> clips = new List<Entry>();

        [NonSerialized]
        private AnimationClip playingClip;
        [NonSerialized]
        private double playStart;

        public void AddClip(AnimationClip clip, string newName)
        {
            if (IsDead(clip))
            {
                throw new ArgumentNullException("clip");
            }
            clips.RemoveAll(e => e.Name == newName);
            Entry entry = new Entry();
            entry.Name = newName;
            entry.Clip = clip;
            clips.Add(entry);
        }

        public AnimationClip GetClip(string name)
        {
            foreach (Entry entry in clips)
            {
                if (entry.Name == name)
                {
                    return entry.Clip;
                }
            }
            return null;
        }

        /// <summary>Plays clip from its start; false when there is none.</summary>
        public bool Play()
        {
            if (IsDead(clip))
            {
                return false;
            }
            playingClip = clip;
            playStart = StandInScheduler.Now;
            return true;
        }

        /// <summary>Until the clip's length has passed; a looping clip plays on.</summary>
        public bool isPlaying
        {
            get
            {
                if (IsDead(playingClip) || !enabledFlag || IsDead(owner) || !owner.IsLive)
                {
                    return false;
                }
                bool looping = wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong
                    || playingClip.wrapMode == WrapMode.Loop || playingClip.wrapMode == WrapMode.PingPong;
                return looping || StandInScheduler.Now < playStart + playingClip.length;
            }
        }
    }
}
