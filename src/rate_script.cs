/*
 * Drives the rating panel. A one-to-three star choice logs an event and saves rate_on as false. It
 * then switches the panel to its feedback layout with the comment field and send button, and
 * raises the five star objects. The four-to-five choice opens this app's store page and closes the
 * panel, while cancel and the delayed Send restore the first layout and close it. Every object is
 * found by name with GameObject.Find, which only sees active objects, so each handler must run
 * while fon_rate is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class rate_script : MonoBehaviour
{
	
	public Sprite star_up;
	public Sprite star_down;
	/// <summary>
	/// The handlers index five entries, so at least five active objects tagged stars must exist
	/// when Start runs.
	/// </summary>
	GameObject[] stars;
	public AudioSource Send_audio;
	public Sprite rate_1;
	public Sprite rate_2;
	AudioSource click;
	public Text txt_1;
	public Text txt_2;

    void Start ()
	{	
		click=GameObject.Find("Reclama").GetComponent<AudioSource>();
		stars=GameObject.FindGameObjectsWithTag("stars");		
	}

	public void  star_1 (){
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Оценка_1_звезда");
		click.Play ();
		Initializer.rate_on=false;
		
		// Stored as text through ToString ("False"), which Initializer later reads back with
		// bool.Parse.
		PlayerPrefs.SetString("rate_on",Initializer.rate_on.ToString());
		
		txt_1.enabled=false;
		txt_2.enabled=true;	
		// Lower ratings mark fewer of the three named stars: one star marks star_1 with star_down,
		// two mark star_1 and star_2, and three mark all three.
		GameObject.Find ("star_1").GetComponent<Image> ().sprite = star_down;
		GameObject.Find ("star_2").GetComponent<Image> ().sprite = star_up;
		GameObject.Find ("star_3").GetComponent<Image> ().sprite = star_up;
		GameObject.Find ("fon_rate").GetComponent<Image> ().sprite = rate_2;		
		GameObject.Find ("text_intro").GetComponent<Text> ().enabled=true;
		GameObject.Find ("text_enter").GetComponent<Text> ().enabled=true;
		GameObject.Find ("InputField").GetComponent<InputField> ().enabled=true;
		GameObject.Find ("send").GetComponent<Image> ().enabled=true;		
		
		// The feedback layout lifts the stars to Y 180, and cancel and Send return them to Y 20; X
		// stays at −170 to 170 in steps of 85.
		stars[0].GetComponent<RectTransform>().anchoredPosition=new Vector2(-170,180);
		stars[1].GetComponent<RectTransform>().anchoredPosition=new Vector2(-85,180);
		stars[2].GetComponent<RectTransform>().anchoredPosition=new Vector2(0,180);
		stars[3].GetComponent<RectTransform>().anchoredPosition=new Vector2(85,180);
		stars[4].GetComponent<RectTransform>().anchoredPosition=new Vector2(170,180);
	}
	
	public void star_2 (){
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Оценка_2_звезды");
		click.Play ();
		Initializer.rate_on=false;
		
		PlayerPrefs.SetString("rate_on",Initializer.rate_on.ToString());
		
		txt_1.enabled=false;
		txt_2.enabled=true;	
		GameObject.Find ("star_1").GetComponent<Image> ().sprite = star_down;
		GameObject.Find ("star_2").GetComponent<Image> ().sprite = star_down;
		GameObject.Find ("star_3").GetComponent<Image> ().sprite = star_up;
		GameObject.Find ("fon_rate").GetComponent<Image> ().sprite = rate_2;
		GameObject.Find ("text_intro").GetComponent<Text> ().enabled=true;
		GameObject.Find ("text_enter").GetComponent<Text> ().enabled=true;
		GameObject.Find ("InputField").GetComponent<InputField> ().enabled=true;
		GameObject.Find ("send").GetComponent<Image> ().enabled=true;	
		
		stars[0].GetComponent<RectTransform>().anchoredPosition=new Vector2(-170,180);
		stars[1].GetComponent<RectTransform>().anchoredPosition=new Vector2(-85,180);
		stars[2].GetComponent<RectTransform>().anchoredPosition=new Vector2(0,180);
		stars[3].GetComponent<RectTransform>().anchoredPosition=new Vector2(85,180);
		stars[4].GetComponent<RectTransform>().anchoredPosition=new Vector2(170,180);
		
	}
	
	public void star_3 (){
		
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Оценка_3_звезды");
		click.Play ();
		Initializer.rate_on=false;
		
		PlayerPrefs.SetString("rate_on",Initializer.rate_on.ToString());
		
		txt_1.enabled=false;
		txt_2.enabled=true;	
		GameObject.Find ("star_1").GetComponent<Image> ().sprite = star_down;
		GameObject.Find ("star_2").GetComponent<Image> ().sprite = star_down;
		GameObject.Find ("star_3").GetComponent<Image> ().sprite = star_down;
		GameObject.Find ("fon_rate").GetComponent<Image> ().sprite = rate_2;		
		GameObject.Find ("text_intro").GetComponent<Text> ().enabled=true;
		GameObject.Find ("text_enter").GetComponent<Text> ().enabled=true;
		GameObject.Find ("InputField").GetComponent<InputField> ().enabled=true;
		GameObject.Find ("send").GetComponent<Image> ().enabled=true;
		
		stars[0].GetComponent<RectTransform>().anchoredPosition=new Vector2(-170,180);
		stars[1].GetComponent<RectTransform>().anchoredPosition=new Vector2(-85,180);
		stars[2].GetComponent<RectTransform>().anchoredPosition=new Vector2(0,180);
		stars[3].GetComponent<RectTransform>().anchoredPosition=new Vector2(85,180);
		stars[4].GetComponent<RectTransform>().anchoredPosition=new Vector2(170,180);
		
	}

	public void  star_45(){
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Оценка_4-5_звезд");
		// Unlike the lower ratings, this handler neither plays the click nor changes or saves
		// rate_on.
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier); 
		GameObject.Find ("fon_rate").GetComponent<Image> ().sprite = rate_1;
		txt_1.enabled=true;
		txt_2.enabled=false;	
		GameObject.Find ("text_intro").GetComponent<Text> ().enabled=false;
		GameObject.Find ("text_enter").GetComponent<Text> ().enabled=false;
		GameObject.Find ("InputField").GetComponent<InputField> ().enabled=false;
		// Deactivated last, because once fon_rate is inactive GameObject.Find can no longer reach
		// it or its children.
		GameObject.Find ("fon_rate").SetActive (false);
	}
	public void cancel(){
		Firebase.Analytics.FirebaseAnalytics.LogEvent("Оценка_закрыть");	
		click.Play ();
		GameObject.Find ("fon_rate").GetComponent<Image> ().sprite = rate_1;
		txt_1.enabled=true;
		txt_2.enabled=false;	
		GameObject.Find ("text_intro").GetComponent<Text> ().enabled=false;
		GameObject.Find ("text_enter").GetComponent<Text> ().enabled=false;
		GameObject.Find ("InputField").GetComponent<InputField> ().enabled=false;
		GameObject.Find ("send").GetComponent<Image> ().enabled=false;
		// Done after the Finds above, for the same reason as in star_45.
		GameObject.Find ("fon_rate").SetActive (false);
		
		stars[0].GetComponent<RectTransform>().anchoredPosition=new Vector2(-170,20);
		stars[1].GetComponent<RectTransform>().anchoredPosition=new Vector2(-85,20);
		stars[2].GetComponent<RectTransform>().anchoredPosition=new Vector2(0,20);
		stars[3].GetComponent<RectTransform>().anchoredPosition=new Vector2(85,20);
		stars[4].GetComponent<RectTransform>().anchoredPosition=new Vector2(170,20);
	}
	
	public void send(){

		Send_audio.Play();
		// Sending waits one second so the send sound plays before the dialog closes; a second tap
		// within that second restarts the wait instead of sending twice.
		CancelInvoke("Send");
		Invoke("Send",1f);	

	}
	
	/// <summary>
	/// Called only by name through Invoke in send, so renaming it silently stops this step.
	/// </summary>
	void Send ()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("Оценка_отправить_сообщение");
        stars[0].GetComponent<RectTransform>().anchoredPosition=new Vector2(-170,20);
		stars[1].GetComponent<RectTransform>().anchoredPosition=new Vector2(-85,20);
		stars[2].GetComponent<RectTransform>().anchoredPosition=new Vector2(0,20);
		stars[3].GetComponent<RectTransform>().anchoredPosition=new Vector2(85,20);
		stars[4].GetComponent<RectTransform>().anchoredPosition=new Vector2(170,20);
		GameObject.Find ("star_1").GetComponent<Image> ().sprite = star_up;
		GameObject.Find ("star_2").GetComponent<Image> ().sprite = star_up;
		GameObject.Find ("star_3").GetComponent<Image> ().sprite = star_up;
		// Only the static is cleared here; the stored value was written when a one-to-three star
		// rating was chosen.
		Initializer.rate_on=false;
		GameObject.Find ("fon_rate").GetComponent<Image> ().sprite = rate_1;	
		txt_1.enabled=true;
		txt_2.enabled=false;	
		GameObject.Find ("send").GetComponent<Image> ().enabled = false;	
		GameObject.Find ("text_intro").GetComponent<Text> ().enabled=false;
		GameObject.Find ("text_enter").GetComponent<Text> ().enabled=false;
		GameObject.Find ("InputField").GetComponent<InputField> ().enabled=false;
		GameObject.Find ("fon_rate").SetActive (false);
        // The confirmation toast goes through the ToastMessageScript on the ADS object and uses
        // the localized "sended" text.
        FindObjectOfType<ADS>().GetComponent<ToastMessageScript>().showToastOnUiThread(Localizator.GetTextValue("sended"));
        
    }
}
