// Stand-in for the Unity engine: an animator that keeps its parameters and the state last played.
// Nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        private AnimatorStateInfo state;

        public float speed { get; set; } = 1;

        /// <summary>
        /// A stable hash of the name (FNV-1a).
        /// </summary>
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name)
                hash = (hash ^ c) * 16777619;
            return (int)hash;
        }

        public void SetBool(int id, bool value)
        {
            this.bools[id] = value;
        }

        public bool GetBool(int id)
        {
            bool value;
            return this.bools.TryGetValue(id, out value) && value;
        }

        public void StartPlayback()
        {
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            this.state = new AnimatorStateInfo { nameHash = stateNameHash, normalizedTime = normalizedTime };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return this.state;
        }
    }
}
