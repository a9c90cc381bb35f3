/*
 * Drives the house-ad canvas once it is instantiated. On Start it fills the image and caption from
 * NorvaRixAd. On close or download it notifies NorvaRixAds.Listener and destroys the canvas;
 * download also opens the game link and reports the click.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NorvaRixAdsScheduler : MonoBehaviour {

// Use this for initialization

	void Start () {
		transform.Find("Panel/BodyPanel/Image").GetComponent<Image>().sprite = NorvaRixAd.sprite;
		transform.Find("Panel/BodyPanel/Header/headerText").GetComponent<Text>().text = NorvaRixAd.Name;
		if (Application.systemLanguage == SystemLanguage.Russian) {
			transform.Find("Panel/BodyPanel/GoBtn/Text").GetComponent<Text>().text = "Скачать";
		}
	}

	public void onClose() {
		Destroy(this.gameObject);
		if (NorvaRixAds.Listener != null) {
			NorvaRixAds.Listener.onClose();
		}
	}

	/// <summary>
	/// Download counts as a close too, so the listener continues the game flow just as it does for
	/// onClose.
	/// </summary>
	public void onDownload() {
		if (NorvaRixAds.Listener != null) {
			NorvaRixAds.Listener.onClose();
		}
		StartCoroutine(sendClick());
		Application.OpenURL(NorvaRixAd.GameURL);
		Destroy(this.gameObject);
	}

	public static IEnumerator sendClick() {
		string url = "http://www.norvarix.me/api/games/" + NorvaRixAd.Key + "/click/";
		WWW www = new WWW(url);
		yield return www;
		// A failed click report is only logged.
		if (!string.IsNullOrEmpty(www.error)) { 
	      	Debug.Log("WWW Error: " + www.error);
		}
	}
}
