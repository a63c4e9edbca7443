/*
 * Plain data holders for categories, apps and lessons: an app refers to a category through
 * CategoryID and can carry its lessons, and each lesson refers back through AppID.
 */
using System;
using UnityEngine;
public class H2DCategory{
	public int ID;
	public string Name;
	public int OrderID;
	public string IconPath=null;
	public int NewCount = 0;
}
public class H2DApp {
	public int ID;
	public string Name;
	public int Lessons;
	public int CategoryID=-1;
	public int OrderID;
	public bool IsBlack = false;
	public string IconPath;
	/// <summary>
	/// Stays null until lessons are assigned, and the Lessons count is a separate field.
	/// </summary>
	public H2DLesson[] LessonsList=null;
}
public class H2DLesson {
	public int ID;
	public string Name;
	public int AppID;
	public int OrderID;
	public int CategotyID=-1;
	public int Steps;
	public int Rate;
	public int Lock;
	public int Flags=0;
	public bool IsBlack = false;
	public int Price =0;
	public string IconPath;
}
