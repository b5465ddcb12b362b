// Stand-in for UnityEngine.Animator (Unity engine): keeps parameter values and the current state; nothing is
// animated and every state reports itself finished (normalizedTime 1). The state is named after the last trigger
// set or state played. StateMachineBehaviours the host attaches to a state name (StandIn.Animations) get
// OnStateEnter/OnStateExit when that state is entered or left and OnStateUpdate once a frame while it is current.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, bool> triggers = new Dictionary<string, bool>();
        private readonly Dictionary<int, string> hashNames = new Dictionary<int, string>();
        // Not readonly, so an instantiated copy keeps the attached behaviours.
        private List<KeyValuePair<string, StateMachineBehaviour>> stateBehaviours =
            new List<KeyValuePair<string, StateMachineBehaviour>>();

        private string currentState = "";
        private string behaviourState = "";   // the state the behaviours were last told about

        public float speed { get; set; } = 1f;
        public AnimatorUpdateMode updateMode { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool isInitialized => true;

        /// <summary>Stand-in query: whether the trigger is set (nothing consumes it).</summary>
        public bool IsTriggerSet(string name) => triggers.TryGetValue(name, out bool v) && v;

        public static int StringToHash(string name)
        {
            // FNV-1a: stable across runs (string.GetHashCode is not).
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? "")
                {
                    h ^= c;
                    h *= 16777619;
                }
                return (int)h;
            }
        }

        private string Remember(string name)
        {
            hashNames[StringToHash(name)] = name;
            return name;
        }

        private string NameOf(int id) => hashNames.TryGetValue(id, out string n) ? n : id.ToString();

        public void SetTrigger(string name)
        {
            triggers[Remember(name)] = true;
            EnterState(name);
        }

        public void ResetTrigger(string name) => triggers[Remember(name)] = false;

        public void SetBool(string name, bool value) => bools[Remember(name)] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        public void SetInteger(string name, int value) => ints[Remember(name)] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;

        public void SetFloat(string name, float value) => floats[Remember(name)] = value;

        public void Play(int stateNameHash, int layer, float normalizedTime) => EnterState(NameOf(stateNameHash));

        private void EnterState(string name)
        {
            currentState = name;
            if (stateBehaviours.Count > 0)
                KeepTicking();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(currentState);

        // The clip of the controller named like the current state, if the host gave the controller clips.
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            if (runtimeAnimatorController != null)
                foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
                    if (clip != null && clip.name == currentState)
                        return new[] { new AnimatorClipInfo(clip) };
            return new AnimatorClipInfo[0];
        }

        // Nothing to evaluate: states are always at their end.
        public void Update(float deltaTime) { }
        public void SetTime(double time) { }

        // --- state machine behaviours (attached through StandIn.Animations) ---

        private static readonly List<Animator> withBehaviours = new List<Animator>();

        internal void AddStateBehaviour(string stateName, StateMachineBehaviour behaviour)
        {
            stateBehaviours.Add(new KeyValuePair<string, StateMachineBehaviour>(stateName, behaviour));
            KeepTicking();
        }

        private void KeepTicking()
        {
            if (!withBehaviours.Contains(this))
                withBehaviours.Add(this);
            // The player loop may have been reset since the last subscription; subscribe once.
            StandIn.Player.OnUpdate -= TickAll;
            StandIn.Player.OnUpdate += TickAll;
        }

        private static void TickAll()
        {
            foreach (Animator a in withBehaviours.ToArray())
            {
                if (a == null) { withBehaviours.Remove(a); continue; }
                if (a.enabled && a.gameObject.activeInHierarchy)
                    a.Tick();
            }
        }

        private void Tick()
        {
            if (behaviourState != currentState)
            {
                string left = behaviourState;
                behaviourState = currentState;
                foreach (var p in stateBehaviours.ToArray())
                    if (p.Key == left) p.Value.OnStateExit(this, new AnimatorStateInfo(left), 0);
                foreach (var p in stateBehaviours.ToArray())
                    if (p.Key == behaviourState) p.Value.OnStateEnter(this, new AnimatorStateInfo(behaviourState), 0);
            }
            foreach (var p in stateBehaviours.ToArray())
                if (p.Key == behaviourState && behaviourState == currentState)
                    p.Value.OnStateUpdate(this, new AnimatorStateInfo(behaviourState), 0);
        }
    }

    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2
    }
}

namespace StandIn
{
    using UnityEngine;

    public static class Animations
    {
        public static void AddStateBehaviour(Animator animator, string stateName, StateMachineBehaviour behaviour)
            => animator.AddStateBehaviour(stateName, behaviour);
    }
}
