using UnityEngine;
using UnityEngine.UI;


namespace ProgressBar
{
	[RequireComponent(typeof(Image))]
	public class ProgressBarBehaviour : MonoBehaviour {

		// Public Properties
		public float Value {
			// Returns a percent from 0 to 100, rounded, as the radial bar does.
			get
			{ return Mathf.Round(m_Value * 100);  }
			set
			{ SetFillerSizeAsPercentage(value); }
		}

		// Text shown before the percent; a wait box shows it alone, since no value is known.
		public string AttachedText_Prefix;
		public bool isWaiterBox;

		private Image m_Fill;
		private float m_Value;

		[SerializeField]
		private Text m_AttachedText;

		// gProgress calls the bar from other objects' Start, so the fill is cached here.
		void Awake () {
			m_Fill = GetComponent<Image>();
		}

		public void Instantiate(bool isWaitbox)
		{
			isWaiterBox = isWaitbox;
			SetFillerSizeAsPercentage(0);
		}

		/* Scale the progress bar
		 * fill: 0-1 representing how much of the bar should be filled.
		 */
		public void SetFillerSize(float fill)
		{
			if(m_AttachedText)
				m_AttachedText.text = isWaiterBox ? AttachedText_Prefix : AttachedText_Prefix + " " + Mathf.RoundToInt(fill*100).ToString() + " %";
			m_Fill.fillAmount = fill;
		}

		public void SetFillerSizeAsPercentage(float Percent)
		{
			m_Value = Mathf.Clamp01(Percent / 100f);
			SetFillerSize(m_Value);
		}
	}
}
