// Stand-in for UnityEngine.WWW (Unity engine, obsolete): fetches a URL in the background (http(s) by a real
// GET, file:// or a plain path from disk); done when the fetch ends; a coroutine can wait on it.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    [Obsolete("Use UnityWebRequest.")]
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient();

        readonly Task _task;
        byte[] _bytes;
        string _error;

        public WWW(string url)
        {
            _task = Task.Run(() => Fetch(url));
        }

        public bool isDone => _task.IsCompleted;

        public override bool keepWaiting => !isDone;

        public string error
        {
            get { Wait(); return _error; }
        }

        public string text
        {
            get { Wait(); return _bytes == null ? "" : Encoding.UTF8.GetString(_bytes); }
        }

        public void Dispose() { }

        // Reading a result before the fetch ends waits for it, rather than answering half a result.
        void Wait() => _task.Wait();

        async Task Fetch(string address)
        {
            try
            {
                if (address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
                    address.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (HttpResponseMessage response = await s_Client.GetAsync(address))
                    {
                        _bytes = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode)
                            _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                else
                {
                    string path = address.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? address.Substring(7) : address;
                    _bytes = File.ReadAllBytes(path);
                }
            }
            catch (Exception e)
            {
                _error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Couldn't open file " + address : e.Message;
            }
        }
    }
}
