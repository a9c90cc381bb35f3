/*
 * Shows a privacy policy window that fetches its text from a list of endpoints and lets the user
 * accept it once. Init marks loading and refreshes the UI, then either stops when there is no
 * network or starts the download coroutine. On success the coroutine shows the JSON "privacy"
 * field. On a request error or a null parse it moves to the next endpoint and retries until the
 * list runs out. CheckConnection starts over from the first endpoint, and a stored acceptance
 * makes OnEnable hide the window unless Test is set.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class PrivacyPolicyApplyWindow : MonoBehaviour
{


    [SerializeField]
    private GameObject Apply;

    [SerializeField]
    private GameObject Policy;

    [SerializeField]
    private GameObject Check;

    [SerializeField]
    private Text PolicyText;

    [SerializeField]
    private RectTransform Window;

    [SerializeField]
    private RectTransform Content;

    [SerializeField]
    private Text PolicyEnterText;

    [SerializeField]
    private Button PolicyEnterTextButton;

    [SerializeField]
    private Button ApplyButton;

    [SerializeField]
    private string NorvarixKey = "YOUR_PRIVACY_KEY";

    private string PolicyTextReceived = string.Empty;

    /// <summary>
    /// The PlayerPrefs key holds 1 once the policy is accepted; if the key is absent or holds any
    /// other value, the window shows.
    /// </summary>
    private string PrefsKey = "PrivacyPolicyApplyWindow.Appear";

    public float FontCoefficient = 2;

    public bool EnableWindowScaling;

    [Header("If EnableWindowScaling true")]
    [SerializeField]
    private float ChangedSizeH;

    [SerializeField]
    private float WindowY;


    /// <summary>
    /// Together with isPolicyLoading, this picks one of three interface states in
    /// SetInterfaceToCurrentState, and loading takes priority.
    /// </summary>
    private bool isPolicyLoaded = false;

    private bool isPolicyLoading = false;

    /// <summary>
    /// Tracks the consent checkbox by flipping on each CheckBoxChanged call rather than reading the
    /// toggle, so it starts false.
    /// </summary>
    private bool toggleValue;

    public bool Test;

    /// <summary>
    /// Index of the next endpoint in Urls; it advances after each failure, and CheckConnection
    /// resets it to 0 once it is past the end.
    /// </summary>
    private int CurrentUrl = 0;

    private string[] Urls = new string[] {"http://privacy-api.example/api/privacy/",
                                          "http://privacy-text.example/privacy_text.php/"
                                         };

    private void Awake()
    {
        Init();
    }

    void OnEnable()
    {
        if (Test)
        {

        }
        else
        {
            // Runs on every enable, so an accepted policy hides the window even when
            // PrivacyWindowControl activates it.
            if (PlayerPrefs.GetInt(PrefsKey, 0) == 1)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void ApplyPolicy()
    {
        // Saved first, so the acceptance persists whatever the following calls do.
        PlayerPrefs.SetInt(PrefsKey, 1);

        GameObject.FindObjectOfType<ADS>().RequestBanner();

        gameObject.SetActive(false);
    }

    public void CheckConnection()
    {
        // Ignored while a request is running or after the text has loaded, so repeated taps start
        // at most one coroutine.
        if (!isPolicyLoaded && !isPolicyLoading)
        {
            // With two URLs, two failures leave CurrentUrl at 2, and this resets it to 0 so both
            // endpoints are tried again.
            if (CurrentUrl >= Urls.Length)
            {
                CurrentUrl = 0;
            }

            Init();
        }
    }

    public void ChangeWindowSize()
    {
        // Re-centres the anchors and applies the inspector height and Y offset; it does nothing
        // unless scaling is enabled and Window is assigned.
        if ((EnableWindowScaling) && (Window != null)) {
            Window.anchorMax = new Vector2(0.5f, 0.5f);
            Window.anchorMin = new Vector2(0.5f, 0.5f);
            Window.sizeDelta = new Vector2(Window.sizeDelta.x, ChangedSizeH);
            Window.anchoredPosition = new Vector2(Window.anchoredPosition.x, WindowY);
        }
    }

    private void Init()
    {
        // Set before the reachability test so the UI shows the loading text while the request
        // runs.
        isPolicyLoading = true;

        SetInterfaceToCurrentState();

        // With no network, no request is made and CurrentUrl stays the same, leaving the
        // no-connection state until CheckConnection is called.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            isPolicyLoading = false;

            SetInterfaceToCurrentState();
        }
        else
        {
            LoadPolicyText();
        }
    }


    private void LoadPolicyText()
    {
        Debug.Log("Called");
        StartCoroutine(_LoadPolicyText());
    }

    private System.Collections.IEnumerator _LoadPolicyText()
    {
        // With CurrentUrl 0, the request goes to the first base URL followed by the key and a
        // trailing slash.
        string url = Urls[CurrentUrl] + NorvarixKey + "/";

        WWW www = new WWW(url);

        // Yielding the WWW suspends the coroutine until the download finishes or fails.
        yield return www;

        if (www.error == null)
        {
            JSONNode N = JSON.Parse(www.text);

            Debug.Log(N);

            if (N != null)
            {
                Debug.Log("Smthg Recieved");

                PolicyTextReceived = N["privacy"];

                // If PolicyText is unassigned, both flags stay as they are and no retry starts, so
                // the window remains in its loading state.
                if (PolicyText != null)
                {
                    PolicyText.text = PolicyTextReceived;

                    isPolicyLoaded = true;

                    isPolicyLoading = false;

                    SetInterfaceToCurrentState();
                }
            }
            else
            {
                isPolicyLoading = false;
                SetInterfaceToCurrentState();

                // Failover moves to the next endpoint and retries at once; after the last one
                // nothing retries until CheckConnection is called.
                CurrentUrl++;
                if (CurrentUrl< Urls.Length)
                {
                    Init();
                }
            }
        }
        else
        {
            isPolicyLoading = false;

            SetInterfaceToCurrentState();

            // Uses the same failover as a null parse, and the logged index is the value after it
            // was advanced.
            CurrentUrl++;

            if(CurrentUrl < Urls.Length)
            {
                Init();
            }


            Debug.Log("WWW Error: " + www.error);

            Debug.Log(CurrentUrl);
        }
    }

    /// <summary>
    /// Writes the loaded or not-loaded layout, then overwrites it with the loading layout while a
    /// request is active.
    /// </summary>
    private void SetInterfaceToCurrentState()
    {
        if (isPolicyLoaded)
        {
            PolicyEnterText.text = PrivacyLocalizator.GetTextValue("PrivacyPolicy.PolicyText");

            PolicyEnterTextButton.interactable = true;

            Apply.SetActive(true);

            Check.SetActive(false);

            Policy.SetActive(true);
        }
        else

        {
            PolicyEnterText.text = PrivacyLocalizator.GetTextValue("PrivacyPolicy.LostIntenetConnection");

            PolicyEnterTextButton.interactable = false;

            ApplyButton.interactable = false;

            Apply.SetActive(false);

            Check.SetActive(true);

            Policy.SetActive(false);
        }

        if (isPolicyLoading)
        {
            PolicyEnterText.text = PrivacyLocalizator.GetTextValue("PrivacyPolicy.Loading");

            PolicyEnterTextButton.interactable = false;

            ApplyButton.interactable = false;

            Apply.SetActive(false);

            Check.SetActive(true);

            Policy.SetActive(false);
        }
    }

    public void CheckBoxChanged()
    {
        // Each call flips toggleValue and mirrors it onto the Apply button, so it must run exactly
        // once per checkbox change to stay in step.
        if (toggleValue)
        {
            ApplyButton.interactable = false;
            toggleValue = false;
        }
        else
        {
            ApplyButton.interactable = true;
            toggleValue = true;
        }
    }

}
