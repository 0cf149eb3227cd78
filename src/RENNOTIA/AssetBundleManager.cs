using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.SceneManagement;
using Newtonsoft.Json.Linq;
using LitJson;

namespace RENNOTIA
{
	public class AssetBundleManager : MonoBehaviour
	{
		#region Class
		public class AssetBundleObject
		{
			public AssetBundle assetBundle;
			public int version;
			public string url;
			public bool notUnload;

			public AssetBundleObject(string url, int version)
			{
				this.url = url;
				this.version = version;
			}

			public void SetNotUnLoad(bool notUnload)
			{
				//Notice : notUnload flag value is only goign to NG. It never become OK!!
				if( !this.notUnload && notUnload )
					this.notUnload = notUnload;
			}
		}
		#endregion

		#region Field
		// Version
		CommonClass.VersionFile currVersionFile = null;
		CommonClass.VersionFile lastVersionFile = null;

		// Result
		public Dictionary<string, AssetBundleObject> assetBundleDictionary = new Dictionary<string, AssetBundleObject>();

		// Download
		public List<CommonClass.VersionFileInfo> toDownloadingAssetBundles = new List<CommonClass.VersionFileInfo>();
		List<CommonClass.VersionFileInfo> downloadedAssetBundles = new List<CommonClass.VersionFileInfo>();

		public WWW wwwDownloadingAssetBundle = null;

		Dictionary<string, CommonClass.VersionFileInfo> versionFileInfoDictionary = new Dictionary<string, CommonClass.VersionFileInfo>();
		public Dictionary<string, string> newSceneDictionary = new Dictionary<string, string>();	// scene name that not used, bundle name

		public Dictionary<string, long> downloadedFileSizeDictionary = new Dictionary<string, long>();	// download file path and byte size

		int installFileCount = 0;
		public int downloadingIndex = 0;
		public long downloadSize = 0;

		// For ui-immersive-downloading-fatal-notis
		public bool stopDownloadException = false;
		public VoidVoidDelegate callbackDownloadException;

		AssetBundleManifest manifest = null;

		public static AssetBundleManager instance = null;
		public JObject jsonPatchConfig;
		#endregion

		#region Unity Magic
		void Awake()
		{
			if (instance)
			{
				Destroy(gameObject);
			}
			else
			{
				instance = this;
				DontDestroyOnLoad(instance);
			}
		}
		#endregion

		string GetManifestAssetBundleName()
		{
			string manifestAssetBundleName = "/Android.unity3d";

#if UNITY_ANDROID
			manifestAssetBundleName = "/Android.unity3d";
#endif

			return manifestAssetBundleName;
		}

		#region Version
		
		public IEnumerator DownloadPatchConfigFile(string url)
		{
			if (url != string.Empty)
			{
				WWW wwwPatchConfig = new WWW(url);
				yield return wwwPatchConfig;

				if (string.IsNullOrEmpty(wwwPatchConfig.error))
				{
					jsonPatchConfig = JObject.Parse(wwwPatchConfig.text);
				}
			}
		}

		// Reads a string root object written in the binary serialization stream format
		static string ReadSerializedString(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream, Encoding.UTF8);

			// serialized stream header record
			if (reader.ReadByte() != 0)
				throw new InvalidDataException("Unexpected version data header");
			reader.ReadBytes(16);

			// string object record
			if (reader.ReadByte() != 6)
				throw new InvalidDataException("Unexpected version data record");
			reader.ReadInt32();

			return reader.ReadString();
		}

