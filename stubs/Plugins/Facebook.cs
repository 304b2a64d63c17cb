// Stand-in for the Facebook SDK (a sign-in service): FB.Init, ActivateApp, deferred app links,
// login, logout, the Graph API "/me" call and ShareLink. Login answers with the profile that the
// setting FB_PROFILE ("id;name;email", email optional) names on this machine, and as cancelled
// where none is set. A share prints what would be shared.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface IAppLinkResult : IResult { string Url { get; } }
    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IShareResult : IResult { }

    internal class Result : IAppLinkResult, ILoginResult, IGraphResult, IShareResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public string Url { get; set; } = string.Empty;
    }

    public static class FB
    {
        private static bool _loggedIn;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return _loggedIn; } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp() { }

        public static void LogOut() { _loggedIn = false; }

        private static string[] Profile()
        {
            string setting = Environment.GetEnvironmentVariable("FB_PROFILE");
            return string.IsNullOrEmpty(setting) ? null : setting.Split(';');
        }

        /// <summary>
        /// The permissions are ignored and no login dialog opens. Login succeeds exactly when
        /// FB_PROFILE is set and is otherwise marked cancelled, and the callback comes one frame
        /// later.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            _loggedIn = Profile() != null;
            var result = new Result { Cancelled = !_loggedIn };
            Console.WriteLine("[facebook] login " + (_loggedIn ? "as " + Profile()[1] : "cancelled"));
            if (callback != null) StandInRunner.Run(StandInRunner.NextFrame(() => callback(result)));
        }

        /// <summary>Answers "/me" with the logged-in profile's id, name and (when set) email.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            // The query, method and form data are ignored: every call gets the "/me" answer, where
            // the SDK sends the request to the Graph API.
            var profile = Profile();
            var result = new Result();
            if (!_loggedIn || profile == null) result.Error = "Not logged in";
            else
            {
                result.ResultDictionary["id"] = profile[0];
                result.ResultDictionary["name"] = profile.Length > 1 ? profile[1] : profile[0];
                if (profile.Length > 2 && profile[2].Length > 0) result.ResultDictionary["email"] = profile[2];
            }
            if (callback != null) StandInRunner.Run(StandInRunner.NextFrame(() => callback(result)));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Console.WriteLine("[facebook] share " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\" " + photoURL);
            if (callback != null) callback(new Result());
        }

        public static class Mobile
        {
            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
            {
                if (callback != null) callback(new Result());
            }
        }
    }
}
