using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class InitiationCheckManager : MonoBehaviour
{
	public gProgress ProgBar;
	public gStorage storage;
	public Text blockBannerMessage;
	public Text blockBannerBtnText;
	public Text blockBannerFolderText;
	GameObject blockBanner;
	public static bool show;
	public static string appID = null; // packageID
	WWW www;
	bool downloadingFirstPackage;
	bool downloadingSecondPackage;

	float shutdownTimer = 0;
	float shutdownTime = 8; // seconds to show block message if there is no responce from server
	float hideProgBarTime = 1; // seconds to activate Progress Bar

	void Start()
	{
		if(PlayerPrefs.GetInt ("BLACKMODE")==1)
		{
			Globals.IsAppBlackMode=true;
			ShowFirstScreen();
			// The check is over: a download now would show the wait box over the first screen.
			return;
		}
		www=null;
		StartDownloadBlockAdsPackage ();
	}

	void ShowFirstScreen()
	{
		storage.CreateStorage (false); 
		GameObject.Find ("frmCategory").GetComponent<frmCategory> ().FillCategoryList();
		if (!Globals.IsInternetConnection || PlayerPrefs.GetInt ("OPENCATEGORIES") == 1) 
		{
			ManagerForms MF = GameObject.Find ("ToolBarTop").GetComponent<ManagerForms> ();
			MF.ShowForm (MF.CurrentForm, true);
			ProgBar.Hide ();
			this.GetComponent<InitiationCheckManager>().enabled = false;
			return;
		}
		StartCoroutine (ShowFavorites ());
	}

	IEnumerator ShowFavorites()
	{
		yield return new WaitForEndOfFrame ();
		GameObject.Find ("frmCategory").GetComponent<frmCategory> ().OnClick (GameObject.Find (Globals.LI_CAT_OBJECT_NAME + "_fav"));
		ProgBar.Hide ();
		this.GetComponent<InitiationCheckManager>().enabled = false;
	}

	void BlockBannerInit()
	{
		blockBanner = GameObject.Find ("BlockBanner");
		blockBanner.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		blockBanner.GetComponent<RectTransform>().offsetMax =Vector2.zero;
		blockBannerMessage.text = SmartLocalization.LanguageManager.Instance.GetTextValue ("UH2D.AppBlocked");
		blockBannerBtnText.text = SmartLocalization.LanguageManager.Instance.GetTextValue ("UH2D.Download");

		string text = SmartLocalization.LanguageManager.Instance.GetTextValue ("UH2D.FreeLessons");
		text =  text.Replace (' ', '\n');
		blockBannerFolderText.text = text;

	}

	void Update()
	{
		if (shutdownTimer > hideProgBarTime && !ProgBar.isOn) 
		{
			ProgBar.Show (true, string.Empty);
		}

		// show block adv/lock mode banner
		if (show) 
		{
			BlockBannerInit();
			show = false;
		}

		// show all on timer end
		if(shutdownTimer>=shutdownTime)
		{
			ShowFirstScreen();
		}
		shutdownTimer += Time.deltaTime;

		// check if Package is downloaded
		if (www == null)
			return;
		if(www.isDone)
		{
			if (downloadingFirstPackage)
				OnBlockAdsPackageDownloaded ();

			else if (downloadingSecondPackage)
				OnBlackModePackageDownloaded ();
		}
	}

	public void OpenURL()
	{
		if (appID == null)
			return;

		Application.OpenURL ("market://details?id="+appID);
	}


	// Downloading "blocks adv" Package
	void StartDownloadBlockAdsPackage()
	{
		if(!ProgBar.isOn)
			ProgBar.Show(true);
		downloadingFirstPackage=true;
		string url=string.Empty;
		#if UNITY_ANDROID
		url = "http://content.example/glocker/get_exchange.php?package="+mTools.getParamsXMLValueProxy("package");
		#endif

		www = new WWW(url);
	}

	void StartDownloadBlackModePackage()
	{
		downloadingSecondPackage=true;
		string url=string.Empty;
		#if UNITY_ANDROID
		url = "http://content.example/glocker/get_lock.php?package="+mTools.getParamsXMLValueProxy("package");
		#endif

		www = new WWW(url);
	}

	void OnBlockAdsPackageDownloaded()
	{
		string text = www.text;
		www = null;
		downloadingFirstPackage = false;

		JSONObject json = new JSONObject (text);
		string checker = null;
		json.GetField (out checker, "noads", "error");
		// need to block adv, because exchange package exists
		if(checker.Contains("1"))
		{
			string package_name = null;
			json.GetField (out package_name, "package", "error");
			if(package_name=="error")
				return;			
			appID = package_name;
			show = true;
		}
		else
		{
			StartDownloadBlackModePackage ();
		}
	}

	void OnBlackModePackageDownloaded()
	{
		string text = www.text;
		if (text.Contains("1"))
		{
			PlayerPrefs.SetInt ("BLACKMODE", 1);
			Globals.IsAppBlackMode=true;
		}
		ShowFirstScreen();
	}

}
