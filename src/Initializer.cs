/*
 * Runs once at launch. Awake picks the UI language from the system language and keeps the screen
 * awake. Start then restores the saved unlock and rating flags from PlayerPrefs and loads the
 * Start_Screen scene. The public statics are game-wide state that other scripts read and write,
 * such as fon_on in fon_sound and rate_on in rate_script.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Initializer : MonoBehaviour 
{
	
	public static int rate_counter;
	public static int ads_counter;
	public static bool sound_on=true;
	public static bool rate_on=true;
	public static bool choose_object_1;
	public static bool choose_object_2;
	public static bool choose_object_3;
	public static bool choose_object_4;
	public static bool unlock_object_3;
	public static bool unlock_object_4;
	public static bool fon_on=false;
    public static bool share_on = false;

    public static string fileName = string.Empty;
    public static string textShare = string.Empty;
    public static string sendPackage = string.Empty;

    void Awake()
	{
		// Only a Russian system language selects Russian; every other language falls back to
		// English.
		if (Application.systemLanguage == SystemLanguage.Russian) Localizator.activeLanguage = Language.Russian;
		else Localizator.activeLanguage = Language.English;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
		
	void Start ()
    {
        // The flags are restored before the scene switch is requested, so scripts in Start_Screen
        // see the saved values.
        LoadUnlock ();
		SceneManager.LoadScene("Start_Screen");	
	}
	
	
	
	
	void  LoadUnlock (){
		// These values are stored as "True" or "False" strings; a missing unlock counts as false, a
		// missing rate_on leaves rating on, and any other stored text makes bool.Parse throw.
		if(PlayerPrefs.HasKey("unlock_object_3")){
			unlock_object_3=bool.Parse(PlayerPrefs.GetString("unlock_object_3"));
		}else
			
		{
			unlock_object_3=false;
		}
		if(PlayerPrefs.HasKey("unlock_object_4")){
			unlock_object_4=bool.Parse(PlayerPrefs.GetString("unlock_object_4"));
		}else
		{
			unlock_object_4=false;
		}
		if(PlayerPrefs.HasKey("rate_on")){
			rate_on=bool.Parse(PlayerPrefs.GetString("rate_on"));
		}else
		{
			rate_on=true;
		}
		if(PlayerPrefs.HasKey("rate_counter")){
			rate_counter=PlayerPrefs.GetInt("rate_counter");
		}else
		{
			rate_counter=0;
		}
	}
	
}
