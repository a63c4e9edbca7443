using UnityEngine;

public class gNetwork : MonoBehaviour {

	// Set by the ad plug-in off the main thread once the banner has loaded.
	public static bool adsLoaded;
	public float bannerHeight = 100;

	void Awake()
	{
		mTools.Init ();
		Globals.IsInternetConnection = Application.internetReachability != NetworkReachability.NotReachable;
	}

	void Start()
	{
		mTools.ADS_RequestBanner ();
	}

	void Update()
	{
		if (adsLoaded) {
			adsLoaded = false;
			SetFormsSize (false);
		}
	}

	// Full forms take the whole Canvas; otherwise they leave the banner's height free at the bottom.
	public void SetFormsSize(bool full)
	{
		foreach (Form form in GetComponentsInChildren<Form> ()) {
			RectTransform rect = form.GetComponent<RectTransform> ();
			rect.offsetMin = new Vector2 (rect.offsetMin.x, full ? 0 : bannerHeight);
		}
	}
}
