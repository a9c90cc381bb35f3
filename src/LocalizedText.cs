/*
 * At Start, fills this object's Text from Localizator when key is set; setKey applies a new key
 * without changing the key field.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
	public string key;
	void Start()
	{
		if(!key.Equals(string.Empty))
		{
			GetComponent<Text>().text = Localizator.GetTextValue(key);
		}
	}
    public void setKey (string key)
    {
        GetComponent<Text>().text = Localizator.GetTextValue(key);
    }
}