		public IEnumerator DownloadVersionFile(string url = "")
		{
			toDownloadingAssetBundles.Clear();
			downloadedAssetBundles.Clear();
			versionFileInfoDictionary.Clear();
			newSceneDictionary.Clear();
			downloadedFileSizeDictionary.Clear();

			WWW wwwCurrent = new WWW(string.Format("{0}/version_data.json", url));

			yield return wwwCurrent;

			Stream stream = new MemoryStream(wwwCurrent.bytesDownloaded);
			stream.Write(wwwCurrent.bytes, 0, wwwCurrent.bytesDownloaded);
			stream.Seek(0, 0);

			if( wwwCurrent.bytesDownloaded == 0 || !string.IsNullOrEmpty(wwwCurrent.error) )
			{
				LogMgr.Log( LogEnum.AssetBundleManager, "error " + wwwCurrent.bytesDownloaded + " " + wwwCurrent.error );
				EntryManager.instance.FaillToConnectToPatchServer();
				yield break;
			}

			string streamData = ReadSerializedString(stream);
			currVersionFile = JsonMapper.ToObject<CommonClass.VersionFile>(streamData);

			string path = string.Format("{0}/version_data.json", Application.streamingAssetsPath);
			WWW wwwLast = new WWW(path);

			yield return wwwLast;

			if (string.IsNullOrEmpty(wwwLast.error))
			{
				Stream stream2 = new MemoryStream(wwwLast.bytesDownloaded);
				stream2.Write(wwwLast.bytes, 0, wwwLast.bytesDownloaded);
				stream2.Seek(0, 0);

				string streamData2 = ReadSerializedString(stream2);

				lastVersionFile = JsonMapper.ToObject<CommonClass.VersionFile>(streamData2);
			}
			else
			{
				LogMgr.Log(LogEnum.AssetBundleManager, string.Format("Error : {0}", wwwLast.error));
			}

			string manifestAssetBundleName = GetManifestAssetBundleName();

			if (manifest == null)
			{
				using (WWW www = new WWW(url + manifestAssetBundleName))
				{
					yield return www;
					if( !string.IsNullOrEmpty( www.error ) )
					{
						LogMgr.Log( LogEnum.AssetBundleManager, "error " + www.error );
						// Only a version list that names bundles needs the manifest.
						if (currVersionFile.lst_version.Count > 0)
							EntryManager.instance.FaillToConnectToPatchServer();
						yield break;
					}
					else
					{
						manifest = www.assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
					}
				}
			}

			StringBuilder fileParsing = new StringBuilder();
			for (int i = 0; i < currVersionFile.lst_version.Count; i++)
			{
				// 파일 fullpath 생성
				fileParsing.Remove(0, fileParsing.Length);
				fileParsing.Append(currVersionFile.lst_version[i].file_name);
				fileParsing.Replace("\\", "/");
				fileParsing.Replace("manifest", "unity3d");
				fileParsing.Insert(0, url);
				fileParsing.Replace("AssetBundles/android", string.Empty);
				currVersionFile.lst_version[i].file_name = fileParsing.ToString();

				// 버전에 명시된 씬 파일명 가져오기
				if (currVersionFile.lst_version[i].lst_scene != null)
				{
					for (int j = 0; j < currVersionFile.lst_version[i].lst_scene.Count; j++)
					{
						if (newSceneDictionary.ContainsKey(currVersionFile.lst_version[i].lst_scene[j]) == false)
						{
							newSceneDictionary.Add(currVersionFile.lst_version[i].lst_scene[j], currVersionFile.lst_version[i].bundle_name);
						}
					}
				}

				versionFileInfoDictionary.Add(currVersionFile.lst_version[i].bundle_name, currVersionFile.lst_version[i]);
				LogMgr.Log(LogEnum.AssetBundleManager, "CurrVersionFile " + currVersionFile.lst_version[i].bundle_name + " " + currVersionFile.lst_version[i].file_name);
			}
		}
		#endregion

		private bool UseStreamingAsset(CommonClass.VersionFileInfo versionFileInfo)
		{
			if (lastVersionFile != null)
			{
				for (int j = 0; j < lastVersionFile.lst_version.Count; j++)
				{
					if (lastVersionFile.lst_version[j].version == versionFileInfo.version &&
					    lastVersionFile.lst_version[j].bundle_name == versionFileInfo.bundle_name &&
					    lastVersionFile.lst_version[j].crc == versionFileInfo.crc &&
					    lastVersionFile.lst_version[j].file_size == versionFileInfo.file_size)
					{
						return true;
					}
				}
			}
			return false;
		}

		// 로컬로 내려받은 파일이 있는지 확인하여 Asset 파일 다운로드 여부 결정
		public bool IsLocalDownload()
		{
			return (installFileCount == 0) ? false : true;
		}

		#region Asset

