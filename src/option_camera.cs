/*
 * At Start, scales the canvas by screen height against 1280; a 1920-pixel-tall screen gives a
 * scale of 1.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class option_camera : MonoBehaviour
{
    public CanvasScaler canvas;

    void Start()
    {
        canvas.scaleFactor = Screen.height / 1280f;
    }

    void Update()
    {

    }
}
