/*
 * Makes sure the asset bundles are present before login, then hands control to EntryLoginAOS.
 * Activate either goes straight to building the persistent objects or starts
 * CheckAndDownLoadAssetBundle. That coroutine fetches the patch config and version files, then
 * either loads the cached bundles or opens a confirmation dialog. The dialog's button reaches
 * onConfirmDownloading, which starts the download alongside a once-per-second progress poller,
 * then loads the bundles from the cache and runs CreateDontDestory. All status text goes through
 * the static label and dirty flag, which the LabelUpdate coroutine copies to the on-screen label.
 */
using System.Collections;
using System.Collections.Generic;
using Network;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EntryAssetBunddle : EntryComponentBase
{
	public Coroutine labelUpdateCoroutine;

	/// <summary>
	/// Text waiting to be shown. It is static so SetDownLoadingLabel can post it without an
	/// instance, and it is always written together with dirtyFlag.
	/// </summary>
	private static string downloadingLabel = string.Empty;

	/// <summary>
	/// Set by SetDownLoadingLabel and cleared by LabelUpdate, so the label is reassigned once per
	/// change rather than every frame.
	/// </summary>
	private static bool dirtyFlag = false;

	/// <summary>
	/// Free bytes on the Android data partition. CheckAndDownLoadAssetBundle fills it in only when
	/// a download is needed, and onConfirmDownloading reads it again; until then it stays 0.
	/// </summary>
	private long availableDiskSize;

	private NGUIContainer nguiContainer;

	private RENNOTIA.AssetBundleManager assetBundleManager;

	/// <summary>
	/// May be called many times within one frame; only the last text set before LabelUpdate next
	/// runs reaches the screen.
	/// </summary>
	public static void SetDownLoadingLabel(string label)
	{
		dirtyFlag = true;
		downloadingLabel = label;
	}

	public override void Activate(EntryManager entryManager)
	{
		base.Activate(entryManager);
		nguiContainer = entry_manager.ui_container;
		assetBundleManager = RENNOTIA.AssetBundleManager.instance;
		nguiContainer.GetNGUI<UIPanel>("PanelAssetbundle").gameObject.SetActive(value: true);
		nguiContainer.GetNGUI<UIPanel>("PanelVersionAndCopyright").gameObject.SetActive(value: false);
		nguiContainer.GetNGUI<UI_ProgressBar>("Progressbar").gameObject.SetActive(value: false);
		nguiContainer.GetNGUI<UI_ProgressBar>("Progressbar2").gameObject.SetActive(value: false);
		// The null check keeps a second Activate from starting a second label loop for the same
		// component.
		if (labelUpdateCoroutine == null)
		{
			// The component is a plain class, so its coroutines run on entry_manager and keep
			// running until they end or are stopped there.
			labelUpdateCoroutine = entry_manager.StartCoroutine(LabelUpdate());
		}

		// When CheckAssetBundle returns false, the whole check and download path is skipped and
		// the persistent objects are built at once.
		if (!GameSetting.GetInstance().CheckAssetBundle())
		{
			nguiContainer.GetNGUI<UISprite>("SpriteBlackBG").gameObject.SetActive(value: false);
			entry_manager.StartCoroutine(CreateDontDestory());
			return;
		}

		CommonMethod.CreateEventOpenLoading();
		nguiContainer.GetNGUI<UITexture>("TextureBG").gameObject.SetActive(value: true);
		// The callback is registered before the check starts, so a failure during any download
		// step brings up the re-download dialog.
		assetBundleManager.callbackDownloadException = CallbackDownloadException;
		entry_manager.StartCoroutine(CheckAndDownLoadAssetBundle());
	}

	public void CallbackDownloadException()
	{
		LogMgr.Log(LogEnum.AssetBundleManager, "CallbackDownloadException");
		nguiContainer.GetNGUI<UISprite>("ConfirmReDownloading").gameObject.SetActive(value: true);
	}

	public override void DeActivate()
	{
		nguiContainer.GetNGUI<UIPanel>("PanelVersionAndCopyright").gameObject.SetActive(value: false);
		nguiContainer.GetNGUI<UIPanel>("PanelAssetbundle").gameObject.SetActive(value: false);
		nguiContainer.GetNGUI<UITexture>("TextureBG").gameObject.SetActive(value: false);
		// Stopping the label loop and clearing the handle lets a later Activate start a fresh one.
		if (labelUpdateCoroutine != null)
		{
			entry_manager.StopCoroutine(labelUpdateCoroutine);
			labelUpdateCoroutine = null;
		}

		CommonMethod.CreateEventCloseLoading();
	}

	private IEnumerator CreateDontDestory()
	{
		// The prologue's sound is stopped only when its manager is active in the hierarchy; the
		// prologue object is hidden either way.
		if (entry_manager.Prologue != null)
		{
			PrologueManager prologueManager = entry_manager.Prologue.transform.GetComponentInChildren<PrologueManager>();
			if (prologueManager != null && prologueManager.gameObject.activeInHierarchy)
			{
				prologueManager.StopSound();
			}

			entry_manager.Prologue.gameObject.SetActive(value: false);
		}

		nguiContainer.GetNGUI<UILabel>("LabelDownloading").gameObject.SetActive(value: true);
		// The four load stages run in a fixed order: table, UI, sound, quest. Each gets a new
		// label and a frame yield, so the label coroutine can show it before the step runs.
		yield return null;
		SetDownLoadingLabel(EntryManager.GetLocalize("IDS_System_Loading_Tables"));
		yield return null;
		CreateDontDestroy.CreateDontDestroyObjects_Table();
		SetDownLoadingLabel(EntryManager.GetLocalize("IDS_System_Loading_UI"));
		yield return null;
		CreateDontDestroy.CreateDontDestroyObjects_UI();
		SetDownLoadingLabel(EntryManager.GetLocalize("IDS_System_Loading_Sound"));
		yield return null;
		CreateDontDestroy.CreateDontDestroyObjects_Sound();
		SetDownLoadingLabel(EntryManager.GetLocalize("IDS_System_Loading_Quest"));
		yield return null;
		CreateDontDestroy.CreateDontDestroyObjects_Quest();
		nguiContainer.GetNGUI<UILabel>("LabelDownloading").gameObject.SetActive(value: false);
		// Switching to EntryLoginAOS is the last step of every path through this class.
		entry_manager.ChangeComponent(new EntryLoginAOS());
	}

	/// <summary>
	/// Runs until DeActivate stops it, checking the flag once per frame.
	/// </summary>
	private IEnumerator LabelUpdate()
	{
		while (true)
		{
			if (dirtyFlag)
			{
				dirtyFlag = false;
				nguiContainer.GetNGUI<UILabel>("LabelDownloading").text = downloadingLabel;
			}

			yield return null;
		}
	}

	private IEnumerator CheckAndDownLoadAssetBundle()
	{
		// The one-second wait, and the yields after each label change, give the screen a frame to
		// show each message before the next blocking call.
		yield return new WaitForSeconds(1f);
		SetDownLoadingLabel(EntryManager.GetLocalize("IDS_System_Loading_Downloading"));
		yield return null;
		yield return assetBundleManager.DownloadPatchConfigFile(GameSetting.GetInstance().patchConfigUrl);
		yield return assetBundleManager.DownloadVersionFile(GameSetting.GetInstance().GetConnectAssetbundleURL());
		SetDownLoadingLabel(EntryManager.GetLocalize("IDS_System_Loading_Complete"));
		yield return null;
		bool needsDownload = assetBundleManager.CheckToDownloadAssetBundle();
		if (needsDownload)
		{
            //check whether storage space is enough

            using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("android.os.Environment"))
			{
				using (AndroidJavaObject androidJavaObject = androidJavaClass.CallStatic<AndroidJavaObject>("getDataDirectory"))
				{
					string dataPath = androidJavaObject.Call<string>("getAbsolutePath");
					using (AndroidJavaObject statFs = new AndroidJavaObject("android.os.StatFs", dataPath))
					{
						long availableBlocks = statFs.Call<long>("getAvailableBlocksLong");
						long blockSize = statFs.Call<long>("getBlockSizeLong");
						availableDiskSize = availableBlocks * blockSize;
					}

				}
			}

			// The download is offered only with 50% headroom. For example, a 200 MB download
			// (209,715,200 bytes) needs more than 314,572,800 bytes free.
			if (availableDiskSize > assetBundleManager.downloadSize * 1.5)
			{
				// Bytes become whole megabytes by dividing by 1048576 and truncating. So
				// 157,286,400 bytes show as "150", and 1,572,863 bytes show as "1".
				double downloadMegabytes = assetBundleManager.downloadSize / 1048576.0;
				string downloadSizeText = ((int)downloadMegabytes).ToString();
				nguiContainer.GetNGUI<UILabel>("ConfirmDownloading/SpriteDescFrame/LabelDesc").text = EntryManager.GetLocalize("IDS_System_Download_Desc").Replace("[n1]", downloadSizeText);
				nguiContainer.GetNGUI<UILabel>("ConfirmDownloading/SpriteDescFrame/LabelWarning").text = EntryManager.GetLocalize("IDS_System_Download_Detail");
				nguiContainer.GetNGUI<UILabel>("ConfirmDownloading/LabelTitle").text = EntryManager.GetLocalize("IDS_System_Download_Title");
				nguiContainer.GetNGUI<UILabel>("ConfirmDownloading/DownloadButton/Label").text = EntryManager.GetLocalize("IDS_System_Download_Button");
				// For a local download the same dialog is retitled as an install, with the size
				// put into the [N] placeholder instead of [n1].
				if (assetBundleManager.IsLocalDownload())
				{
					nguiContainer.GetNGUI<UILabel>("ConfirmDownloading/SpriteDescFrame/LabelDesc").text = EntryManager.GetLocalize("IDS_System_Install_Text").Replace("[N]", downloadSizeText);
					nguiContainer.GetNGUI<UILabel>("ConfirmDownloading/SpriteDescFrame/LabelWarning").text = EntryManager.GetLocalize("IDS_System_Install_Desc");
					nguiContainer.GetNGUI<UILabel>("ConfirmDownloading/LabelTitle").text = EntryManager.GetLocalize("IDS_System_Install_Title");
					nguiContainer.GetNGUI<UILabel>("ConfirmDownloading/DownloadButton/Label").text = EntryManager.GetLocalize("IDS_System_Install_Button");
				}
			}
			else
			{
				// The shortfall shown is download size minus free space. For example, a 300 MB
				// download with 100 MB free shows "200"; the dialog's button then leads to the
				// quit branch of onConfirmDownloading.
				double missingMegabytes = (assetBundleManager.downloadSize - availableDiskSize) / 1048576.0;
				string missingSizeText = ((int)missingMegabytes).ToString();
				nguiContainer.GetNGUI<UILabel>("ConfirmDownloading/SpriteDescFrame/LabelDesc").text = EntryManager.GetLocalize("IDS_System_DownloadError_Desc");
				nguiContainer.GetNGUI<UILabel>("ConfirmDownloading/SpriteDescFrame/LabelWarning").text = EntryManager.GetLocalize("IDS_System_DownloadError_Detail").Replace("[n1]", missingSizeText);
				nguiContainer.GetNGUI<UILabel>("ConfirmDownloading/LabelTitle").text = EntryManager.GetLocalize("IDS_System_DownloadError_Title");
				nguiContainer.GetNGUI<UILabel>("ConfirmDownloading/DownloadButton/Label").text = EntryManager.GetLocalize("IDS_System_DownloadError_Button");
			}

			nguiContainer.GetNGUI<UISprite>("ConfirmDownloading").gameObject.SetActive(value: true);
		}
		else
		{
			// Nothing to download: the cached bundles are loaded and the flow continues just as it
			// does after a download.
			nguiContainer.GetNGUI<UITexture>("TextureBG").gameObject.SetActive(value: true);
			nguiContainer.GetNGUI<UISprite>("SpriteBlackBG").gameObject.SetActive(value: false);
			yield return null;
			yield return assetBundleManager.LoadFromCacheAllAssetBundle();
			entry_manager.StartCoroutine(CreateDontDestory());
		}
	}

	private void DownloadAssetBundleOK()
	{
		entry_manager.StartCoroutine(DownLoadAssetBundle());
	}

	/// <summary>
	/// Cancelling the download dialog ends the application.
	/// </summary>
	public override void DownloadAssetBundleCancel()
	{
		Application.Quit();
	}

	/// <summary>
	/// The progress poller is started before the download and stopped right after it. The new
	/// bundles are then loaded from the cache before the persistent objects are built.
	/// </summary>
	private IEnumerator DownLoadAssetBundle()
	{
		nguiContainer.GetNGUI<UIPanel>("PanelAssetbundle").gameObject.SetActive(value: true);
		SetDownLoadingLabel(EntryManager.GetLocalize("IDS_System_Loading_Resources"));
		yield return null;
		Coroutine checkProgressCoroutine = entry_manager.StartCoroutine(CheckProgress());
		nguiContainer.GetNGUI<UI_ProgressBar>("Progressbar").gameObject.SetActive(value: true);
		nguiContainer.GetNGUI<UI_ProgressBar>("Progressbar2").gameObject.SetActive(value: true);
		yield return assetBundleManager.DownloadAllAssetBundle();
		nguiContainer.GetNGUI<UI_ProgressBar>("Progressbar").gameObject.SetActive(value: false);
		nguiContainer.GetNGUI<UI_ProgressBar>("Progressbar2").gameObject.SetActive(value: false);
		entry_manager.StopCoroutine(checkProgressCoroutine);
		yield return assetBundleManager.LoadFromCacheAllAssetBundle();
		nguiContainer.GetNGUI<UITexture>("TextureBG").gameObject.SetActive(value: true);
		yield return null;
		entry_manager.StartCoroutine(CreateDontDestory());
	}

	/// <summary>
	/// Every second while a file is downloading, this writes that file's current byte count into
	/// its dictionary entry, but only if its URL is already a key. It then sums all entries for the
	/// overall bar: finished files of 10 MB and 5 MB plus 2 MB of the current file give 17 MB
	/// against downloadSize. The second bar gets the current file's figures plus its index and the
	/// total file count.
	/// </summary>
	private IEnumerator CheckProgress()
	{
		while (true)
		{
			if (assetBundleManager.wwwDownloadingAssetBundle != null)
			{
				long downloadedTotal = 0L;
				if (assetBundleManager.downloadedFileSizeDictionary.ContainsKey(assetBundleManager.wwwDownloadingAssetBundle.url))
				{
					assetBundleManager.downloadedFileSizeDictionary[assetBundleManager.wwwDownloadingAssetBundle.url] = assetBundleManager.GetCurrentDownloadingAssetBundleBytes();
				}

				foreach (KeyValuePair<string, long> item in assetBundleManager.downloadedFileSizeDictionary)
				{
					downloadedTotal += item.Value;
				}

				nguiContainer.GetNGUI<UI_ProgressBar>("Progressbar").SetValueDownloadProgress1(downloadedTotal, assetBundleManager.downloadSize, assetBundleManager.IsLocalDownload());
				nguiContainer.GetNGUI<UI_ProgressBar>("Progressbar2").SetValueDownloadProgress2(assetBundleManager.GetCurrentDownloadingAssetBundleBytes(), assetBundleManager.GetCurrentDownloadingFileDownloadedSize(), assetBundleManager.downloadingIndex, assetBundleManager.toDownloadingAssetBundles.Count);
			}

			yield return new WaitForSeconds(1f);
		}
	}

	public override void onConfirmDownloading()
	{
		// Applies the same 1.5× rule to the availableDiskSize stored by
		// CheckAndDownLoadAssetBundle. The one button therefore starts the download when space
		// sufficed and quits when it did not.
		if (availableDiskSize > assetBundleManager.downloadSize * 1.5)
		{
			// If a prologue exists, it is shown in place of the background texture while the
			// download runs.
			if (entry_manager.Prologue != null)
			{
				nguiContainer.GetNGUI<UITexture>("TextureBG").gameObject.SetActive(value: false);
				entry_manager.Prologue.gameObject.SetActive(value: true);
				nguiContainer.GetNGUI<UISprite>("SpriteBlackBG").gameObject.SetActive(value: false);
			}

			nguiContainer.GetNGUI<UISprite>("ConfirmDownloading").gameObject.SetActive(value: false);
			DownloadAssetBundleOK();
		}
		else
		{
			Application.Quit();
		}
	}

	public override void onConfirmReDownloading()
	{
		// Clears the manager's stopDownloadException flag, then restarts from the GameOption
		// scene.
		nguiContainer.GetNGUI<UISprite>("ConfirmReDownloading").gameObject.SetActive(value: false);
		assetBundleManager.stopDownloadException = false;
		SceneManager.LoadScene("GameOption");
	}
}
