// Stand-in for the AWS Mobile SDK for Unity's UnityInitializer (outside code, a plain stand-in): ties the SDK to a game object.
using UnityEngine;

namespace Amazon
{
    public class UnityInitializer : MonoBehaviour
    {
        public static void AttachToGameObject(GameObject gameObject)
        {
            if (gameObject.GetComponent<UnityInitializer>() == null) gameObject.AddComponent<UnityInitializer>();
            Debug.Log("[AWS] UnityInitializer attached to " + gameObject.name);
        }
    }
}
