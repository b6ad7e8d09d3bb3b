// Stand-in for the Spine runtime's AnimationState (outside code): plays the skeleton's animations on tracks as
// game time passes, firing Event for each event key played past and Complete at the end of each loop (once for an
// animation that does not loop, which then holds its last frame). GetAniName and SetAnimation_AniIndex are this
// project's additions to Spine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
    public class AnimationState
    {
        readonly List<SkeletonClip> clips;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        internal AnimationState(List<SkeletonClip> clips)
        {
            this.clips = clips;
        }

        public event AnimationState.CompleteDelegate Complete;
        public event AnimationState.EventDelegate Event;

        // The name of the animation on the track; null when the track is empty.
        public string GetAniName(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry.clip.name : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            SkeletonClip clip = clips.FirstOrDefault(c => c.name == animationName);
            if (clip == null)
                throw new ArgumentException("Animation not found: " + animationName);
            return Play(trackIndex, clip, loop);
        }

        // Plays the skeleton's animation at that index, in the order its view lists them.
        public void SetAnimation_AniIndex(int trackIndex, int animationIndex, bool loop)
        {
            Play(trackIndex, clips[animationIndex], loop);
        }

        TrackEntry Play(int trackIndex, SkeletonClip clip, bool loop)
        {
            TrackEntry entry = new TrackEntry();
            entry.clip = clip;
            entry.loop = loop;
            tracks[trackIndex] = entry;
            return entry;
        }

        internal void Update(float delta)
        {
            foreach (int index in tracks.Keys.ToArray())
            {
                TrackEntry entry = tracks[index];
                float left = delta, length = entry.clip.duration;
                while (!entry.over)
                {
                    float from = entry.time, to = Math.Min(from + left, length);
                    left -= to - from;
                    entry.time = to;
                    foreach (Event e in entry.clip.events)
                        if (e.Time > from && e.Time <= to && Event != null && tracks[index] == entry)
                            Event(this, index, e);
                    if (to < length || tracks[index] != entry)
                        break;
                    entry.loops++;
                    if (entry.loop)
                        entry.time = 0f;
                    else
                        entry.over = true;
                    if (Complete != null)
                        Complete(this, index, entry.loops);
                    if (left <= 0f || length <= 0f)
                        break;
                }
            }
        }

        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
    }
}
