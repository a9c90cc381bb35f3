/*
 * At Start, sets this object's Image sprite from Localizator when key is non-empty; setKey applies
 * any other key without storing it in the key field.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedSprite : MonoBehaviour
{
    public string key;

    void Start()
    {
        if (!key.Equals(string.Empty))
        {
            GetComponent<Image>().sprite = Localizator.GetSpriteValue(key);
        }
    }

    void Update()
    {
    }

    public void setKey(string key)
    {
        GetComponent<Image>().sprite = Localizator.GetSpriteValue(key);
    }
}
