/*
 * Shows a miss marker: the sprite goes transparent at once, then rises two units over 1.5 seconds
 * while fading in over 0.2 seconds, and fades out again after 0.3 seconds.
 */
using System.Collections;
using UnityEngine;

public class MissCross : MonoBehaviour
{
	[SerializeField] private SpriteRenderer sprite;
	
	void Start()
	{
        StartCoroutine(TweenRoutine());
	}
	private IEnumerator TweenRoutine()
    {
        iTween.ColorTo(gameObject, new Color(1, 1, 1, 0), 0);
        yield return 0;

        iTween.MoveBy(gameObject, new Vector3(0f, 2f, 0f), 1.5f);
        iTween.ColorTo(gameObject, new Color(1, 1, 1, 1), 0.2f);
        yield return new WaitForSeconds(0.3f);
        iTween.ColorTo(gameObject, new Color(1, 1, 1, 0), 0.2f);
    }
	void Update()
	{
		
	}
}
