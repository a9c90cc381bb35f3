/*
 * Fills its Text from PrivacyLocalizator in Awake when key is non-empty; Awake skips objects that
 * have no Text component, while setKey does not check.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyLocalizedText : MonoBehaviour
{
    public string key;

    void Awake()
    {
        if (!key.Equals(string.Empty))
        {
            string localizedText = PrivacyLocalizator.GetTextValue(key);

            if (GetComponent<Text>() != null) GetComponent<Text>().text = localizedText;
        }
    }

    public void setKey(string key)
    {
        GetComponent<Text>().text = PrivacyLocalizator.GetTextValue(key);
    }
}
