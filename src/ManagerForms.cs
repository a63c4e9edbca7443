/*
 * Switches between the category, list and canvas forms and runs the back action. ShowForm hides
 * the current form and shows the given one. OnClick steps Globals.CurrentStage back one level,
 * calls OnFormShow on the incoming form and OnFormHide on the outgoing one through IFormManage,
 * then shows the previous form.
 */
using UnityEngine;

public class ManagerForms: MonoBehaviour {

	// Public members
	public GameObject canvas;
	public Form CurrentForm 	        = null;
	public Form previousForm 	        = null;
	public GameObject BackButton;

	public void Start()
	{

	}

	public void SetAppTitle(string title)
	{
	}


	public void ShowForm(Form form, bool bHideAnimation=true)
	{
		// The back button follows the stage at call time. OnClick changes CurrentStage first, so
		// going back from the list to the category stage hides it.
		BackButton.SetActive(Globals.CurrentStage!=Globals.SCREEN_STAGE_category);
		// With bHideAnimation false, the old form stays open alongside the new one.
		if (CurrentForm != null && bHideAnimation) {
			CurrentForm.Hide(true);
		}
		
		CurrentForm = form;
		CurrentForm.Show(true);
	}
	public void HideForm(Form form)
	{
		BackButton.SetActive(Globals.CurrentStage!=Globals.SCREEN_STAGE_category);
		if (CurrentForm != null)
			CurrentForm.Hide(true);
	}

	public void OnClick()
	{
		Form newForm=null;
		Form activeForm=null;
		switch (Globals.CurrentStage) {
		case Globals.SCREEN_STAGE_category:
			activeForm=canvas.transform.FindChild ("frmCategory").GetComponent<Form> ();
			newForm=null;
			break;
		case Globals.SCREEN_STAGE_list:
			activeForm=canvas.transform.FindChild ("frmMain").GetComponent<Form> ();
			newForm=canvas.transform.FindChild ("frmCategory").GetComponent<Form> ();
			Globals.CurrentStage=Globals.SCREEN_STAGE_category;
			gStorage.SaveStorage(false);
			break;
		case Globals.SCREEN_STAGE_canvas:
			activeForm=canvas.transform.FindChild ("frmCanvas").GetComponent<Form> ();
			newForm=canvas.transform.FindChild ("frmMain").GetComponent<Form> ();
			Globals.CurrentStage=Globals.SCREEN_STAGE_list;

			GameObject camg;
			if((camg=GameObject.Find ("Camera")) !=null)
				camg.SetActive(false);
		break;
		}
		
		// On the category stage newForm stays null, so the back action does nothing there.
		if(newForm!=null)
		{
			IFormManage formManage;
			formManage = newForm.gameObject.GetComponent (typeof(IFormManage)) as IFormManage;
			formManage.OnFormShow();
			
			formManage = activeForm.gameObject.GetComponent (typeof(IFormManage)) as IFormManage;
			formManage.OnFormHide();
			ShowForm(newForm,true);
		}
	}
}
