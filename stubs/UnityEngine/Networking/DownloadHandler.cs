// Stand-in for the Unity engine: the download handlers of UnityWebRequest. The bytes are the real
// HTTP body; textures, audio clips and asset bundles made from them are blank placeholders named by the URL's file.
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public abstract partial class DownloadHandler : IDisposable
    {
        internal byte[] bytes;
        internal string url;

        public byte[] data { get { return GetData(); } }
        public string text { get { return GetText(); } }

        protected virtual byte[] GetData() { return bytes; }
        protected virtual string GetText() { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); }

        /// <summary>Takes the body once the response has arrived (on the main thread); null when nothing came.</summary>
        internal virtual void Receive(string requestUrl, byte[] body)
        {
            url = requestUrl;
            bytes = body;
        }

        internal string FileName(bool withExtension)
        {
            string path;
            try { path = new Uri(url).AbsolutePath; } catch (UriFormatException) { path = url ?? ""; }
            path = Uri.UnescapeDataString(path);
            return withExtension ? Path.GetFileName(path) : Path.GetFileNameWithoutExtension(path);
        }

        public void Dispose() { bytes = null; }
    }

    public sealed partial class DownloadHandlerBuffer : DownloadHandler { }

    public sealed partial class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D received;

        /// <summary>A blank texture, sized from the PNG header when the body is a PNG; null when nothing came.</summary>
        public Texture2D texture
        {
            get
            {
                if (received == null && bytes != null && bytes.Length > 0)
                {
                    var png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
                    received = png ? new Texture2D(BigEndian(bytes, 16), BigEndian(bytes, 20)) : new Texture2D(2, 2);
                    received.name = FileName(false);
                }
                return received;
            }
        }

        static int BigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
    }

    public sealed partial class DownloadHandlerAudioClip : DownloadHandler
    {
        AudioClip received;

        public DownloadHandlerAudioClip(string url, AudioType audioType) { this.url = url; }

        /// <summary>A blank clip named by the URL's file; null when nothing came.</summary>
        public AudioClip audioClip
        {
            get
            {
                if (received == null && bytes != null && bytes.Length > 0)
                {
                    received = (AudioClip)Assets.Make(typeof(AudioClip), FileName(false));
                }
                return received;
            }
        }
    }

    public sealed partial class DownloadHandlerAssetBundle : DownloadHandler
    {
        AssetBundle received;

        public DownloadHandlerAssetBundle(string url, uint crc) { this.url = url; }

        /// <summary>The bundle made from the downloaded bytes (holding blank assets); null when nothing came.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (received == null && bytes != null && bytes.Length > 0)
                {
                    received = AssetBundle.LoadFromMemory(bytes);
                    if (received != null) { received.name = FileName(true); }
                }
                return received;
            }
        }
    }
}
