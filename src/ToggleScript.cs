using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleScript : MonoBehaviour
{
	Toggle checkbox;
	Image img;
	Sprite spriteActive;

	void Awake()
	{
		checkbox = GetComponent<Toggle>();
		img = transform.GetComponentInChildren<Image>();
		// The starting sprite of the first Image found on this object or its children becomes the
		// off image.
		spriteActive = img.sprite;
		// Syncs the initial state, since the listener is only added in Start.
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
			img.sprite = spriteActive;
		}
		else
		{
			img.sprite = checkbox.spriteState.pressedSprite;
		}
	}
}
