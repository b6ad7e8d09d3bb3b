// Stand-in for the Spine runtime's TrackEntry (outside code): an animation playing on a track of an AnimationState;
// with SkeletonClip, an animation of the placeholder skeleton (stand-in only).
namespace Spine
{
    public class TrackEntry
    {
        internal SkeletonClip clip;
        internal bool loop;
        internal float time;
        internal int loops;
        internal bool over;
    }

    // One animation of the placeholder skeleton: its name, its length in seconds and its event keys.
    internal class SkeletonClip
    {
        internal string name;
        internal float duration;
        internal readonly System.Collections.Generic.List<Event> events = new System.Collections.Generic.List<Event>();
    }
}
