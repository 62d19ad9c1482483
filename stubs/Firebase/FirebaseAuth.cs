// Stand-in for Firebase Auth (sign-in service: plain stand-in). A Facebook access token signs in a
// user whose UserId is derived from the token, so each Facebook account keeps the same UserId.
// The sign-in completes about half a second later, as the round trip to the server does on a
// device, so the Graph requests that the same login starts (name, email, picture) answer first.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Firebase.Auth
{
    public class Credential
    {
        internal string accessToken;
    }

    public static class FacebookAuthProvider
    {
        public static Credential GetCredential(string accessToken) => new Credential { accessToken = accessToken };
    }

    public class FirebaseUser
    {
        public string UserId { get; internal set; }
        public string DisplayName { get; internal set; }
    }

    public class FirebaseAuth
    {
        static FirebaseAuth instance;

        public static FirebaseAuth DefaultInstance => instance ??= new FirebaseAuth();

        internal static void reset() => instance = null;

        public FirebaseUser CurrentUser { get; private set; }

        public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential) => Task.Run(async () =>
        {
            await Task.Delay(500);
            if (string.IsNullOrEmpty(credential.accessToken))
                throw new InvalidOperationException("The supplied auth credential is malformed.");
            var digest = SHA256.HashData(Encoding.UTF8.GetBytes("facebook:" + credential.accessToken));
            return CurrentUser = new FirebaseUser
            {
                UserId = Convert.ToHexString(digest).Substring(0, 28),
                DisplayName = Facebook.Unity.FB.nameForToken(credential.accessToken)
            };
        });

        public void SignOut() => CurrentUser = null;
    }
}