		public bool CheckToDownloadAssetBundle()
		{
			installFileCount = 0;
			downloadSize = 0;
			toDownloadingAssetBundles.Clear();

			for (int i = 0; i < currVersionFile.lst_version.Count; i++)
			{
				bool isStreamingAsset = UseStreamingAsset(currVersionFile.lst_version[i]);
				if (isStreamingAsset)
				{
					CommonClass.VersionFileInfo streamingAssetversionFileInfo = null;
					if (versionFileInfoDictionary.TryGetValue(currVersionFile.lst_version[i].bundle_name, out streamingAssetversionFileInfo))
					{
						string streamingAssetFilePath = string.Format("{0}/{1}.unity3d", Application.streamingAssetsPath, streamingAssetversionFileInfo.bundle_name_path);
						currVersionFile.lst_version[i].file_name = streamingAssetFilePath;
						streamingAssetversionFileInfo.file_name = streamingAssetFilePath;
					}
				}

				string logString = string.Format("[{0}] filename : {1}\n", i, currVersionFile.lst_version[i].file_name);
	

				bool isCached = true;
				Hash128 hash = manifest.GetAssetBundleHash(currVersionFile.lst_version[i].bundle_name_path);
				if (hash.isValid)
				{
					isCached = Caching.IsVersionCached(currVersionFile.lst_version[i].file_name, hash);
					logString = string.Format("{0} hash : {1} {2}\n", logString, hash.ToString(), isCached);
					if (isCached == false)
					{
						// Removes all cached Asset Bundles downloaded from URL, except for version (keepVersion) and the same URL.
						Caching.ClearOtherCachedVersions(currVersionFile.lst_version[i].bundle_name, hash);
					}
				}

				if (isCached)
				{
					downloadedAssetBundles.Add(currVersionFile.lst_version[i]);
					logString = string.Format("{0} downloadedAssetBundles : {1} {2} {3}\n", logString, downloadedAssetBundles.Count, currVersionFile.lst_version[i].bundle_name, currVersionFile.lst_version[i].bundle_name_path);
				}
				else
				{
					if (isStreamingAsset)
					{
						installFileCount++;
					}

					downloadedFileSizeDictionary.Add(currVersionFile.lst_version[i].file_name, 0);
					downloadSize += currVersionFile.lst_version[i].file_size;
					toDownloadingAssetBundles.Add(currVersionFile.lst_version[i]);
					logString = string.Format("{0} toDownloadingAssetBundles : {1} {2} {3}\n", logString, toDownloadingAssetBundles.Count, currVersionFile.lst_version[i].bundle_name, currVersionFile.lst_version[i].bundle_name_path);
					LogMgr.Log(LogEnum.AssetBundleManager, logString);
				}
			}

			return (toDownloadingAssetBundles.Count > 0) ? true : false;
		}

		public CommonClass.VersionFileInfo GetCurrentDownloadingVersionInfo()
		{
			return currVersionFile.lst_version.Find(x => x.file_name == wwwDownloadingAssetBundle.url);
		}

		public long GetCurrentDownloadingFileDownloadedSize()
		{
			var versionfileinfo = GetCurrentDownloadingVersionInfo();
			if (versionfileinfo != null)
			{
				return versionfileinfo.file_size;
			}

			return 0;
		}

		public long GetCurrentDownloadingAssetBundleBytes()
		{
			var versionfileinfo = GetCurrentDownloadingVersionInfo();
			if (versionfileinfo != null)
			{
				return (long)(versionfileinfo.file_size * wwwDownloadingAssetBundle.progress);
			}

			return 0;
		}

		public IEnumerator DownloadAllAssetBundle()
		{
			yield return null;

			if (toDownloadingAssetBundles != null && toDownloadingAssetBundles.Count > 0)
			{
				CommonMethod.CreateEventCloseLoading();

				downloadingIndex = 0;
				while (downloadingIndex < toDownloadingAssetBundles.Count)
				{
					yield return DownLoadAssetBundle(toDownloadingAssetBundles[downloadingIndex].bundle_name, toDownloadingAssetBundles[downloadingIndex].version, toDownloadingAssetBundles[downloadingIndex].crc, true);

					if (stopDownloadException)
					{
						if( callbackDownloadException != null )
							callbackDownloadException.Invoke();

						while( stopDownloadException )
							yield return null;
					}
					else
					{
						downloadingIndex++;
					}
				}
			}
		}

