/*
 * Loads the icon for a list item lazily. Each FixedUpdate skips icons outside the current stage's
 * list, custom images and icons already showing urlIcon, then tests the parent against the visible
 * area. A visible icon is read from the temporary cache when a file exists there, and otherwise is
 * fetched from the server. The first pass starts a WWW request, and a later pass, once it is done,
 * builds a sprite named after urlIcon and caches the downloaded bytes. isLoading and www together
 * allow one request per URL. Setting urlIcon, or calling Reset while another sprite is shown,
 * allows a new one.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class IconDownloader : MonoBehaviour
{
	public bool isCustomImage;
	Vector2 center=new Vector2(0.5f,0.5f);
	bool isLoading;
	Image m_Image;
	string m_urlIcon;
	public string urlIcon{
		get{return m_urlIcon;}
		set{
			m_urlIcon=value;
			isLoading=false;
		}
	}
	RectTransform scrollParentRectTransform;
	RectTransform parentRectTransform;
	Vector3[] scrollParentVector;
	Vector3[] parentVector;
	float minY;
	float maxY;
	float scrollminY;
	float scrollmaxY;
	float minX;
	float maxX;
	float scrollminX;
	float scrollmaxX;
	string icon_path;
	string icon_url;
	string sprt_name;
	WWW www;
	Sprite sprite;
	float m_width;
	float m_height;

	public void Reset()
	{

		// Puts the loading sprite back and allows a new request only when the shown sprite is not
		// already this item's icon. The pending request is dropped either way.
		if(!m_Image.sprite.name.Equals(urlIcon))
		{
			m_Image.sprite=Resources.Load<Sprite>("loading");
			isLoading=false;
		}
		www=null;
	}

	void Awake()
	{
		m_Image=GetComponent<Image>();
		isLoading=false;
		m_urlIcon=string.Empty;
	}


	/// <summary>
	/// Returns true when an edge of the parent item lies strictly inside the RectTransform three
	/// levels up. li_cat parents are tested on Y only, and li_h parents on both X and Y. Example:
	/// with a range of 0..100, an item at 90..150 passes on minY = 90. An item at exactly 0..100
	/// fails because the comparisons are strict, and so does one at -10..110.
	/// </summary>
	bool isUIVisible()
	{
		parentVector=new Vector3[4];
		scrollParentVector=new Vector3[4];
		
		scrollParentRectTransform = transform.parent.parent.parent.GetComponent<RectTransform>();
		scrollParentRectTransform.GetWorldCorners(scrollParentVector);
		
		scrollminY=Mathf.Min(scrollParentVector[0].y,scrollParentVector[1].y,scrollParentVector[2].y,scrollParentVector[3].y);
		scrollmaxY=Mathf.Max(scrollParentVector[0].y,scrollParentVector[1].y,scrollParentVector[2].y,scrollParentVector[3].y);
		scrollminX=Mathf.Min(scrollParentVector[0].x,scrollParentVector[1].x,scrollParentVector[2].x,scrollParentVector[3].x);
		scrollmaxX=Mathf.Max(scrollParentVector[0].x,scrollParentVector[1].x,scrollParentVector[2].x,scrollParentVector[3].x);
		
		parentRectTransform = transform.parent.GetComponent<RectTransform>();
		
		if(scrollParentRectTransform==null)
		{
			Debug.Log("scrollParentRectTransform in parent not found.");
			return false;
		}
		if(parentRectTransform==null)
		{
			Debug.Log("parentRectTransform in parent not found.");
			return false;
		}
		
		parentRectTransform.GetWorldCorners(parentVector);
		
		if(parentRectTransform.name==Globals.LI_CAT_OBJECT_NAME)
		{
			minY=Mathf.Min(parentVector[0].y,parentVector[1].y,parentVector[2].y,parentVector[3].y);
			maxY=Mathf.Max(parentVector[0].y,parentVector[1].y,parentVector[2].y,parentVector[3].y);
			if( (minY>scrollminY && minY<scrollmaxY) || (maxY>scrollminY && maxY<scrollmaxY))
			{
				return true;
			}
			else
				return false;
		}
		else
		{
			if(parentRectTransform.name==Globals.LI_H_OBJECT_NAME)
			{
				minX=Mathf.Min(parentVector[0].x,parentVector[1].x,parentVector[2].x,parentVector[3].x);
				maxX=Mathf.Max(parentVector[0].x,parentVector[1].x,parentVector[2].x,parentVector[3].x);
				minY=Mathf.Min(parentVector[0].y,parentVector[1].y,parentVector[2].y,parentVector[3].y);
				maxY=Mathf.Max(parentVector[0].y,parentVector[1].y,parentVector[2].y,parentVector[3].y);
				
				if( ( (minX>scrollminX && minX<scrollmaxX) || (maxX>scrollminX && maxX<scrollmaxX)))
				{
					if( (minY>scrollminY && minY<scrollmaxY) || (maxY>scrollminY && maxY<scrollmaxY))
					{
						return true;
					}
				}
				return false;
				
			}
			else
			{
				Debug.Log ("Wrong parent name.");
				return false;
			}
		}
	}


	void FixedUpdate()
	{
		// Icons whose parent name does not match the current stage's list are skipped. On the
		// canvas stage neither check applies.
		if(Globals.CurrentStage==Globals.SCREEN_STAGE_category)
		{
			if(transform.parent.name!=Globals.LI_CAT_OBJECT_NAME)
				return;
		}
		if(Globals.CurrentStage==Globals.SCREEN_STAGE_list)
		{
			if(transform.parent.name!=Globals.LI_H_OBJECT_NAME)
				return;
		}

		if(isCustomImage)
		{
			return;
		}
		sprt_name=string.Empty;
		if(m_Image.sprite!=null)
			sprt_name=m_Image.sprite.name;

		// The loading and noinet placeholders never count as a finished icon, so they fall through
		// to the visibility test and another attempt.
		if(sprt_name=="loading" || sprt_name=="noinet")
		{
		}
		else
		{
			if(sprt_name.Length>0 && sprt_name.Equals(urlIcon))
				return;
		}

		if(!isUIVisible())
			return;

		// urlIcon is appended to both roots, so one relative path names both the cache file and
		// the server resource.
		icon_path = Application.temporaryCachePath + urlIcon;
		icon_url = Globals.URL_SERVER + urlIcon;
		
		if (File.Exists (icon_path))
			icon_url = icon_path;

		if (icon_url.Length == 0)
			return;
	
		// The first pass starts the request and later passes poll until it is done. After a
		// failure, isLoading stays true, so DownloadImage makes no new request until urlIcon is
		// set again or Reset clears isLoading.
		if (www == null)
			DownloadImage (icon_url, icon_path, urlIcon);
		else if (www != null && www.isDone)
			ApplyAndSaveImage (icon_url, icon_path, urlIcon);
	}

	void DownloadImage(string url, string path, string s_name)
	{
		if (url.Equals (path))
			url = "file:///" + url;
		
		if (!isLoading)
			www = new WWW (url);		
		isLoading = true;
	}

	void ApplyAndSaveImage(string url, string path, string s_name)
	{
		if (www.error == null)
		{
			Texture2D texture = www.texture;
			if (texture!=null && www.bytesDownloaded>0)
			{
				if(!url.StartsWith("file:///"))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					File.WriteAllBytes(path, www.bytes);
				}

				m_width=GetComponent<RectTransform>().rect.width;
				m_height=GetComponent<RectTransform>().rect.height;
				
				// The sprite spans the whole texture with a centred pivot. Naming it after urlIcon
				// is what makes FixedUpdate treat the icon as done.
				sprite = Sprite.Create(texture, new Rect(0f,0f,texture.width,texture.height), center);
				sprite.name = s_name;
				m_Image.sprite = sprite;
				www = null;
			}
			else
			{
				isLoading=true;
				m_Image.sprite=Resources.Load<Sprite>("noinet");
				www = null;
			}
		}
		else
		{
			// So does a failed request.
			m_Image.sprite=Resources.Load<Sprite>("noinet");
			www = null;
		}
	}
}
