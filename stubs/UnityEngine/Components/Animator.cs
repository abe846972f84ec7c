// Stand-in for Unity's Animator (no animation: records the state played and the parameters set).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Animator : Behaviour
    {
        public float speed = 1;
        public string state;
        Dictionary<string, object> parameters;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0) { state = stateName; }
        public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
        /// <summary>
        /// Triggers stay set here; Unity resets a trigger once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { Set(name, true); }
        public void SetBool(string name, bool value) { Set(name, value); }
        public bool GetBool(string name) { return (bool)Get(name, false); }
        public void SetLayerWeight(int layerIndex, float weight) { }

        void Set(string name, object value) { (parameters ??= new Dictionary<string, object>())[name] = value; }
        object Get(string name, object none) { object v; return parameters != null && parameters.TryGetValue(name, out v) ? v : none; }
    }
}
