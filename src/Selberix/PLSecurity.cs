/*
 * Asks an Android Java class whether the device is rooted and returns its answer.
 */
using UnityEngine;

namespace Selberix
{
    public class PLSecurity
    {
        public static bool isRootingStatus()
        {
            AndroidJavaClass bridgeClass = new AndroidJavaClass("com.selberix.security.SecurityRootingCheck");
            return bridgeClass.CallStatic<bool>("RootingCheck");
        }
    }
}