		public IEnumerator LoadFromCacheAllAssetBundle()
		{
			yield return null;

			if (downloadedAssetBundles != null && downloadedAssetBundles.Count > 0)
			{
				CommonMethod.CreateEventCloseLoading();

				for (int i = 0; i < downloadedAssetBundles.Count; i++)
				{
					yield return DownLoadAssetBundle(downloadedAssetBundles[i].bundle_name, downloadedAssetBundles[i].version, downloadedAssetBundles[i].crc, true);
				}
			}
		}

		public IEnumerator DownLoadAssetBundle(string bundleName, int version, uint crc, bool checkMarkUsed)
		{
			LogMgr.Log(LogEnum.AssetBundleManager, "DownLoadAssetBundle " + bundleName + " " + version + " " + crc + " " + checkMarkUsed);

			if (assetBundleDictionary.ContainsKey(bundleName) == false)
			{
				while (!Caching.ready)
					yield return null;

				CommonClass.VersionFileInfo versionFileInfo = null;
				if (versionFileInfoDictionary.TryGetValue(bundleName, out versionFileInfo))
				{
					Hash128 hash = manifest.GetAssetBundleHash(versionFileInfo.bundle_name_path);
					if (hash.isValid)
					{
						using (wwwDownloadingAssetBundle = WWW.LoadFromCacheOrDownload(versionFileInfo.file_name, hash))
						{
							yield return wwwDownloadingAssetBundle;

							if( wwwDownloadingAssetBundle.error != null )
							{
								CommonMethod.CreateEventOpenLog( "AssetBundleManager DownLoadAssetBundle Coroutine LoadFromCacheOrDownLoad Error :" + wwwDownloadingAssetBundle.error );
								
								stopDownloadException = true;
								wwwDownloadingAssetBundle = null;
								yield break;
							}
							
							if (checkMarkUsed)
							{
								Caching.MarkAsUsed(versionFileInfo.file_name, hash);
							}

							downloadedFileSizeDictionary[wwwDownloadingAssetBundle.url] = GetCurrentDownloadingAssetBundleBytes();
							InsertDicAssetBundleObject(wwwDownloadingAssetBundle, versionFileInfo);
						}
					}
				}
			}
		}

		private void InsertDicAssetBundleObject(WWW www, CommonClass.VersionFileInfo versionFileInfo)
		{
			if (www != null && www.assetBundle != null && versionFileInfo != null)
			{
				AssetBundleObject assetBundleObject = new AssetBundleObject(versionFileInfo.bundle_name, versionFileInfo.version);
				assetBundleObject.assetBundle = www.assetBundle;
				if (!assetBundleDictionary.ContainsKey(assetBundleObject.url))
				{
					assetBundleDictionary.Add(versionFileInfo.bundle_name, assetBundleObject);
				}
			}
		}
		#endregion

		#region Load
		public UnityEngine.Object Load(string path, bool notUnload = false, bool loadResourceFolder = false)
		{
			if (string.IsNullOrEmpty(path)) return null;

			UnityEngine.Object _Object = null;

			if (GameSetting.GetInstance().UseAssetBundle() == true && loadResourceFolder == false)
			{
				string[] splitPath = path.Split('/');

				if (splitPath.Length < 2)
				{
					splitPath = path.Split('\\');
					if (splitPath.Length < 2) return null;
				}

				string assetName = splitPath[splitPath.Length - 1].ToLower();
				string bundleName = splitPath[splitPath.Length - 2].ToLower();
				if (string.IsNullOrEmpty(assetName)) return null;

				AssetBundleObject assetBundleObject = GetAssetBundle(bundleName);
				if (assetBundleObject != null)
				{
					assetBundleObject.SetNotUnLoad(notUnload);
					_Object = assetBundleObject.assetBundle.LoadAsset(assetName);
				}
				else
				{
					LoadDependencies(bundleName);
					assetBundleObject = GetAssetBundle(bundleName);
					if (assetBundleObject != null)
					{
						assetBundleObject.SetNotUnLoad(notUnload);
						_Object = assetBundleObject.assetBundle.LoadAsset(assetName);
					}
				}
			}

			if (_Object == null)
			{
				_Object = Resources.Load(path);
			}

			return _Object;
		}
		
		
		public AssetBundleObject GetAssetBundle(string bundleName)
		{
			AssetBundleObject assetBundleObject = null;
			assetBundleDictionary.TryGetValue(bundleName, out assetBundleObject);
			return assetBundleObject;
		}

