/*
 * Resolves where a bundle identified by its hash lives on disk and loads it synchronously into a
 * Unity AssetBundle, decrypting it in memory first when its master marks it as encrypted. The base
 * class builds the final and temporary paths from the hash. SyncABLoader fixes its save path at
 * construction, so Load only reads a file that is already there. All instances share one
 * decryptor, which the first constructor call creates.
 */
namespace Product.DM.Private
{
    using System;
    using System.IO;
    using System.Text;

    using UnityEngine;
    using System.Security.Cryptography;

    public abstract class BaseABLoader : IDisposable
    {
		protected BaseABLoader()
		{
		}

		public abstract void Dispose();

		#region private methods
		/// <summary>
		/// Final location of a verified bundle; the file name is the hash itself, so masters with
		/// the same hash share one file.
		/// </summary>
		protected static string GetSaveAssetbundlePath(string hash)
        {
            return Path.Combine(AppConfig.AssetDirPath, hash);
        }

        /// <summary>
        /// Staging location written first, before the file is moved to the final path.
        /// </summary>
        protected static string GetSaveAssetbundleTmpPath(string hash)
        {
            return Path.Combine(AppConfig.TmpDirPath, hash);
        }
        #endregion
    }

    public class SyncABLoader : BaseABLoader, ISyncABLoader<AssetBundle>
    {
		private AssetBundle target;

        /// <summary>
        /// Static, so one decryptor built from the bundle key serves every loader;
        /// CreateDecryptorIfNeed creates it lazily.
        /// </summary>
        private static ICryptoTransform decryptor;

		private readonly AssetBundleMaster master;
		private readonly string savePath;

		public SyncABLoader(AssetBundleMaster master)
		{
			this.master = master;
			savePath = GetSaveAssetbundlePath(master.Hash);

			CreateDecryptorIfNeed();
		}

		public AssetBundle Target
		{
			get
			{
				return target;
			}
		}

		/// <summary>
		/// With no file at the save path, Target stays null and the same loader is returned, so
		/// callers must check Target rather than expect an exception.
		/// </summary>
		public ISyncABLoader<AssetBundle> Load()
		{
			if (!File.Exists(savePath))
			{
				return this;
			}

			target = master.IsEncrypted ? LoadAndDecryptAssetBundle(savePath) : AssetBundle.LoadFromFile(savePath);
			
			return this;
		}

		public override void Dispose()
		{
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			SyncABLoader loader = obj as SyncABLoader;
			if (loader == null)
			{
				return false;
			}

			// Two loaders are equal when they point at the same file, which means the same hash.
			return savePath == loader.savePath;
		}

		public override int GetHashCode()
		{
			return savePath.GetHashCode();
		}

		#region private methods
		private static AssetBundle LoadAndDecryptAssetBundle(string path)
        {
            // The whole file sits in memory twice, once encrypted and once decrypted, before Unity
            // parses the bundle from the byte array.
            byte[] file = File.ReadAllBytes(path);
            byte[] dst = decryptor.TransformFinalBlock(file, 0, file.Length);
            return AssetBundle.LoadFromMemory(dst);
        }

        private static void CreateDecryptorIfNeed()
        {
            // Only the first call builds the decryptor; later loaders reuse it.
            if (decryptor != null)
            {
                return;
            }

            var aes = new RijndaelManaged();
            aes.Mode = CipherMode.ECB;
            aes.Key = Encoding.UTF8.GetBytes(AppConst.BundleKey);
            aes.Padding = PaddingMode.Zeros;
            decryptor = aes.CreateDecryptor();
        }
        #endregion
    }
}
