// The scene, which the engine would load: the objects that the scripts look up, their components
// added in the order that their Awake needs, and the fields that the Inspector would set.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using ProgressBar;

public static class Scene
{
	public static void Build()
	{
		// Clearing first keeps a second Build from leaving the old objects, components and
		// coroutines in the loop.
		PlayerLoop.Clear();
		GameObject canvas = Add("Canvas", null, 480, 800);
		canvas.AddComponent<CanvasGroup>();
		// The Canvas is active, so gNetwork's Awake runs inside this AddComponent call.
		canvas.AddComponent<gNetwork>();

		GameObject category = AddForm("frmCategory", canvas);
		// The category list scrolls vertically, and its Content object becomes
		// frmCategory.content, the parent the list items go under.
		category.AddComponent<frmCategory>().content = AddList(Add("CategoryScroll", category.transform, 480, 400), true, 480, 400);

		GameObject main = AddForm("frmMain", canvas);
		// Page scrolls only vertically, and inside it Strip holds a horizontal ScrollRectEx, so
		// frmMain's items scroll across within a page that scrolls down.
		ScrollRect page = Add("Page", main.transform, 480, 400).AddComponent<ScrollRect>();
		page.horizontal = false;
		GameObject strip = Add("Strip", page.transform, 300, 100);
		page.content = (RectTransform)strip.transform;
		main.AddComponent<frmMain>().content = AddList(strip, false, 300, 100);

		GameObject toolbar = Add("ToolBarTop", canvas.transform, 480, 80);
		GameObject back = Add("BackButton", toolbar.transform, 80, 80);
		ManagerForms forms = toolbar.AddComponent<ManagerForms>();
		forms.canvas = canvas;
		// The category form is the current form at start.
		forms.CurrentForm = category.GetComponent<Form>();
		forms.BackButton = back;
		back.AddComponent<Button>().onClick.AddListener(forms.OnClick);
		// While it is hidden, the button is missing from GameObject.Find, from click and from the
		// screen listing.
		back.SetActive(false);

		GameObject banner = Add("BlockBanner", null, 480, 800);
		// off the screen
		((RectTransform)banner.transform).offsetMin = ((RectTransform)banner.transform).offsetMax = new Vector2(0, 800);
		Text message = Add("Message", banner.transform, 480, 200).AddComponent<Text>();
		GameObject download = Add("DownloadButton", banner.transform, 200, 80);
		Text buttonText = Add("ButtonText", download.transform, 200, 80).AddComponent<Text>();
		Text folder = Add("Folder", banner.transform, 200, 200).AddComponent<Text>();

		// Its scripts wake once it is active, with their fields set.
		GameObject progress = Add("Progress", null, 480, 800);
		// If the object were active, AddComponent<gProgress> would run gProgress's Awake before
		// overlay.block is set below.
		progress.SetActive(false);
		progress.AddComponent<CanvasGroup>();
		GameObject block = Add("block", progress.transform, 480, 800);
		block.AddComponent<Image>();
		Transform background = Add("backgroud", progress.transform, 300, 100).transform;
		GameObject bar = Add("Bar", background, 300, 20);
		bar.AddComponent<Image>();
		// Inspect reaches the private m_AttachedText that the bar writes its percent into.
		Inspect(bar.AddComponent<ProgressBarBehaviour>(), "m_AttachedText", Add("BarText", background, 300, 40).AddComponent<Text>());
		gProgress overlay = progress.AddComponent<gProgress>();
		overlay.block = block;
		progress.SetActive(true);

		// Startup is 0 by 0 because it only carries scripts.
		GameObject startup = Add("Startup", null, 0, 0);
		gStorage storage = startup.AddComponent<gStorage>();
		InitiationCheckManager check = startup.AddComponent<InitiationCheckManager>();
		// These fields are set after check's Awake has already run in AddComponent, so Start, in
		// the first frame, is the first message to see them.
		check.ProgBar = overlay;
		check.storage = storage;
		check.blockBannerMessage = message;
		check.blockBannerBtnText = buttonText;
		check.blockBannerFolderText = folder;
		download.AddComponent<Button>().onClick.AddListener(check.OpenURL);
	}

	public static GameObject Add(string name, Transform parent, float width, float height)
	{
		GameObject o = new GameObject(name);
		// A null parent leaves the object a root; the sizeDelta is its full width and height,
		// because the rect is centred on its position.
		o.transform.SetParent(parent);
		((RectTransform)o.transform).sizeDelta = new Vector2(width, height);
		return o;
	}

	// Sets a field as the Inspector does, a private [SerializeField] one too.
	public static void Inspect(object component, string field, object value)
	{
		// A misspelled field name makes GetField return null, and the call then throws
		// NullReferenceException; a value of the wrong type makes SetValue throw
		// ArgumentException.
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
	}

	static GameObject AddForm(string name, GameObject canvas)
	{
		// Each form fills the 480 by 800 canvas, and Animator and CanvasGroup are added before
		// Form so they already exist when Form's Awake runs.
		GameObject form = Add(name, canvas.transform, 480, 800);
		form.AddComponent<Animator>();
		form.AddComponent<CanvasGroup>();
		form.AddComponent<Form>();
		return form;
	}

	// A ScrollRectEx on the object, its Viewport and its Content, which is the list.
	static GameObject AddList(GameObject scroll, bool vertical, float width, float height)
	{
		ScrollRectEx view = scroll.AddComponent<ScrollRectEx>();
		view.horizontal = !vertical;
		view.vertical = vertical;
		// Viewport and Content take the scroll's size, so the category list becomes
		// CategoryScroll, then Viewport, then Content, each 480 by 400.
		GameObject content = Add("Content", Add("Viewport", scroll.transform, width, height).transform, width, height);
		if (vertical)
			content.AddComponent<VerticalLayoutGroup>();
		else
			content.AddComponent<HorizontalLayoutGroup>();
		view.content = (RectTransform)content.transform;
		// The Content object is returned rather than the scroll object, because list items are
		// added under Content.
		return content;
	}
}
