/*
 * Fetches one house ad in two chained coroutine steps: first its JSON description, then its image.
 * The results are stored in NorvaRixAd, and success or failure is reported through the static
 * Listener. IsLoaded turns true only after the image has arrived. Show then puts the ad canvas
 * prefab on screen.
 */
using UnityEngine;
using System.Collections;

public class NorvaRixAds : MonoBehaviour {

	private static GameObject prefab = null;

	private static bool isLoaded = false;
	public static bool IsLoaded { get { return isLoaded; } }

	private static INorvaRixAdsListener listener = null;
	public static INorvaRixAdsListener Listener { get { return listener; } set { listener = value; } }

	// Use this for initialization
	void Start () {
		prefab = Resources.Load("NorvaRixAdsPrefabs/NorvaRixAdsCanvas") as GameObject;
	}

	/// <summary>
	/// A static class cannot run coroutines, so the caller's MonoBehaviour hosts them. They stop if
	/// that object is destroyed.
	/// </summary>
	public static void LoadAd(string key, MonoBehaviour context) {
		context.StartCoroutine(_LoadAd(key, context));
	}

	public static void Show() {
		// Loads the prefab on demand when Start has not run, for example when the scene has no
		// NorvaRixAds component.
		if (prefab == null) {
			prefab = Resources.Load("NorvaRixAdsPrefabs/NorvaRixAdsCanvas") as GameObject;
		}
		GameObject.Instantiate(prefab);
	}

	public static IEnumerator _LoadAd(string key, MonoBehaviour ctx) {
		// A Russian system language selects the "/rus/" path segment; any other language selects
		// "/eng/".
		string loc = Application.systemLanguage == SystemLanguage.Russian ? "/rus/" : "/eng/";
		string url = "http://www.norvarix.me/api/games/" + key + loc;
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null) {
			Debug.Log(www.text);
			SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(www.text);
			// A body that does not parse ends with onFail and leaves IsLoaded unchanged.
			if (node == null) {
				if (listener != null) {
					listener.onFail();
				}
				yield break;
			}
			NorvaRixAd.Name = node["caption"];
			NorvaRixAd.ImageURL = node["image"];
			NorvaRixAd.GameURL = node["url"];
			NorvaRixAd.Key = key;
			ctx.StartCoroutine(LoadImage());
	    } else { 
	      	Debug.Log("WWW Error: " + www.error);
			isLoaded = false;
			if (listener != null) {
					listener.onFail();
			}
		}
	}

	private static IEnumerator LoadImage() {
		string url = NorvaRixAd.ImageURL;
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null) {
			Debug.Log(www.text);
			// A pivot of (0,0) anchors the sprite at its bottom-left corner.
			NorvaRixAd.sprite = Sprite.Create(www.texture, new Rect(0,0,www.texture.width, www.texture.height), new Vector2(0,0));
			isLoaded = true;
			if (listener != null) {
				listener.onLoad();
			}
		} else {
			Debug.Log("WWW Error: " + www.error);
			isLoaded = false;
			if (listener != null) {
				listener.onFail();
			}
		}
	}
}
