// Stand-in for the Google Play Games plugin's PlayGamesLocalUser (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser
    {
        public bool authenticated { get; set; }
    }
}
