// Stand-in for the Unity engine's Behaviour (outside code): a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy)
                    Player.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }
}
