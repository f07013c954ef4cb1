// Stand-in for the Facebook SDK: sign-in, sharing, the Graph API, app events and app links, each
// answered here from the call. A dialog (sign-in, share) answers on the next frame, as the real one
// returns once the player has used it; a Graph call needs a signed-in player.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        POST
    }

    public static class AppEventName
    {
        public const string AchievementUnlocked = "fb_mobile_achievement_unlocked";
    }

    public static class AppEventParameterName
    {
        public const string Description = "fb_description";
    }

    public interface IResult
    {
        string Error { get; }

        bool Cancelled { get; }

        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public interface IGraphResult : IResult
    {
        IList<object> ResultList { get; }

        Texture2D Texture { get; }
    }

    public interface IAppLinkResult : IResult
    {
    }

    public interface IAccessTokenRefreshResult : IResult
    {
    }

    class Result : ILoginResult, IShareResult, IGraphResult, IAppLinkResult, IAccessTokenRefreshResult
    {
        public string Error { get; set; }

        public bool Cancelled { get; set; }

        public string RawResult { get; set; }

        public string PostId { get; set; }

        public IList<object> ResultList { get; set; }

        public Texture2D Texture { get; set; }
    }

    public class AccessToken
    {
        internal string TokenString;
        internal List<string> Permissions;

        public static AccessToken CurrentAccessToken { get; internal set; }
    }

    public sealed class FB : ScriptableObject
    {
        static int lastId;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        // No app is configured here.
        public static string AppId => "";

        static string NewId() => (++lastId).ToString();

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => LogAppEvent("fb_mobile_activate_app", null, null);

        /// <summary>
        /// Grants every requested permission and never cancels or fails, while the real sign-in
        /// dialog lets the player decline.
        /// </summary>
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var granted = new List<string>(permissions);
            Dialog.Open(() =>
            {
                var token = new AccessToken { TokenString = "token" + NewId(), Permissions = granted };
                AccessToken.CurrentAccessToken = token;
                callback?.Invoke(new Result { RawResult = TokenJson(token) });
            });
        }

        public static void LogOut() => AccessToken.CurrentAccessToken = null;

        /// <summary>
        /// The title, description and photo are ignored. Only a missing link gives an error, while
        /// the real share dialog can also be cancelled.
        /// </summary>
        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Dialog.Open(() =>
            {
                Result result = contentURL == null ? new Result { Error = "A link to share is needed" } : new Result { PostId = NewId() };
                result.RawResult = "{\"postId\":\"" + result.PostId + "\"}";
                callback?.Invoke(result);
            });
        }

        /// <summary>
        /// Answers at once, inside this call, with a new id for any query, and ignores the method.
        /// The real Graph API answers later with the server's data.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            var result = new Result();
            if (!IsLoggedIn)
            {
                result.Error = "No access token: the player has not logged in";
            }
            else if (query.EndsWith("/photos") && (formData == null || formData.data.Length == 0))
            {
                result.Error = "A photo upload needs an image";
            }
            else
            {
                string id = NewId();
                result.RawResult = "{\"id\":\"" + id + "\"}";
                result.ResultList = new List<object> { id };
            }
            callback?.Invoke(result);
        }

        /// <summary>
        /// Only writes the event to the log, while the real call sends it to Facebook.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            string text = "App event " + logEvent + (valueToSum == null ? "" : " " + valueToSum);
            foreach (KeyValuePair<string, object> p in parameters ?? new Dictionary<string, object>())
            {
                text += " " + p.Key + "=" + p.Value;
            }
            Debug.Log(text);
        }

        // The app was not opened from a link, so the answer holds no url.
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback) =>
            callback?.Invoke(new Result { RawResult = "{\"url\":\"\"}" });

        static string TokenJson(AccessToken token) =>
            "{\"access_token\":\"" + token.TokenString + "\",\"permissions\":\"" + string.Join(",", token.Permissions) + "\"}";

        public static class Mobile
        {
            /// <summary>
            /// Swaps in a new token at once without reaching Facebook.
            /// </summary>
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
            {
                AccessToken old = AccessToken.CurrentAccessToken;
                if (old == null)
                {
                    callback?.Invoke(new Result { Error = "No access token to refresh" });
                    return;
                }
                AccessToken.CurrentAccessToken = new AccessToken { TokenString = "token" + NewId(), Permissions = old.Permissions };
                callback?.Invoke(new Result { RawResult = TokenJson(AccessToken.CurrentAccessToken) });
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback) => GetAppLink(callback);
        }

        // A dialog on screen: the player's answer comes on the next frame.
        class Dialog : MonoBehaviour
        {
            Action answer;

            public static void Open(Action answer) => new GameObject("FacebookDialog").AddComponent<Dialog>().answer = answer;

            void Update()
            {
                answer();
                Destroy(gameObject);
            }
        }
    }
}
