// Stand-in for the Unity engine (UnityEngine): plain state holders and the player loop; no rendering, sound or physics.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps its parameters and the last state played; no state machine runs and no animation
    /// events fire (the host calls those methods itself).
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        readonly HashSet<string> m_triggers = new HashSet<string>();

        /// <summary>Every SetTrigger call, in order (for the host to inspect).</summary>
        public List<string> triggerHistory = new List<string>();

        /// <summary>The state last given to Play or CrossFade.</summary>
        public string currentState { get; set; }
        public float speed { get; set; } = 1f;
        public void SetInteger(string name, int value) => m_ints[name] = value;
        public int GetInteger(string name) => m_ints.TryGetValue(name, out int v) ? v : 0;
        public void SetFloat(string name, float value) => m_floats[name] = value;
        public float GetFloat(string name) => m_floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetBool(string name, bool value) => m_bools[name] = value;
        public bool GetBool(string name) => m_bools.TryGetValue(name, out bool v) && v;

        public void SetTrigger(string name)
        {
            m_triggers.Add(name);
            triggerHistory.Add(name);
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => currentState = stateName;
        public void CrossFade(string stateName, float normalizedTransitionDuration) => currentState = stateName;
    }
}