		void LoadDependencies(string bundleName)
		{
			CommonClass.VersionFileInfo versionFileInfo;
			if (versionFileInfoDictionary.TryGetValue(bundleName, out versionFileInfo))
			{
				List<string> bundleNames = new List<string>();
				bundleNames.Add(versionFileInfo.bundle_name);
				if (versionFileInfo.lst_dependencies != null)
				{
					bundleNames.InsertRange(1, versionFileInfo.lst_dependencies);
				}

				StartCoroutine(LocalLoadAssetBundle(bundleNames));
			}
		}

		public UnityEngine.Object Load(string path, System.Type type, bool notUnload = false, bool loadResourceFolder = false)
		{
			if (string.IsNullOrEmpty(path)) return null;

			UnityEngine.Object _Object = null;

			if (GameSetting.GetInstance().UseAssetBundle() == true && loadResourceFolder == false)
			{
				string[] splitPath = path.Split('/');
				
				if (splitPath.Length < 2)
				{
					splitPath = path.Split('\\');
					if (splitPath.Length < 2) return null;
				}

				string assetName = splitPath[splitPath.Length - 1].ToLower();
				string bundleName = splitPath[splitPath.Length - 2].ToLower();
				if (string.IsNullOrEmpty(assetName))
				{
					LogMgr.LogWarning(LogEnum.AssetBundleManager, "AssetName Is Empty asset name : " + assetName);
					return null;
				}

				AssetBundleObject assetBundleObject = GetAssetBundle(bundleName);
				
				if (assetBundleObject != null)
				{
					assetBundleObject.SetNotUnLoad(notUnload);
					_Object = assetBundleObject.assetBundle.LoadAsset(assetName, type);
				}
				else
				{
					LoadDependencies(bundleName);
					assetBundleObject = GetAssetBundle(bundleName);
					if (assetBundleObject != null)
					{
						assetBundleObject.SetNotUnLoad(notUnload);
						_Object = assetBundleObject.assetBundle.LoadAsset(assetName);
					}
				}
			}
			
			if (_Object == null)
			{
				_Object = Resources.Load(path, type);
			}

			return _Object;
		}

		public void LoadScene(string sceneName)
		{
			string bundleName = string.Empty;
			if (newSceneDictionary.TryGetValue(sceneName + ".unity", out bundleName))
			{
				LoadDependencies(bundleName);
			}

			SceneManager.LoadScene(sceneName);
		}
		#endregion

