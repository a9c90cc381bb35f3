/*
 * Holds, in static fields, the house ad last fetched by NorvaRixAds: its key, caption, image and
 * game addresses, and the sprite built from the image. NorvaRixAdsScheduler reads these values to
 * fill the ad canvas.
 */
using UnityEngine;

public static class NorvaRixAd {
	private static string key = null;
	private static string name = null;
	private static string imageURL = null;
	private static string gameURL = null;
	private static Sprite _sprite = null;

	public static string Key { get {return key;} set { key = value; } }
	public static string Name { get {return name;} set { name = value; } }
	public static string ImageURL { get {return imageURL;} set { imageURL = value; } }
	public static string GameURL { get {return gameURL;} set { gameURL = value; } }
	public static Sprite sprite { get {return _sprite;} set { _sprite = value; } }
};
