/*
 * Holds app-wide state in static fields and constants that the scripts share. CurrentStage takes
 * one of the SCREEN_STAGE values, which selects whose icons load and what the back action does.
 * The two object names are matched against the parent names of list icons.
 */
using UnityEngine;

public class Globals {

	public static bool IsAppRated;
	public static bool IsAppBlackMode;
	public static bool IsInternetConnection;
	public static int CurrentStage;
	public static int APPLICATION_RUN_COUNT;

	public const int LOCK_NO = 0;
	public const int LOCK_RATE = 1;
	public const int LOCK_POLL = 3;
	public const int LOCK_VIDEO = 4;

	public const string URL_SERVER = "http://content.example/draw";
	public const string XML_main = "maindatalist";
	public const string XML_list = "listdata";
	public const string XML_category = "categorylist";
	public const string XML_database = "storage";
	public const string gSeries="H10D";

	public const int SCREEN_STAGE_category = 0;
	public const int SCREEN_STAGE_list = 1;
	public const int SCREEN_STAGE_canvas = 2;


	public static string LI_CAT_OBJECT_NAME = "li_cat";
	public static string LI_H_OBJECT_NAME = "li_h";


}
