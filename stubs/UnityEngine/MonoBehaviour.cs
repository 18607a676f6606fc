// Stand-in for the Unity engine (UnityEngine): plain state holders and the player loop; no rendering, sound or physics.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject?.m_transform;

        public override string name
        {
            get { return m_gameObject is null ? base.name : m_gameObject.name; }
            set
            {
                if (m_gameObject is null)
                {
                    base.name = value;
                }
                else
                {
                    m_gameObject.name = value;
                }
            }
        }

        public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }
        /// <summary>
        /// A plain string comparison here, so an undefined tag just gives false, while Unity logs
        /// an error for it.
        /// </summary>
        public bool CompareTag(string tag) => m_gameObject.tag == tag;
        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => m_gameObject.TryGetComponent(out component);
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => m_gameObject.GetComponentInParent<T>(includeInactive);
        public void SendMessage(string methodName) => m_gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => m_gameObject.SendMessage(methodName, value);

        /// <summary>Called when the GameObject enters (true) or leaves (false) the live scene.</summary>
        internal virtual void OnLiveChanged(bool live) { }
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled != value)
                {
                    m_enabled = value;
                    OnEnabledChanged();
                }
            }
        }

        internal virtual void OnEnabledChanged() { }
    }

    /// <summary>
    /// A script. Its message methods (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate,
    /// OnDisable, OnDestroy) are found by name and run by the player loop (see Host).
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_enableCalled;
        internal bool m_started;

        /// <summary>Live, enabled and not being destroyed: the loop runs it.</summary>
        internal bool CanRun => !m_destroyed && !m_pendingDestroy && m_enabled && !m_gameObject.m_pendingDestroy && m_gameObject.m_live;

        internal override void OnLiveChanged(bool live)
        {
            if (live)
            {
                if (!m_awoken)
                {
                    m_awoken = true;
                    Messages.Call(this, "Awake");
                }
                CallOnEnable();
            }
            else
            {
                Loop.StopAll(this);
                CallOnDisable();
            }
        }

        internal override void OnEnabledChanged()
        {
            if (m_enabled)
            {
                if (m_awoken) CallOnEnable();
            }
            else
            {
                CallOnDisable();
            }
        }

        void CallOnEnable()
        {
            if (m_enabled && !m_enableCalled && !m_destroyed && m_gameObject.m_live)
            {
                m_enableCalled = true;
                Messages.Call(this, "OnEnable");
            }
        }

        internal void CallOnDisable()
        {
            if (m_enableCalled)
            {
                m_enableCalled = false;
                Messages.Call(this, "OnDisable");
            }
        }

        #region Coroutines and Invoke
        /// <summary>Runs the routine's first step now; the loop resumes it on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine is null) throw new ArgumentNullException(nameof(routine));
            if (m_gameObject is null || !m_gameObject.m_live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Loop.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            // Marks the coroutine done without checking its owner, so it stops even when called on
            // another behaviour; Unity stops only coroutines started by the behaviour it is called
            // on.
            if (routine is not null) routine.m_done = true;
        }

        public void StopCoroutine(IEnumerator routine) => Loop.Stop(this, routine);
        public void StopAllCoroutines() => Loop.StopAll(this);
        public void Invoke(string methodName, float time) => Loop.AddInvoke(this, methodName, time);
        public void CancelInvoke() => Loop.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Loop.CancelInvoke(this, methodName);
        public bool IsInvoking() => Loop.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Loop.IsInvoking(this, methodName);
        #endregion
    }
}
