/*
 * Checks single UI controls: the toggle's sprite swap, the gProgress overlay,
 * ProgressRadialBehaviour with ProgressValue, and how drags on Strip are split between the strip
 * and the page list. The overlay and drag tests build the whole scene, while the others build one
 * GameObject by hand and advance time with PlayerLoop.Frame.
 */
using ProgressBar;
using ProgressBar.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlTests
{
	[Fact]
	public void ToggleShowsPressedSpriteWhileOn()
	{
		App.Install();
		GameObject o = new GameObject("Toggle");
		Toggle toggle = o.AddComponent<Toggle>();
		toggle.spriteState.pressedSprite = new Sprite();
		Image image = o.AddComponent<Image>();
		Sprite off = image.sprite = new Sprite();
		o.AddComponent<ToggleScript>();
		Assert.Same(off, image.sprite);
		// One frame runs before isOn changes; from then on the asserts expect the image to follow
		// isOn at once, with no further frame.
		PlayerLoop.Frame(0.02f);
		toggle.isOn = true;
		Assert.Same(toggle.spriteState.pressedSprite, image.sprite);
		toggle.isOn = false;
		Assert.Same(off, image.sprite);
	}

	[Fact]
	public void LoadingOverlayCountsAndBlocksInput()
	{
		App.Install();
		Scene.Build();
		gProgress overlay = App.Find<gProgress>("Progress");
		Text text = App.Find<Text>("BarText");
		CanvasGroup canvas = App.Find<CanvasGroup>("Canvas");
		overlay.Show(true);
		Assert.Equal("Loading", text.text);
		Assert.False(canvas.blocksRaycasts || canvas.interactable);
		overlay.Show(false, "msg");
		Assert.Equal("msg 0 %", text.text);
		overlay.MaxValue = 4;
		overlay.IncrementValue();
		overlay.IncrementValue();
		// Two steps with a maximum of 4 give 2/4 = 50 %, and the label reads Loading again rather
		// than msg.
		Assert.Equal("Loading 50 %", text.text);
		overlay.Hide();
		Assert.True(canvas.blocksRaycasts && canvas.interactable);
		Assert.Equal(0, App.Find<CanvasGroup>("Progress").alpha);
	}

	[Fact]
	public void RadialProgressStepsInPercentAndCompletes()
	{
		App.Install();
		GameObject o = new GameObject("Radial");
		o.AddComponent<Image>();
		ProgressRadialBehaviour radial = o.AddComponent<ProgressRadialBehaviour>();
		Text text = o.AddComponent<Text>();
		Scene.Inspect(radial, "m_AttachedText", text);
		int completed = 0;
		OnCompleteEvent onComplete = new OnCompleteEvent();
		onComplete.AddListener(() => completed++);
		Scene.Inspect(radial, "OnCompleteMethods", onComplete);
		radial.ProgressSpeed = 5;
		PlayerLoop.Frame(0.02f);
		radial.Value = 45.6f;
		// 45.6 is rounded to 46; then 46 + 60 = 106 is clamped to 100, and 100 − 150 is clamped to
		// 0.
		Assert.Equal(46, radial.Value);
		radial.IncrementValue(60);
		Assert.Equal(100, radial.Value);
		radial.DecrementValue(150);
		Assert.Equal(0, radial.Value);
		radial.Value = 25;
		PlayerLoop.Frame(0.02f);
		// The text lags the value: with ProgressSpeed 5 one 0.02 s frame shows 10 %, and two more
		// reach 25 %.
		Assert.Equal("10 %", text.text);
		PlayerLoop.Frame(0.02f);
		PlayerLoop.Frame(0.02f);
		Assert.Equal("25 %", text.text);
		radial.TriggerOnComplete = true;
		radial.Value = 100;
		for (int i = 0; i < 7; i++)
			PlayerLoop.Frame(0.02f);
		// Going from 25 to 100 takes more than seven frames; completion fires once, on the ninth,
		// when the text reaches 100 %.
		Assert.Equal(0, completed);
		PlayerLoop.Frame(0.02f);
		PlayerLoop.Frame(0.02f);
		Assert.Equal("100 %", text.text);
		Assert.Equal(1, completed);
	}

	[Fact]
	public void ProgressValueNormalises()
	{
		ProgressValue value = new ProgressValue(30, 60);
		Assert.Equal(0.5f, value.Normalized);
		Assert.Equal(50, value.PercentAsFloat);
	}

	[Fact]
	public void StripPassesMostlyVerticalDragsToPage()
	{
		App.Install();
		Scene.Build();
		Transform strip = GameObject.Find("Strip").transform;
		Transform list = App.Find<frmMain>("frmMain").content.transform;
		// A drag of (10, −50) moves only the strip, (50, 10) moves only the list, and the tie (20,
		// 20) goes to the list, which ends at 50 + 20 = 70.
		Example.Command("drag Strip 10 -50");
		Assert.Equal(-50, strip.localPosition.y);
		Assert.Equal(0, list.localPosition.x);
		Example.Command("drag Strip 50 10");
		Assert.Equal(50, list.localPosition.x);
		Example.Command("drag Strip 20 20");
		Assert.Equal(70, list.localPosition.x);
		Assert.Equal(-50, strip.localPosition.y);
	}
}
