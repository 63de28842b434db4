// Stand-in for UnityEngine.Animation and AnimationState (the engine's legacy animation): nothing is animated; keeps
// which state plays and the states' settings.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        /// <summary>
        /// Nothing is animated, so time never advances here, whatever speed holds; in Unity it runs
        /// forward while the state plays.
        /// </summary>
        public float time;
        public bool enabled;
    }

    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> statesValue = new List<AnimationState>();
        // The component the states belong to; a copied component (whose copy of this field still names the
        // original) makes its own states on first use.
        [System.NonSerialized]
        private Animation statesOwner;

        private List<AnimationState> states
        {
            get
            {
                if (ReferenceEquals(statesOwner, null))
                {
                    statesOwner = this;
                }
                else if (!ReferenceEquals(statesOwner, this))
                {
                    List<AnimationState> copies = new List<AnimationState>();
                    foreach (AnimationState state in statesValue)
                    {
                        AnimationState copy = new AnimationState();
                        copy.name = state.name;
                        copy.clip = state.clip;
                        copy.speed = state.speed;
                        copy.time = state.time;
                        copy.enabled = state.enabled;
                        copies.Add(copy);
                    }
                    statesValue = copies;
                    statesOwner = this;
                }
                return statesValue;
            }
        }

        // The clip Play() plays; the first one added unless set.
        public AnimationClip clip;

        /// <summary>
        /// This stays true after Play until Stop or another Play turns the state off, because no
        /// clip ever reaches its end here; in Unity a clip that plays once ends and isPlaying turns
        /// false.
        /// </summary>
        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in states)
                {
                    if (state.enabled)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState state in states)
                {
                    if (state.name == name)
                    {
                        return state;
                    }
                }
                return null;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState state = this[newName];
            if (state == null)
            {
                state = new AnimationState();
                state.name = newName;
                states.Add(state);
            }
            state.clip = clip;
            if (this.clip == null)
            {
                this.clip = clip;
            }
        }

        public bool Play()
        {
            foreach (AnimationState state in states)
            {
                if (state.clip == clip)
                {
                    return Play(state.name);
                }
            }
            return false;
        }

        public bool Play(string animation)
        {
            AnimationState played = this[animation];
            if (played == null)
            {
                return false;
            }
            foreach (AnimationState state in states)
            {
                state.enabled = state == played;
            }
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState state in states)
            {
                state.enabled = false;
                state.time = 0f;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return states.GetEnumerator();
        }
    }
}
