using UnityEngine;
using System.IO;
using System.Xml;
using System;
using UnityEngine.UI; 
using GoogleMobileAds.Api;

public class mTools {

	static XmlDocument xmlParams;
	static BannerView bannerView;
	static InterstitialAd interstitial;

	public static void Init()
	{
		xmlParams = new XmlDocument();
		TextAsset textAsset = (TextAsset) Resources.Load ("XML/params");
		xmlParams.LoadXml (textAsset.text);
		Globals.IsAppBlackMode = true;
		Globals.IsAppBlackMode = false;
	}
	
	public static string GetXML(string xmlname, int appid = 0)
	{
		string resapp = "/" + xmlname;
		if(appid > 0)
			resapp = GetContentPath(appid, -1, -2) + "/" + xmlname;
		string filePath = Application.temporaryCachePath + resapp + ".xml";
		
		if (File.Exists (filePath)) 
			return File.ReadAllText(filePath);
		
		TextAsset targetFile = (TextAsset) Resources.Load ("Content"+resapp);
		if (targetFile != null) {
			Directory.CreateDirectory (Path.GetDirectoryName (filePath));
			File.WriteAllBytes (filePath, targetFile.bytes);
			return targetFile.text;
		}
		return string.Empty;
	}
	
	public static string GetContentPath(int appid, int lesson=-1, int step=-2)
	{
		string content = "/app" + appid.ToString();
		if (lesson >= 0)
		{
			content += "/lesson" + lesson.ToString("0#");
		}
		if (step >= 0) {
			content += "/step_" + step.ToString("0#")+".png";
		}
		else if (step == -1) {
			content += "/step_*"+".png";
		}
		return content;
	}

	public static string GetIconCategoryPath(int categotyid)
	{
		return "/category/"+Globals.gSeries+"/cat_" + categotyid.ToString("0#")+".png";
	}


	//-----------------------------------
	// LISTS
	//--------------------------------------
	// An item as a list's prefab gives it: its Text and, with an icon URL, an icon child that starts
	// on the "loading" sprite and whose IconDownloader loads the icon.
	public static GameObject AddListItem(GameObject list, string name, string text, string urlIcon, Vector2 size)
	{
		GameObject item = new GameObject (name);
		item.transform.SetParent (list.transform);
		item.GetComponent<RectTransform> ().sizeDelta = size;
		item.AddComponent<Text> ().text = text;
		if (urlIcon != null) {
			GameObject icon = new GameObject ("icon");
			icon.transform.SetParent (item.transform);
			icon.AddComponent<Image> ().sprite = Resources.Load<Sprite> ("loading");
			icon.AddComponent<IconDownloader> ().urlIcon = urlIcon;
		}
		return item;
	}

	public static void ClearList(GameObject list)
	{
		foreach (Transform item in list.transform)
			GameObject.Destroy (item.gameObject);
	}

	//-----------------------------------
	// APP RATE
	//--------------------------------------
	public static void RateApp()
	{
		string pack_id = mTools.getParamsXMLValue("rateid");
		if(pack_id.Length == 0)
			return;
		
		Application.OpenURL ("market://details?id="+pack_id);
		Globals.IsAppRated= true;
	}

	public static string getParamsXMLValueProxy(string str)
	{
		return getParamsXMLValue(str);
	}
	static string getParamsXMLValue(string param)
	{
		string device = "COMMON";
		string xmlparam = param;
		#if UNITY_ANDROID
		device = "ANDROID";
		#endif
		switch (param) {
		case "rateid":
			xmlparam = "package";
			break;
		}
		
		
		XmlNode node = xmlParams.DocumentElement.SelectSingleNode ("//resources/"+device+"/string[@name=\""+xmlparam+"\"]");
		if(node == null)
		{
			node = xmlParams.DocumentElement.SelectSingleNode ("//resources/COMMON/string[@name=\""+xmlparam+"\"]");
			if(node == null)
				return string.Empty;
		}
		return node.InnerText;
	}

	//-----------------------------------
	// ADS admob
	//--------------------------------------
	public static void ADS_RequestBanner()
	{
		if (bannerView != null)
			return;

		string pack_appid = mTools.getParamsXMLValue("key_admob");
		if(pack_appid.Length == 0)
			return;
		
		bannerView = new BannerView(pack_appid, AdSize.SmartBanner, AdPosition.Bottom);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);
		// Show banner
		bannerView.Show();
		bannerView.AdLoaded += BannerView_AdLoaded;
	}
	static void BannerView_AdLoaded(object sender, System.EventArgs e)
	{
		gNetwork.adsLoaded = true;
	}

	public static void ADS_HideBanner()
	{
		if (bannerView != null) {
			bannerView.Hide ();
			bannerView.Destroy();
			bannerView = null;
			GameObject.Find ("Canvas").GetComponent<gNetwork> ().SetFormsSize (true);
		}
	}
	

	public static void ADS_RequestInterstitial()
	{
		string pack_appid = mTools.getParamsXMLValue("key_admob2");
		if(pack_appid.Length == 0)
			return;
		
		interstitial = new InterstitialAd(pack_appid);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
}
