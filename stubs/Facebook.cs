// Stand-in for the Facebook SDK for Unity (sign-in service: plain stand-in). The login dialog signs
// in the account that Host.facebookAccount names ("id,name,email"), or reports a cancelled login
// when none is set. The login is kept in the data folder until LogOut, as the SDK keeps its token.
// API answers "me?fields=..." from that account.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult { }

    class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; internal set; }
        public string TokenString { get; internal set; }
        internal string name, email;
    }

    public static class FB
    {
        static string file => Path.Combine(Application.persistentDataPath, "facebook-login.json");

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        internal static void reset()
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            if (File.Exists(file))
            {
                var kept = JsonSerializer.Deserialize<string[]>(File.ReadAllText(file));
                AccessToken.CurrentAccessToken = token(kept[0], kept[1], kept[2]);
            }
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Empty here; the SDK's ActivateApp logs an app activation event with Facebook.
        /// </summary>
        public static void ActivateApp() { }

        /// <summary>
        /// The permissions are ignored here, while the SDK asks the user to grant them.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var account = (Host.facebookAccount ?? "").Split(',').Select(part => part.Trim()).ToArray();
            if (account.Length < 3 || account[0] == "")
            {
                callback(new Result { RawResult = "{\"cancelled\":true}" });
                return;
            }
            AccessToken.CurrentAccessToken = token(account[0], account[1], account[2]);
            File.WriteAllText(file, JsonSerializer.Serialize(account.Take(3).ToArray()));
            callback(new Result { RawResult = "{\"user_id\":\"" + account[0] + "\"}" });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            File.Delete(file);
        }

        /// <summary>
        /// Only "me" is answered, from the kept account and without any request; formData and the
        /// method are ignored, while the SDK sends Graph API queries to Facebook.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            var current = AccessToken.CurrentAccessToken;
            string[] parts = query.Split('?');
            if (current == null || parts[0] != "me")
            {
                callback(new Result { Error = "An active access token must be used to query information about the current user." });
                return;
            }
            var fields = new Dictionary<string, string>();
            string wanted = parts.Length > 1 ? parts[1].Split('&').FirstOrDefault(p => p.StartsWith("fields="))?.Substring(7) : null;
            foreach (var field in (wanted ?? "name").Split(','))
                if (field == "name" || field == "email")
                    fields[field] = field == "name" ? current.name : current.email;
            fields["id"] = current.UserId;
            callback(new Result { RawResult = JsonSerializer.Serialize(fields) });
        }

        static AccessToken token(string id, string name, string email) => new AccessToken
        {
            UserId = id,
            TokenString = "EAA" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(id))).Substring(0, 40),
            name = name,
            email = email
        };

        internal static string nameForToken(string tokenString) =>
            AccessToken.CurrentAccessToken?.TokenString == tokenString ? AccessToken.CurrentAccessToken.name : null;
    }
}
