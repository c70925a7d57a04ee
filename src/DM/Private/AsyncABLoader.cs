/*
 * Obtains a bundle's raw bytes, either from the local save path or by downloading them from the
 * master's path, and reports back through success and failure callbacks. A download is accepted
 * only if the SHA-1 of the received bytes, as lowercase hex, equals the master's hash. The
 * accepted bytes are then written to the temporary path and moved to the save path, so a later
 * Load, or a SyncABLoader for the same hash, finds them there. Disposing the loader deletes both
 * files, which removes the cached bundle from disk.
 */
namespace Product.DM.Private
{
    using System;
    using System.IO;
    using System.Text;
    using System.Security.Cryptography;
    using System.Runtime.InteropServices;

    public class AsyncABLoader : BaseABLoader, IAsyncABLoader<byte[]>
    {
        /// <summary>
        /// Shared by all instances and emptied after each hash, so CalcBytesHash relies on only one
        /// call running at a time.
        /// </summary>
        private static readonly StringBuilder StringBuilderForHash = new StringBuilder();
        private byte[] target;
        private readonly AssetBundleMaster master;
        private readonly string savePath;
        private readonly string tmpPath;

        public AsyncABLoader(AssetBundleMaster master)
        {
            this.master = master;
            savePath = GetSaveAssetbundlePath(master.Hash);
            tmpPath = GetSaveAssetbundleTmpPath(master.Hash);
        }

        public byte[] Target
        {
            get
            {
                return target;
            }
        }

        public IAsyncABLoader<byte[]> Load(Action onLoad, Action<LoadErrorStatus, string> onFail)
        {
            // A cached file is read without rehashing, and onLoad runs before Load returns; a
            // download calls back later from the connection's callback.
            if (File.Exists(savePath))
            {
                target = File.ReadAllBytes(savePath);
                onLoad.SafeInvoke();
            }
            else
            {
                ProductServerConnection.WebStaticCall<WebRequestData, byte[]>(new WebRequestData(master.Path), (res) => {
                    OnDownload(res, onLoad, onFail);
                });
            }

            return this;
        }

        /// <summary>
        /// Removes both the saved and the staged copy, so the next Load for this hash downloads
        /// again.
        /// </summary>
        public override void Dispose()
        {
            if (File.Exists(savePath))
            {
                File.Delete(savePath);
            }

            if (File.Exists(tmpPath))
            {
                File.Delete(tmpPath);
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            AsyncABLoader loader = obj as AsyncABLoader;
            if (loader == null)
            {
                return false;
            }

            return savePath == loader.savePath;
        }

        public override int GetHashCode()
        {
            return savePath.GetHashCode();
        }

        #region private methods
        private void OnDownload(byte[] response, Action onLoad, Action<LoadErrorStatus, string> onFail)
        {
            // Target is set before the check, so a rejected download still leaves its bytes in
            // Target.
            target = response;
            string calcHash = CalcBytesHash(target);
            // On a mismatch, any file stored under the computed hash is removed and FileBroken is
            // reported; nothing is written under this master's hash.
            if (calcHash != master.Hash)
            {
                // ハッシュ値が違うファイルを削除
                string badSavePath = GetSaveAssetbundlePath(calcHash);
                if (File.Exists(badSavePath))
                {
                    File.Delete(badSavePath);
                }

                onFail.SafeInvoke(LoadErrorStatus.FileBroken, "data broken.\nreal : " + calcHash + " but " + master.Hash + "(" + master.Name + ")");
                return;
            }
            try
            {
                // Writing to the temporary path and then moving it means the save path is not
                // created until the whole write has finished.
                File.WriteAllBytes(tmpPath, target);
                File.Move(tmpPath, savePath);
            }
            catch (Exception e)
            {
                // A file left at the save path is removed so that a later Load does not read it as
                // a cached bundle.
                if (File.Exists(savePath))
                {
                    File.Delete(savePath);
                }

                // Keeps the low 16 bits of the HRESULT, where a Win32 error code sits; for example
                // 0x80070070 masks to 0x70, which matches ErrorDiskFull.
                int errorCode = Marshal.GetHRForException(e) & 0xffff;

                const int ErrorHandleDiskFull = 0x27;
                const int ErrorDiskFull = 0x70;

                if (errorCode == ErrorHandleDiskFull || errorCode == ErrorDiskFull)
                {
                    onFail.SafeInvoke(LoadErrorStatus.DiskFull, "disk full error >> " + errorCode + ", " + e.Message);
                }
                else
                {
                    onFail.SafeInvoke(LoadErrorStatus.Unknown, "unknown error >> " + errorCode + ", " + e.Message);
                }
                return;
            }

            // Runs only after the file is saved, so Target and the file at the save path hold the
            // same bytes.
            onLoad.SafeInvoke();
        }

        private static string CalcBytesHash(byte[] raw)
        {
            // Hashes the whole array with SHA-1 and writes each byte as two lowercase hex digits,
            // giving 40 characters to compare with master.Hash.
            var provider = new SHA1CryptoServiceProvider();
            byte[] hashBytes = provider.ComputeHash(raw);
            provider.Clear();
            for (int i = 0; i < hashBytes.Length; i++)
            {
                StringBuilderForHash.Append(hashBytes[i].ToString("x2"));
            }

            string res = StringBuilderForHash.ToString();
            StringBuilderForHash.Length = 0;

            return res;
        }
        #endregion
    }
}
