/*
 * Fills the platform interface on iOS: null user key, empty login and purchase.
 */
using UnityEngine;
public class iOSManager : MonoSingleInstance<iOSManager>, CommonPlatform
{
    public string UserKey => null;

    public void Login(System.Action callback)
    { }



    // iOS 결제
    public void Purchase(string Id, System.Action<bool> callback) { }
}
