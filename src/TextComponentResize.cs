/*
 * Whenever it is enabled or CallResize runs, sets the Content height to the text's preferred
 * height and moves the rect down by half that height. For example, a preferred height of 800 gives
 * a height of 800 and a Y of −400.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextComponentResize : MonoBehaviour
{

    [SerializeField]
    private Text TextComponent;

    [SerializeField]
    private RectTransform Content;

    private float coeff = 1f;

    void OnEnable()
    {
        CallResize();
    }

    public void CallResize()
    {
        if (TextComponent != null)
        {
            Content.sizeDelta = new Vector2(Content.sizeDelta.x, TextComponent.preferredHeight);

            Content.anchoredPosition = new Vector2(Content.anchoredPosition.x, -TextComponent.preferredHeight / 2);
        }
    }

}
