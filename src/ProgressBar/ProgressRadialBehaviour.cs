/*
 * Animates a radial Image fill toward a target. Value and the increment and decrement methods set
 * m_Value, a 0–1 target derived from percentages. Update moves TransitoryValue toward that target
 * at ProgressSpeed per second and writes it to fillAmount and to the optional percent text. When
 * the target is 1 and the shown fill has reached it, OnComplete invokes the events assigned in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using ProgressBar.Utils;


namespace ProgressBar
{
	[RequireComponent(typeof(Image))]
	public class ProgressRadialBehaviour : MonoBehaviour, IIncrementable, IDecrementable {

		// Public Properties
		public float Value {
			// Reads back as a rounded percent: m_Value 0.456 gives 46.
			get
			{ return Mathf.Round(m_Value * 100);  }
			set
			{ if(value == 0) { TransitoryValue = 0; SetFillerSize(0); }
				SetFillerSizeAsPercentage(value);
			}
		}

		public float TransitoryValue { get; private set; }
		public bool isDone { get { return m_Value == 1; } }
		public bool isPaused { get { return TransitoryValue == m_Value; } }

		public float ProgressSpeed;
		public bool TriggerOnComplete;
		[SerializeField]

		private OnCompleteEvent OnCompleteMethods = new OnCompleteEvent();

		private Image m_Fill;
		private float m_Value;

		[SerializeField]
		private Text m_AttachedText;

		// Use this for initialization
		void Start () {
			m_Fill = GetComponent<Image>();
			m_Value = 0;
			SetFillerSize(0);
		}

		public void Redraw()
		{
			Update();
		}

		void Update()
		{
			if(TransitoryValue != m_Value) {

				float direction = m_Value - TransitoryValue;

				// Find which direction we are moving in.
				if(direction > 0) {
					// Example: ProgressSpeed 0.5 and a 0.02 s frame move the fill 0.01 toward the
					// target. It stops exactly on the target rather than overshooting.
					TransitoryValue += ProgressSpeed * Time.deltaTime;
					if(TransitoryValue >= m_Value)
						TransitoryValue = m_Value;
				}
				else if(direction < 0) {
					TransitoryValue -= ProgressSpeed * Time.deltaTime;
					if(TransitoryValue <= m_Value)
						TransitoryValue = m_Value;
				}

				// Clamp values
				if(TransitoryValue >= 1)
					TransitoryValue = 1;
				else if(TransitoryValue < 0)
					TransitoryValue = 0;

				SetFillerSize(TransitoryValue);

				// Call OnComplete
				if(TriggerOnComplete && isDone && isPaused)
					OnComplete();

			}
		}

		/* Scale the progress bar
		 * fill: 0-1 representing how much of the bar should be filled.
		 */
		public void SetFillerSize(float fill)
		{
			if(m_AttachedText)
				m_AttachedText.text = Mathf.RoundToInt(fill*100).ToString() + " %";
			m_Fill.fillAmount = fill;
		}

		public void SetFillerSizeAsPercentage(float Percent)
		{
			// The percent is divided by 100 and clamped: 150 stores 1, and -5 stores 0.
			m_Value = Percent / 100f;
			if (m_Value < 0)
				m_Value = 0;
			else if (m_Value > 1)
				m_Value = 1;
		}

		public void OnComplete()
		{
			OnCompleteMethods.Invoke();
		}

		public void IncrementValue(float inc)
		{
			m_Value += inc / 100f;
			if(m_Value > 1)
				m_Value = 1;
		}

		public void DecrementValue(float dec)
		{
			m_Value -= dec / 100f;
			if(m_Value < 0)
				m_Value = 0;
		}
	}
}
