/*
 * A repeating lightning flash. After a random wait between the minimum and maximum intervals, the
 * bolt moves to a random x between minX and maxX and shows for lightningDuration before hiding.
 * Thunder plays thunderDelay seconds after each flash.
 */
using UnityEngine;
using TorvaRa;
using System.Collections;

public class HubLightning : MonoBehaviour {
	#region Inspector fields
	[SerializeField]
	GameObject lightning;
	[SerializeField]
	float lightningDuration;
	[SerializeField]
	float minTimeBetweenStrikes;
	[SerializeField]
	float maxTimeBetweenStrikes;

	[SerializeField]
	AudioClip thunderSound;
	[SerializeField]
	float thunderDelay;

	[SerializeField]
	float minX;
	[SerializeField]
	float maxX;
	#endregion

	#region Mono behaviour lifetime
	private void OnEnable() {
        StartCoroutine(LightningRoutine());
	}

    private IEnumerator LightningRoutine()
    {
        lightning.gameObject.SetActive(false);
        yield return new WaitForSeconds(Random.Range(minTimeBetweenStrikes, maxTimeBetweenStrikes));

        transform.position = new Vector3(Random.Range(minX, maxX), transform.position.y, transform.position.z);
        lightning.gameObject.SetActive(true);

        StartCoroutine(PlayThunder());

        yield return new WaitForSeconds(lightningDuration);
        lightning.gameObject.SetActive(false);
        // Each cycle starts a new coroutine for the next one. Deactivating the GameObject stops
        // the loop, and OnEnable starts it again.
        StartCoroutine(LightningRoutine());
    }
    #endregion
    #region Play Thunder
    private IEnumerator PlayThunder()
    {
        yield return new WaitForSeconds(thunderDelay);

        MKAudioManager.Play(thunderSound);
	}
	#endregion
}
