// Does the engine's part: builds the scene, runs frames in real time and passes on the input,
// read from standard input a command a line (see README.md).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Example
{
	public static void Main()
	{
		Scene.Build();
		string line;
		// Lines run one at a time until input ends, and only wait runs frames, so every other
		// command sees the scene as the last frame left it.
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Command(string line)
	{
		// Splitting on spaces and dropping empty runs turns "  wait  1" into wait and 1; a blank
		// line gives no words and is skipped.
		string[] word = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0)
			return;
		if (word[0] == "wait")
			Wait(Number(word[1]));
		else if (word[0] == "screen") {
			// Only roots start a walk, since Print goes down through the children itself, so each
			// object is printed once under its parent.
			foreach (GameObject o in PlayerLoop.objects.ToArray())
				if (o.transform.parent == null)
					Print(o.transform, "");
		} else if (word[0] == "click" || word[0] == "drag") {
			List<GameObject> found = PlayerLoop.objects.FindAll(o => o.name == word[1] && o.activeInHierarchy);
			// n counts from 1 among the active objects of that name, in the order they were made,
			// so "click Item 2" presses the second; drag always takes the first, and its words 2
			// and 3 are dx and dy.
			int n = word[0] == "click" && word.Length > 2 ? int.Parse(word[2]) : 1;
			// With two active matches, "click Item 3" prints the message instead of pressing
			// anything.
			if (n > found.Count)
				Console.WriteLine("no active " + word[1]);
			else if (word[0] == "click")
				found[n - 1].GetComponent<Button>().onClick.Invoke();
			else
				Drag(found[0].GetComponent<ScrollRect>(), Number(word[2]), Number(word[3]));
		} else
			Console.WriteLine("unknown command: " + line);
	}

	static float Number(string word)
	{
		// The invariant culture makes "0.5" parse the same whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// Runs frames for that long, in real time.
	public static void Wait(float seconds)
	{
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		// Each pass sleeps 20 ms and then runs one frame whose deltaTime is the time since the
		// last one, so "wait 0.05" gives about three frames of about 0.02 s each, the last ending
		// past 0.05.
		while (last < seconds) {
			Thread.Sleep(20);
			double now = clock.Elapsed.TotalSeconds;
			PlayerLoop.Frame((float)(now - last));
			last = now;
		}
	}

	public static void Drag(ScrollRect view, float dx, float dy)
	{
		// The four handlers run in the order the event system uses for a drag with a single move
		// of (dx, dy).
		PointerEventData data = new PointerEventData();
		data.delta = new Vector2(dx, dy);
		view.OnInitializePotentialDrag(data);
		view.OnBeginDrag(data);
		view.OnDrag(data);
		view.OnEndDrag(data);
	}

	// An active object and its children, with its Text, its sprite, its Form and its offsets.
	static void Print(Transform t, string indent)
	{
		GameObject o = t.gameObject;
		// An inactive object is skipped together with its whole subtree.
		if (!o.activeInHierarchy)
			return;
		string line = indent + o.name;
		Text text = o.GetComponent<Text>();
		if (text != null)
			line += " \"" + text.text.Replace("\n", "\\n") + "\"";
		Image image = o.GetComponent<Image>();
		if (image != null && image.sprite != null)
			line += " [" + image.sprite.name + "]";
		Form form = o.GetComponent<Form>();
		if (form != null)
			line += form.open ? " open" : " closed";
		// The cast holds because every GameObject here gets a RectTransform as its transform.
		RectTransform rect = (RectTransform)t;
		// Offsets are printed only when one of them is not zero, as for the banner, which prints
		// "offsets (0, 800) (0, 800)".
		if (!rect.offsetMin.Equals(Vector2.zero) || !rect.offsetMax.Equals(Vector2.zero))
			line += " offsets " + rect.offsetMin + " " + rect.offsetMax;
		Console.WriteLine(line);
		foreach (Transform child in t)
			Print(child, indent + "  ");
	}
}
