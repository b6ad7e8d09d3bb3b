// Stand-in for the Spine runtime's Event (outside code): a named key of an animation, fired as it plays past.
namespace Spine
{
    public class Event
    {
        readonly string name;
        readonly float time;

        internal Event(string name, float time)
        {
            this.name = name;
            this.time = time;
        }

        internal float Time { get { return time; } }

        public override string ToString() { return name; }
    }
}
