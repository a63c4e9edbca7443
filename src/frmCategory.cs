/*
 * Builds the category list each time the form is shown: a favourites item first, then one button
 * item per category. A click filters gStorage.Apps into frmMain.apps, fills frmMain, clears this
 * list and asks ManagerForms on ToolBarTop to show the main form.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SmartLocalization;

public class frmCategory : MonoBehaviour, IFormManage {

	public GameObject content;
	public Vector2 itemSize = new Vector2(480, 100);
	// The favourites item first, then an item per category of gStorage.Categories.
	List<GameObject> items = new List<GameObject>();

	public void FillCategoryList()
	{
		// Clearing first keeps a repeated show from duplicating items and keeps each item's index
		// matched to its category.
		OnFormHide ();
		AddItem (Globals.LI_CAT_OBJECT_NAME + "_fav", LanguageManager.Instance.GetTextValue ("UH2D.Favorites"), null);
		foreach (H2DCategory category in gStorage.Categories)
			AddItem (Globals.LI_CAT_OBJECT_NAME, category.Name, mTools.GetIconCategoryPath (category.ID));
	}

	void AddItem(string name, string text, string urlIcon)
	{
		GameObject item = mTools.AddListItem (content, name, text, urlIcon, itemSize);
		item.AddComponent<Button> ().onClick.AddListener (() => OnClick (item));
		items.Add (item);
	}

	public void OnClick(GameObject item)
	{
		// Index 0 is favourites, and index 2 is Categories[1], because the favourites item shifts
		// every category down by one.
		int index = items.IndexOf (item);
		// Find returns active objects only, so this works only while frmMain is active.
		frmMain main = GameObject.Find ("frmMain").GetComponent<frmMain> ();
		if (index == 0)
			main.apps = gStorage.Apps.FindAll (app => gStorage.Favorites.Contains (app.ID));
		else
			main.apps = gStorage.Apps.FindAll (app => app.CategoryID == gStorage.Categories [index - 1].ID);
		// The same order as ManagerForms.OnClick uses on the way back.
		Globals.CurrentStage = Globals.SCREEN_STAGE_list;
		main.OnFormShow ();
		OnFormHide ();
		GameObject.Find ("ToolBarTop").GetComponent<ManagerForms> ().ShowForm (main.GetComponent<Form> (), true);
	}

	public void OnFormShow()
	{
		FillCategoryList ();
	}

	public void OnFormHide()
	{
		mTools.ClearList (content);
		items.Clear ();
	}
}