		#region AssetBundle
		public IEnumerator LocalLoadAssetBundle(List<string> bundleNames)
		{
			CommonClass.VersionFileInfo versionFileInfo = null;
			List<CommonClass.VersionFileInfo> versionFileInfos = new List<CommonClass.VersionFileInfo>();
			for (int i = 0; i < bundleNames.Count; i++)
			{
				if (assetBundleDictionary.ContainsKey(bundleNames[i]) == false)
				{
					if (versionFileInfoDictionary.TryGetValue(bundleNames[i], out versionFileInfo))
					{
						versionFileInfos.Add(versionFileInfo);
					}
				}
			}

			for (int i = 0; i < (versionFileInfos.Count / 40 + 1); i++)
			{
				using (WWW www00 = (i * 40) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40].bundle_name_path)) : null)
				using (WWW www01 = (i * 40 + 1) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 1].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 1].bundle_name_path)) : null)
				using (WWW www02 = (i * 40 + 2) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 2].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 2].bundle_name_path)) : null)
				using (WWW www03 = (i * 40 + 3) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 3].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 3].bundle_name_path)) : null)
				using (WWW www04 = (i * 40 + 4) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 4].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 4].bundle_name_path)) : null)
				using (WWW www05 = (i * 40 + 5) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 5].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 5].bundle_name_path)) : null)
				using (WWW www06 = (i * 40 + 6) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 6].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 6].bundle_name_path)) : null)
				using (WWW www07 = (i * 40 + 7) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 7].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 7].bundle_name_path)) : null)
				using (WWW www08 = (i * 40 + 8) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 8].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 8].bundle_name_path)) : null)
				using (WWW www09 = (i * 40 + 9) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 9].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 9].bundle_name_path)) : null)
				using (WWW www10 = (i * 40 + 10) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 10].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 10].bundle_name_path)) : null)
				using (WWW www11 = (i * 40 + 11) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 11].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 11].bundle_name_path)) : null)
				using (WWW www12 = (i * 40 + 12) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 12].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 12].bundle_name_path)) : null)
				using (WWW www13 = (i * 40 + 13) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 13].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 13].bundle_name_path)) : null)
				using (WWW www14 = (i * 40 + 14) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 14].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 14].bundle_name_path)) : null)
				using (WWW www15 = (i * 40 + 15) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 15].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 15].bundle_name_path)) : null)
				using (WWW www16 = (i * 40 + 16) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 16].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 16].bundle_name_path)) : null)
				using (WWW www17 = (i * 40 + 17) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 17].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 17].bundle_name_path)) : null)
				using (WWW www18 = (i * 40 + 18) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 18].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 18].bundle_name_path)) : null)
				using (WWW www19 = (i * 40 + 19) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 19].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 19].bundle_name_path)) : null)
				using (WWW www20 = (i * 40 + 20) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 20].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 20].bundle_name_path)) : null)
				using (WWW www21 = (i * 40 + 21) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 21].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 21].bundle_name_path)) : null)
				using (WWW www22 = (i * 40 + 22) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 22].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 22].bundle_name_path)) : null)
				using (WWW www23 = (i * 40 + 23) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 23].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 23].bundle_name_path)) : null)
				using (WWW www24 = (i * 40 + 24) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 24].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 24].bundle_name_path)) : null)
				using (WWW www25 = (i * 40 + 25) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 25].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 25].bundle_name_path)) : null)
				using (WWW www26 = (i * 40 + 26) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 26].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 26].bundle_name_path)) : null)
				using (WWW www27 = (i * 40 + 27) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 27].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 27].bundle_name_path)) : null)
				using (WWW www28 = (i * 40 + 28) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 28].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 28].bundle_name_path)) : null)
				using (WWW www29 = (i * 40 + 29) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 29].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 29].bundle_name_path)) : null)
				using (WWW www30 = (i * 40 + 30) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 30].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 30].bundle_name_path)) : null)
				using (WWW www31 = (i * 40 + 31) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 31].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 31].bundle_name_path)) : null)
				using (WWW www32 = (i * 40 + 32) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 32].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 32].bundle_name_path)) : null)
				using (WWW www33 = (i * 40 + 33) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 33].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 33].bundle_name_path)) : null)
				using (WWW www34 = (i * 40 + 34) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 34].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 34].bundle_name_path)) : null)
				using (WWW www35 = (i * 40 + 35) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 35].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 35].bundle_name_path)) : null)
				using (WWW www36 = (i * 40 + 36) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 36].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 36].bundle_name_path)) : null)
				using (WWW www37 = (i * 40 + 37) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 37].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 37].bundle_name_path)) : null)
				using (WWW www38 = (i * 40 + 38) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 38].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 38].bundle_name_path)) : null)
				using (WWW www39 = (i * 40 + 39) < versionFileInfos.Count ? WWW.LoadFromCacheOrDownload(versionFileInfos[i * 40 + 39].file_name, manifest.GetAssetBundleHash(versionFileInfos[i * 40 + 39].bundle_name_path)) : null)
				{
					yield return www00;
					yield return www01;
					yield return www02;
					yield return www03;
					yield return www04;
					yield return www05;
					yield return www06;
					yield return www07;
					yield return www08;
					yield return www09;
					yield return www10;
					yield return www11;
					yield return www12;
					yield return www13;
					yield return www14;
					yield return www15;
					yield return www16;
					yield return www17;
					yield return www18;
					yield return www19;
					yield return www20;
					yield return www21;
					yield return www22;
					yield return www23;
					yield return www24;
					yield return www25;
					yield return www26;
					yield return www27;
					yield return www28;
					yield return www29;
					yield return www30;
					yield return www31;
					yield return www32;
					yield return www33;
					yield return www34;
					yield return www35;
					yield return www36;
					yield return www37;
					yield return www38;
					yield return www39;

					InsertDicAssetBundleObject(www00, www00 != null ? versionFileInfos[i * 40 + 0] : null);
					InsertDicAssetBundleObject(www01, www01 != null ? versionFileInfos[i * 40 + 1] : null);
					InsertDicAssetBundleObject(www02, www02 != null ? versionFileInfos[i * 40 + 2] : null);
					InsertDicAssetBundleObject(www03, www03 != null ? versionFileInfos[i * 40 + 3] : null);
					InsertDicAssetBundleObject(www04, www04 != null ? versionFileInfos[i * 40 + 4] : null);
					InsertDicAssetBundleObject(www05, www05 != null ? versionFileInfos[i * 40 + 5] : null);
					InsertDicAssetBundleObject(www06, www06 != null ? versionFileInfos[i * 40 + 6] : null);
					InsertDicAssetBundleObject(www07, www07 != null ? versionFileInfos[i * 40 + 7] : null);
					InsertDicAssetBundleObject(www08, www08 != null ? versionFileInfos[i * 40 + 8] : null);
					InsertDicAssetBundleObject(www09, www09 != null ? versionFileInfos[i * 40 + 9] : null);
					InsertDicAssetBundleObject(www10, www10 != null ? versionFileInfos[i * 40 + 10] : null);
					InsertDicAssetBundleObject(www11, www11 != null ? versionFileInfos[i * 40 + 11] : null);
					InsertDicAssetBundleObject(www12, www12 != null ? versionFileInfos[i * 40 + 12] : null);
					InsertDicAssetBundleObject(www13, www13 != null ? versionFileInfos[i * 40 + 13] : null);
					InsertDicAssetBundleObject(www14, www14 != null ? versionFileInfos[i * 40 + 14] : null);
					InsertDicAssetBundleObject(www15, www15 != null ? versionFileInfos[i * 40 + 15] : null);
					InsertDicAssetBundleObject(www16, www16 != null ? versionFileInfos[i * 40 + 16] : null);
					InsertDicAssetBundleObject(www17, www17 != null ? versionFileInfos[i * 40 + 17] : null);
					InsertDicAssetBundleObject(www18, www18 != null ? versionFileInfos[i * 40 + 18] : null);
					InsertDicAssetBundleObject(www19, www19 != null ? versionFileInfos[i * 40 + 19] : null);
					InsertDicAssetBundleObject(www20, www20 != null ? versionFileInfos[i * 40 + 20] : null);
					InsertDicAssetBundleObject(www21, www21 != null ? versionFileInfos[i * 40 + 21] : null);
					InsertDicAssetBundleObject(www22, www22 != null ? versionFileInfos[i * 40 + 22] : null);
					InsertDicAssetBundleObject(www23, www23 != null ? versionFileInfos[i * 40 + 23] : null);
					InsertDicAssetBundleObject(www24, www24 != null ? versionFileInfos[i * 40 + 24] : null);
					InsertDicAssetBundleObject(www25, www25 != null ? versionFileInfos[i * 40 + 25] : null);
					InsertDicAssetBundleObject(www26, www26 != null ? versionFileInfos[i * 40 + 26] : null);
					InsertDicAssetBundleObject(www27, www27 != null ? versionFileInfos[i * 40 + 27] : null);
					InsertDicAssetBundleObject(www28, www28 != null ? versionFileInfos[i * 40 + 28] : null);
					InsertDicAssetBundleObject(www29, www29 != null ? versionFileInfos[i * 40 + 29] : null);
					InsertDicAssetBundleObject(www30, www30 != null ? versionFileInfos[i * 40 + 30] : null);
					InsertDicAssetBundleObject(www31, www31 != null ? versionFileInfos[i * 40 + 31] : null);
					InsertDicAssetBundleObject(www32, www32 != null ? versionFileInfos[i * 40 + 32] : null);
					InsertDicAssetBundleObject(www33, www33 != null ? versionFileInfos[i * 40 + 33] : null);
					InsertDicAssetBundleObject(www34, www34 != null ? versionFileInfos[i * 40 + 34] : null);
					InsertDicAssetBundleObject(www35, www35 != null ? versionFileInfos[i * 40 + 35] : null);
					InsertDicAssetBundleObject(www36, www36 != null ? versionFileInfos[i * 40 + 36] : null);
					InsertDicAssetBundleObject(www37, www37 != null ? versionFileInfos[i * 40 + 37] : null);
					InsertDicAssetBundleObject(www38, www38 != null ? versionFileInfos[i * 40 + 38] : null);
					InsertDicAssetBundleObject(www39, www39 != null ? versionFileInfos[i * 40 + 39] : null);
				}
			}
			yield break;
		}
		#endregion
	}
}
