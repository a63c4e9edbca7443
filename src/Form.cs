/*
 * Shows or hides a UI panel through a flag. Show and Hide only set open, and each Update applies
 * it to the CanvasGroup: alpha goes to 1 or 0, and raycast blocking and interactivity turn on or
 * off together. Awake caches the Animator and CanvasGroup and zeroes both RectTransform offsets,
 * so the panel's edges sit on its anchors.
 */
using UnityEngine;
using UnityEngine.UI;

public class Form : MonoBehaviour {

	Animator m_animator;
	CanvasGroup m_canvasgroup;
	public bool open = false;

	void Start () {
		open = false;

	}

	public bool IsOpen
	{
		get { return m_animator.GetBool("IsOpen");}
		set { m_animator.SetBool("IsOpen", value);}
	}

	public void Show(bool debug)
	{
		open = true;
	}

	public void Hide(bool debug)
	{
		open = false;
	}

	public bool IsAnimating()
	{
		return m_animator.IsInTransition (0);
	}

	// Used for caching references
	public void Awake()
	{
		m_animator = GetComponent<Animator> ();
		m_canvasgroup = GetComponent<CanvasGroup> ();
		RectTransform rectTransform = GetComponent<RectTransform>();
		rectTransform.offsetMax = rectTransform.offsetMin = new Vector2(0, 0);
	}

	public void Update()
	{
		if (!open) {
			// The check stops the two flags from being rewritten every frame once they already
			// match.
			if(m_canvasgroup.blocksRaycasts)
				m_canvasgroup.blocksRaycasts = m_canvasgroup.interactable = false;
			m_canvasgroup.alpha = 0f;
		} else {
			if(!m_canvasgroup.blocksRaycasts)
				m_canvasgroup.blocksRaycasts = m_canvasgroup.interactable = true;
			m_canvasgroup.alpha = 1f;
		}
	}
}
