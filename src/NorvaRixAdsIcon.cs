using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The NorvaRix ad as an icon button. It is put under the object that ADS.NameParentForIcon names,
/// anchored and placed by ADS, whenever that object is on screen without one.
/// </summary>
public class NorvaRixAdsIcon : MonoBehaviour {

	public static void LoadAd(string key, ADS context) {
		context.StartCoroutine(_LoadAd(key, context));
	}

	private static IEnumerator _LoadAd(string key, ADS ads) {
		// The icon shows the ad that NorvaRixAds.LoadAd, which ADS starts beside this, puts in NorvaRixAd.
		while (true) {
			GameObject parent = GameObject.Find(ads.NameParentForIcon);
			if (NorvaRixAds.IsLoaded && parent != null && parent.transform.Find("NorvaRixAdsIcon") == null) {
				GameObject icon = new GameObject("NorvaRixAdsIcon", typeof(RectTransform), typeof(Image), typeof(Button), typeof(NorvaRixAdsIcon));
				icon.transform.SetParent(parent.transform, false);
				RectTransform rect = icon.GetComponent<RectTransform>();
				rect.anchorMin = ads.AnchorMin;
				rect.anchorMax = ads.AnchorMax;
				rect.anchoredPosition = new Vector2(ads.BannerPositionX, ads.BannerPositionY);
				icon.GetComponent<Image>().sprite = NorvaRixAd.sprite;
			}
			yield return null;
		}
	}

	public void onClick() {
		StartCoroutine(NorvaRixAdsScheduler.sendClick());
		Application.OpenURL(NorvaRixAd.GameURL);
	}
}
