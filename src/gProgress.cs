/*
 * A Unity overlay shows a progress bar and blocks input to the scene's "Canvas" while it is
 * visible. Awake finds the bar, the background and both canvas groups, sets a default maximum and
 * hides the overlay. Show makes the overlay visible and interactive and disables the main canvas,
 * and Hide reverses both. Setting MaxValue shows the overlay and clears the bar. IncrementValue,
 * DecrementValue and Value turn step counts into the bar's 0 to 100 percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using ProgressBar;
using SmartLocalization;
public class gProgress : MonoBehaviour {

	public GameObject block;//覆盖区块

	private Animator m_animator;
	private ProgressBarBehaviour progress;
	private RectTransform trans;
	private CanvasGroup canvasGroup;
	private CanvasGroup mainCanvasGroup;

	private int m_MaxValue = 0;

	public bool isOn{ get; set;}
	public int MaxValue
	{
		get
		{
			return m_MaxValue;
		}
		set
		{	
			// Show calls Reset first, so the bar is cleared and visible before the new maximum is
			// stored.
			Show();//madantory to getting value!!!
			m_MaxValue = value;
			progress.Value=0;
		}
	}
	public void IncrementValue()
	{
		// Each call adds 100/MaxValue percent: with MaxValue 4, four calls take the bar from 0
		// through 25, 50 and 75 to 100.
		progress.Value+=100f/m_MaxValue;
	}
	public void DecrementValue()
	{
		progress.Value-=100f/m_MaxValue;
	}
	public float Value
	{
		get
		{
			return progress.Value;
		}
		set
		{
			// This converts a count to a percentage: with MaxValue 200, setting 50 stores 25. The
			// getter returns that percentage, not the count.
			progress.Value=value*100/m_MaxValue;
		}
	}
	public void Show(bool isWaitbox = false,string msg="")
	{
		Reset();
		progress.AttachedText_Prefix = msg.Length>0?msg:LanguageManager.Instance.GetTextValue ("UH2D.Loading");
		progress.Instantiate( isWaitbox);
		block.GetComponent<Image> ().color = new Color (0f,0f,0f,0.4f);
		canvasGroup.alpha = 1f;
		canvasGroup.blocksRaycasts = canvasGroup.interactable = true;
		// The main canvas stops taking input, so only the overlay gets clicks until Hide runs.
		mainCanvasGroup.blocksRaycasts = mainCanvasGroup.interactable = false;
		isOn = true;
	}
	public void Reset()
	{
		progress.Instantiate( false);
		progress.SetFillerSizeAsPercentage (0);
		progress.SetFillerSize (0);
		progress.Value = 0.0f;
	}
	public void Hide(){
		isOn = false;
		progress.isWaiterBox = false;
		canvasGroup.alpha = 0f;
		canvasGroup.blocksRaycasts = canvasGroup.interactable = false;
		block.GetComponent<Image> ().color = new Color (0f,0f,0f,0f);
		mainCanvasGroup.blocksRaycasts = mainCanvasGroup.interactable = true;

	}
	void Awake(){
		//激活对象
		if (!gameObject.activeSelf)
			gameObject.SetActive (true);
		//获取指定组件
		progress = transform.GetComponentInChildren<ProgressBarBehaviour> ();
		progress.AttachedText_Prefix = LanguageManager.Instance.GetTextValue("UH2D.Loading");
		trans = transform.FindChild ("backgroud").GetComponent<RectTransform> ();
		canvasGroup = GetComponent<CanvasGroup> ();
		mainCanvasGroup = GameObject.Find("Canvas").GetComponent<CanvasGroup>();
		//初始化数据
		trans.localPosition = Vector2.zero;
		// This sets a default maximum so that the percentage math works before MaxValue is first
		// set.
		m_MaxValue = 100;
		Hide();
	}
}
