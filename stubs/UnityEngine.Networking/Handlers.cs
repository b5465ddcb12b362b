// Stand-in for UnityEngine.Networking's UploadHandler/UploadHandlerRaw and DownloadHandler/DownloadHandlerBuffer (Unity engine): the bytes sent and received.
using System;
using System.Text;

namespace UnityEngine.Networking
{
    public abstract class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }

        /// <summary>
        /// Empty in this stub, as is DownloadHandler.Dispose, while Unity's handlers free their
        /// native memory when disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
            contentType = "application/octet-stream";
        }
    }

    public abstract class DownloadHandler : IDisposable
    {
        private volatile byte[] received;

        public string text
        {
            get { return received == null ? string.Empty : Encoding.UTF8.GetString(received); }
        }

        internal void Receive(byte[] bytes)
        {
            received = bytes;
        }

        public void Dispose()
        {
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
