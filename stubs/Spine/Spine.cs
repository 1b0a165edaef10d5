// Stand-in for the Spine runtime (Spine, Spine.Unity). No skeleton data ships, so nothing is posed
// or drawn: tracks play named entries that each last SkeletonAnimation.animationLength seconds and
// raise Complete each time an entry reaches its end.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public string animationName;
        public bool loop;
        public float delay;
        public float time;
        public int loopCount;
    }

    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event CompleteDelegate Complete;

        readonly float length;
        readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
        readonly Dictionary<int, Queue<TrackEntry>> queued = new Dictionary<int, Queue<TrackEntry>>();

        public AnimationState(float length) { this.length = length; }

        public TrackEntry GetCurrent(int trackIndex) { return current.TryGetValue(trackIndex, out TrackEntry e) ? e : null; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Queue(trackIndex).Clear();
            return current[trackIndex] = new TrackEntry { animationName = animationName, loop = loop };
        }

        /// <summary>Plays after the current entry: at its end, or delay seconds after its start.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = new TrackEntry { animationName = animationName, loop = loop, delay = delay };
            if (GetCurrent(trackIndex) == null) current[trackIndex] = entry;
            else Queue(trackIndex).Enqueue(entry);
            return entry;
        }

        Queue<TrackEntry> Queue(int trackIndex)
        {
            if (!queued.ContainsKey(trackIndex)) queued[trackIndex] = new Queue<TrackEntry>();
            return queued[trackIndex];
        }

        public void Update(float delta)
        {
            foreach (int track in current.Keys.ToArray())
            {
                TrackEntry entry = current[track];
                float before = entry.time;
                entry.time += delta;
                bool ended = entry.loop ? (int)(entry.time / length) > (int)(before / length) : before < length && entry.time >= length;
                if (ended)
                {
                    entry.loopCount++;
                    Complete?.Invoke(this, track, entry.loopCount);
                }
                if (current[track] == entry && Queue(track).Count > 0)
                {
                    TrackEntry next = Queue(track).Peek();
                    if (entry.time >= (next.delay > 0 ? next.delay : length)) current[track] = Queue(track).Dequeue();
                }
            }
        }
    }

    public class Skeleton
    {
        public Color32 color = new Color32(255, 255, 255, 255);
        /// <summary>
        /// Empty in this stub, whereas Spine puts every bone back to its setup pose.
        /// </summary>
        public void SetBonesToSetupPose() { }
        public void SetColor(Color32 color) { this.color = color; }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        /// <summary>How long every animation lasts, since no skeleton data says.</summary>
        public float animationLength = 1f;
        [System.NonSerialized] AnimationState animationState;
        [System.NonSerialized] Skeleton skeletonData;

        /// <summary>
        /// Made on first use and fixed to the animationLength of that moment, whereas Spine builds
        /// the state from the skeleton data asset.
        /// </summary>
        public AnimationState state { get { return animationState ?? (animationState = new AnimationState(animationLength)); } }
        public Skeleton skeleton { get { return skeletonData ?? (skeletonData = new Skeleton()); } }

        void Update() { state.Update(Time.deltaTime); }
    }
}
