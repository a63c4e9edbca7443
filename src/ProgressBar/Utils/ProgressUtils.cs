using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ProgressBar;


namespace ProgressBar.Utils
{
	// Allow for adding OnCompleteEvent through inspector
	[System.Serializable]
	public class OnCompleteEvent : UnityEvent {
	}

	public interface IIncrementable {
		void IncrementValue(float inc);
	}

	public interface IDecrementable {
		void DecrementValue(float dec);
	}

	public class FillerProperty {
		public float MaxWidth;
		public float MinWidth;
		
		public FillerProperty(float Min, float Max) {
			MinWidth = Min;
			MaxWidth = Max;
		}
	}


	public class ProgressValue {

		// value of the Progress
		private float m_Value;
		// Maximum value for this progress
		private float m_MaxValue;

		// Expects value to be 0-100%
		public ProgressValue(float value, float MaxValue)
		{
			// value in float
			m_Value = value;
			// Maximum value for this object
			m_MaxValue = MaxValue;
		}

		public void Set(float newValue)
		{
			m_Value = newValue;
		}

		// Returns value an float
		public float AsFloat {
			get { return m_Value; }
		}
		
		// Returns value as an int
		public int AsInt {
			// Truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
			get { return (int)m_Value; }
		}

		// Returns as a value between 0-1
		public float Normalized {
			// This is float division, so a MaxValue of 0 gives infinity or NaN rather than an
			// exception. A value of 30 out of 60 gives 0.5.
			get { return m_Value / m_MaxValue; }
		}
		
		// Returns as a value between 0-100%
		public float PercentAsFloat {
			get { return Normalized*100f; }
		}
		
		// Returns as a value between 0-100%
		public float PercentAsInt {
			// Truncates, then returns the result as a float: 49.9 gives 49.
			get { return (int)(PercentAsFloat); }
		}
	}


}
