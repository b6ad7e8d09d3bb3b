// Stand-in for the AWS Mobile SDK for Unity's UnityInitializer (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Amazon
{
    public class UnityInitializer : MonoBehaviour
    {
        public static void AttachToGameObject(GameObject gameObject) { throw new System.NotImplementedException("login and platforms"); }
    }
}
