/*
 * Swaps a toggle's child image between its starting sprite, kept as the off look, and the toggle's
 * pressed sprite when on. Awake applies it once, and Start reapplies it on each change.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleScript : MonoBehaviour
{
	Toggle checkbox;
	Image img;
	Sprite spriteOff;

	void Awake()
	{
		checkbox = GetComponent<Toggle>();
		img = transform.GetComponentInChildren<Image>();
		spriteOff = img.sprite;
		OnToggle();
	}

	void Start()
	{
		checkbox.onValueChanged.AddListener((bool value) => 
		                                    {
			OnToggle();
		});
	}

	public void OnToggle()
	{
		if(!checkbox.isOn)
		{
			img.sprite = spriteOff;
		}
		else
		{
			img.sprite = checkbox.spriteState.pressedSprite;
		}
	}
}
