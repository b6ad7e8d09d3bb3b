// Stand-in for the Google Play Games plugin's CommonStatusCodes (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        SuccessCached,
        Success,
    }
}
