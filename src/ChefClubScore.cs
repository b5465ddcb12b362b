/*
 * Floating score text. Each frame it drifts up at verticalSpeed and sideways by randomX, and fades
 * its alpha, and its shadow child's when it is a TextMeshProxyUGUI, by one full unit per fadeTime.
 * It destroys itself after runTime seconds.
 */
using TMPro;
using UnityEngine;

public class ChefClubScore : MonoBehaviour
{
    private TextMeshProUGUI tmpText;
    private float randomX;
    private float verticalSpeed = 1.0f;
    private float fadeTime = 1.0f;
    private float runTime = 2.0f;

    private void Start()
    {
        tmpText = GetComponent<TextMeshProUGUI>();
        // The int overload of Random.Range returns only -1 or 0, so the text drifts left or
        // straight up.
        randomX = UnityEngine.Random.Range(-1, 1);
    }

    private void Update()
    {
        transform.position = new Vector3(transform.position.x + (randomX * Time.deltaTime), transform.position.y + (verticalSpeed * Time.deltaTime), transform.position.z);
        FadeText(tmpText);

        //Shadow
        TextMeshProxyUGUI shadow = tmpText as TextMeshProxyUGUI;
        if (shadow != null && shadow.Child != null)
        {
            FadeText(shadow.Child);
        }

        runTime -= Time.deltaTime;
        if (runTime <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void FadeText(TextMeshProUGUI text)
    {
        Color color = text.color;
        // With fadeTime 1 the alpha reaches 0 after 1 s, then keeps falling until runTime ends at
        // 2 s.
        color.a -= Time.deltaTime / fadeTime;
        text.color = color;
    }
}
