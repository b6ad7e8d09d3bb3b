// Stand-in for the Facebook SDK for Unity's AccessToken (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; set; }
        public string TokenString { get; set; }
        public string UserId { get; set; }
    }
}
