/*
 * Handles the start screen buttons. Each logs a Firebase Analytics event and plays the click sound
 * taken from the Reclama object. It then hands the next scene to ADS, opens an external page, or
 * shows the rating panel. Escape closes that panel when it is open and otherwise quits the app.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main_button_1 : MonoBehaviour 
{
	
	private AudioSource click;
	public GameObject fon_rate;

    void Start ()
    {
        // Reclama must exist in this scene with an AudioSource, otherwise every handler fails at
        // click.Play.
        click = GameObject.Find("Reclama").GetComponent<AudioSource>();	
	}

	void  LateUpdate (){

		// On Android the back button arrives as KeyCode.Escape, so this also handles back.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(fon_rate.activeSelf){
                 fon_rate.SetActive(false);
			}else Application.Quit();
		}
	}
	
	public void  start ()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent ("Кнопка_Старт(StartScreen)");
		click.Play ();
        // The target scene name is passed to ADS.Show rather than loaded here.
        GameObject.Find("Reclama").GetComponent<ADS>().Show("Selection_Screen");

    }
	
	public void  more_games ()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("Кнопка_Еще_Игры(StartScreen)");
        click.Play ();
        ADS.countADS++;
        Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}
	
	public void rate ()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("Кнопка_Оценить(StartScreen)");
        click.Play ();
        ADS.countADS++;
        fon_rate.SetActive (true);
	}

    public void vk()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("btn_VK(StartScreen)");
        click.Play();
        Application.OpenURL("https://social.example/gamegroup");
    }
}
