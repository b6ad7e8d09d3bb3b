// Stand-in for the Google Play Games plugin's PlayGamesClientConfiguration (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {

        public class Builder
        {
            public Builder() { }
            public PlayGamesClientConfiguration.Builder AddOauthScope(string scope) { throw new System.NotImplementedException("login and platforms"); }
            public PlayGamesClientConfiguration Build() { throw new System.NotImplementedException("login and platforms"); }
        }
    }
}
