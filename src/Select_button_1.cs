/*
 * Drives a four-item selection screen. Items 1 and 2 are picked directly. Items 3 and 4 are picked
 * only when their Initializer unlock flag is set; otherwise the ADV offer panel opens, and
 * locked_object records which item the offer is for. Yes plays a rewarded Unity Ads video, and
 * HandleShowResult unlocks the recorded item, saves that to PlayerPrefs and hides its lock image.
 * Each pick sets a single choose flag, bumps and saves rate_counter, and hands "Game_Screen" to
 * the ADS component on the Reclama object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Firebase.Analytics;

public class Select_button_1 : MonoBehaviour
{
    public GameObject ADV;
	private AudioSource click;
	/// <summary>
	/// Item (3 or 4) the offer panel was opened for; any value other than 3, including the default
	/// 0, is handled as item 4 by Yes and HandleShowResult.
	/// </summary>
	private int locked_object;
	/// <summary>
	/// Passed to Advertisement.Initialize in Start when ads are supported and not yet initialized.
	/// </summary>
	public string UnityAdsId = string.Empty;

	/// <summary>
	/// Escape first dismisses the open offer panel; only while the panel is hidden does it act as
	/// Back.
	/// </summary>
	void LateUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (ADV.activeSelf)
			{
				click.Play();
				ADV.SetActive(false);
			}
			else
			{
				OnBack();
			}
		}
	}

	public void object_1()
	{
		FirebaseAnalytics.LogEvent("ВыборКонтента", "Трава", "Элемент_1");
		click.Play();
		// Every pick increments the shared counter and persists it right away under the same key.
		Initializer.rate_counter++;
		PlayerPrefs.SetInt("rate_counter", Initializer.rate_counter);
		// Exactly one choose flag is left true, so later screens see a single selection.
		Initializer.choose_object_1 = true;
		Initializer.choose_object_2 = false;
		Initializer.choose_object_3 = false;
		Initializer.choose_object_4 = false;
        // The target scene name is passed to the ADS component's Show rather than loaded here.
        GameObject.Find("Reclama").GetComponent<ADS>().Show("Game_Screen");
    }

	public void object_2()
	{
		FirebaseAnalytics.LogEvent("ВыборКонтента", "Трава", "Элемент_2");
		click.Play();
		Initializer.rate_counter++;
		PlayerPrefs.SetInt("rate_counter", Initializer.rate_counter);
		Initializer.choose_object_1 = false;
		Initializer.choose_object_2 = true;
		Initializer.choose_object_3 = false;
		Initializer.choose_object_4 = false;
        GameObject.Find("Reclama").GetComponent<ADS>().Show("Game_Screen");
    }

	public void object_3()
	{
		// The click plays whether or not the item is unlocked.
		click.Play();
		if (Initializer.unlock_object_3)
		{
			FirebaseAnalytics.LogEvent("ВыборКонтента", "Трава", "Элемент_3");
			click.Play();
			Initializer.rate_counter++;
			PlayerPrefs.SetInt("rate_counter", Initializer.rate_counter);
			Initializer.choose_object_1 = false;
			Initializer.choose_object_2 = false;
			Initializer.choose_object_3 = true;
			Initializer.choose_object_4 = false;
            GameObject.Find("Reclama").GetComponent<ADS>().Show("Game_Screen");
        }
		else
		{
			// Remember the item for the reward callback, then open the offer panel.
			locked_object = 3;
			ADV.SetActive(true);
		}
	}

	public void object_4()
	{
		click.Play();
		if (Initializer.unlock_object_4)
		{
			FirebaseAnalytics.LogEvent("ВыборКонтента", "Трава", "Элемент_4");
			click.Play();
			Initializer.rate_counter++;
			PlayerPrefs.SetInt("rate_counter", Initializer.rate_counter);
			Initializer.choose_object_1 = false;
			Initializer.choose_object_2 = false;
			Initializer.choose_object_3 = false;
			Initializer.choose_object_4 = true;
            GameObject.Find("Reclama").GetComponent<ADS>().Show("Game_Screen");
        }
		else
		{
			locked_object = 4;
			ADV.SetActive(true);
		}
	}
	public void Yes()
	{
		click.Play();
		// Readiness is checked for the rewardedVideo placement; when it is not ready, a toast with
		// the localized connecting_no_load text is shown instead.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			FirebaseAnalytics.LogEvent("btn_ADV_yes(Selection_Screen)");
			if (locked_object == 3)
			{
				FirebaseAnalytics.LogEvent("Видеореклама", "Старт", "Элемент_3");
			}
			else
			{
				FirebaseAnalytics.LogEvent("Видеореклама", "Старт", "Элемент_4");
			}
			// HandleShowResult receives the outcome and reads locked_object at that point.
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show(options);
		}
		else
		{
            GameObject.Find("Reclama").GetComponent<ToastMessageScript>().showToastOnUiThread(Localizator.GetTextValue("connecting_no_load"));
        }
	}

	public void No()
	{
		FirebaseAnalytics.LogEvent("btn_ADV_no(Selection_Screen)");
		click.Play();
		ADV.SetActive(false);
	}

	public void OnBack()
	{
		click.Play();
		FirebaseAnalytics.LogEvent("btn_back(Selection_Screen)");
        GameObject.Find("Reclama").GetComponent<ADS>().ShowBack("Start_Screen");
    }

	// Use this for initialization
	void Start()
	{
		// Initialize Unity Ads once, skipping unsupported platforms; the false argument turns test
		// mode off.
		if (Advertisement.isSupported && !Advertisement.isInitialized)
		{
			Advertisement.Initialize(UnityAdsId, false);
		}
		// click is assigned only here, so every handler depends on Start having run.
		click = GameObject.Find("Reclama").GetComponent<AudioSource>();
		// Hide the lock overlays of items already unlocked.
		if (Initializer.unlock_object_3)
			GameObject.Find("lock_3").GetComponent<Image>().enabled = false;
		if (Initializer.unlock_object_4)
			GameObject.Find("lock_4").GetComponent<Image>().enabled = false;
	}

	/// <summary>
	/// Finished and Skipped both grant the unlock and close the panel; Failed only logs and leaves
	/// the panel open.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				Debug.Log("The ad was successfully shown.");
				if (locked_object == 3)
				{
					FirebaseAnalytics.LogEvent("Видеореклама", "Финиш", "Элемент_3");
					Initializer.unlock_object_3 = true;
					// Saved as the bool's string form, "True".
					PlayerPrefs.SetString("unlock_object_3", Initializer.unlock_object_3.ToString());
					GameObject.Find("lock_3").GetComponent<Image>().enabled = false;
				}
				else
				{
					FirebaseAnalytics.LogEvent("Видеореклама", "Финиш", "Элемент_4");
					Initializer.unlock_object_4 = true;
					PlayerPrefs.SetString("unlock_object_4", Initializer.unlock_object_4.ToString());
					GameObject.Find("lock_4").GetComponent<Image>().enabled = false;
				}
				ADV.SetActive(false);
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				if (locked_object == 3)
				{
					FirebaseAnalytics.LogEvent("Видеореклама", "Пропуск", "Элемент_3");
					Initializer.unlock_object_3 = true;
					PlayerPrefs.SetString("unlock_object_3", Initializer.unlock_object_3.ToString());
					GameObject.Find("lock_3").GetComponent<Image>().enabled = false;
				}
				else
				{
					FirebaseAnalytics.LogEvent("Видеореклама", "Пропуск", "Элемент_4");
					Initializer.unlock_object_4 = true;
					PlayerPrefs.SetString("unlock_object_4", Initializer.unlock_object_4.ToString());
					GameObject.Find("lock_4").GetComponent<Image>().enabled = false;
				}
				ADV.SetActive(false);
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				break;
		}
	}
}
