// Stand-in for the Google Play Games plugin's PlayGamesClientConfiguration (outside code, a plain stand-in): OAuth scopes.
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        private string[] scopes;
        internal string[] Scopes { get { return scopes ?? new string[0]; } }

        public class Builder
        {
            private readonly List<string> scopes = new List<string>();

            public Builder() { }
            public PlayGamesClientConfiguration.Builder AddOauthScope(string scope) { scopes.Add(scope); return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { scopes = scopes.ToArray() }; }
        }
    }
}
