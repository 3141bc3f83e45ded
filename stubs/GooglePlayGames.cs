// Stand-in for the Google Play Games sign-in plug-in: a local player always signs in, and the
// achievements and leaderboard screens only log that they were asked for.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public BasicApi.Gravity gravity;

        // Makes the platform Social.Active.
        public static PlayGamesPlatform Activate()
        {
            var platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Play Games: local player signed in");
            callback(true);
        }

        public void SetGravityForPopups(BasicApi.Gravity gravity) => this.gravity = gravity;
        public void ShowAchievementsUI() => Debug.Log("Play Games: achievements screen asked for");
        public void ShowLeaderboardUI() => Debug.Log("Play Games: leaderboard screen asked for");
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum Gravity { BOTTOM }
}
