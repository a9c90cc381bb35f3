/*
 * Activates the privacy window on Awake; the window's own OnEnable then hides it again if the
 * policy was already accepted.
 */
using UnityEngine;

public class PrivacyWindowControl : MonoBehaviour
{
    [SerializeField]
    private GameObject PrivacyWindow;

    private void Awake()
    {
        PrivacyWindow.SetActive(true);
    }
}
