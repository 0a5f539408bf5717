// Stand-in for the Spine runtime's SkeletonAnimation and AnimationState (records which animation plays on each track).
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name;

        public Animation(string name) { Name = name; }
    }

    public class TrackEntry
    {
        public Animation Animation;
        public TrackEntry Next;
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // Any name is accepted and loop is ignored, while Spine throws when the skeleton has
            // no animation by that name.
            TrackEntry entry = new TrackEntry { Animation = new Animation(animationName) };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null) return SetAnimation(trackIndex, animationName, loop);
            while (last.Next != null) last = last.Next;
            // Spine makes a queued entry current after its delay; here it stays in Next for good,
            // so GetCurrent keeps returning the first.
            last.Next = new TrackEntry { Animation = new Animation(animationName) };
            return last.Next;
        }

        public void ClearTrack(int trackIndex) { tracks.Remove(trackIndex); }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState state;
        public bool loop = true;

        protected void Awake() { state = new AnimationState(); }

        public string AnimationName
        {
            get { TrackEntry entry = state.GetCurrent(0); return entry == null ? null : entry.Animation.Name; }
            set
            {
                if (value == AnimationName) return;
                if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
                else state.SetAnimation(0, value, loop);
            }
        }
    }
}

// An empty namespace is not emitted into the assembly; this internal type makes `using Spine.Unity;` resolve.
namespace Spine.Unity { internal static class Namespace { } }
