/*
 * Adds one list item under content for each app that frmCategory set, in order, when the form is
 * shown, and clears them when it is hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class frmMain : MonoBehaviour, IFormManage {

	public GameObject content;
	public Vector2 itemSize = new Vector2(100, 80);
	// The apps that frmCategory hands over, in order.
	public List<H2DApp> apps = new List<H2DApp>();

	public void OnFormShow()
	{
		foreach (H2DApp app in apps)
			mTools.AddListItem (content, Globals.LI_H_OBJECT_NAME, app.Name, app.IconPath, itemSize);
	}

	public void OnFormHide()
	{
		mTools.ClearList (content);
	}
}
