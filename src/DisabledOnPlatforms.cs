/*
 * Deactivates its whole GameObject in Awake when the running platform equals platformToDisable;
 * only one platform can be chosen.
 */
using UnityEngine;

public class DisabledOnPlatforms : MonoBehaviour {
    public RuntimePlatform platformToDisable;

    void Awake()
    {
        if (Application.platform == platformToDisable)
        {
            this.gameObject.SetActive(false);
        }
    }
}
