/*
 * Keeps one background sound object across scene loads: the first instance sets Initializer.fon_on
 * and survives, and any later copy destroys itself.
 */
using UnityEngine;

public class fon_sound : MonoBehaviour
{
    void Start()
    {
        if (!Initializer.fon_on)
        {
            Initializer.fon_on = true;
            DontDestroyOnLoad(gameObject);

        }
        else
        {
            Destroy(gameObject);
        }
    }
}
