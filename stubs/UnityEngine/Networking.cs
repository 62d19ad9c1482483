// Stand-in for Unity's web requests and scene manager (not a rebuild of Unity). The machines have
// no internet: a URL's host is a folder under Host.webFolder and its path a file there, so
// https://images.example.com/a.png reads <webFolder>/images.example.com/a.png; the query is not
// used. LoadScene hands the scene's name to the host at the end of the frame.
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text => Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest
    {
        public string url { get; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        UnityWebRequest(string url) => this.url = url;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation Send()
        {
            if (Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                string file = Path.Combine(Host.webFolder, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath.TrimStart('/')));
                if (File.Exists(file))
                    downloadHandler.data = File.ReadAllBytes(file);
                else
                    error = "HTTP/1.1 404 Not Found";
            }
            else
                error = "Cannot resolve destination host";
            return new UnityWebRequestAsyncOperation { isDone = true };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
    }
}
