/*
 * Animates one pack dropping out of the vending machine. An image grows while shaking, then is
 * handed to 2D physics under a shared DroppedItems object for two seconds while it spins. After
 * that it is reset and hidden for reuse. VendingController's isDispensing flag stays raised for
 * the whole drop, and the caller's callback runs last.
 */
using TorvaRa;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using VendingMachine;
using DG.Tweening;

public class MiniPackDispenser : MonoBehaviour
{

    public Image static_image;
    public Image dynamic_image;
    /// <summary>
    /// Height of the static image's rect. It is read in Start and used to offset the growing image.
    /// </summary>
    float start_height;

    public MiniPacks miniPack;
    [Range (0f,2f)]
    public float startScale = 0.8f;
    [Range(0f,2f)]
    public float endScale = 1f;
    public float speed = 2f;

    // Use this for initialization
    void Start()
    {
        static_image.rectTransform.localScale = new Vector3(startScale, startScale);
        dynamic_image.GetComponent<Rigidbody2D>().simulated = false;
        dynamic_image.rectTransform.localScale = new Vector3(startScale, startScale);
        dynamic_image.gameObject.SetActive(false);
        start_height = static_image.rectTransform.rect.height;
    }

    public void DropItem(System.Action callback)
    {
        StartCoroutine(DropItemIE(callback));
    }

    IEnumerator DropItemIE(System.Action callback)
    {
        Singleton<VendingController>.Instance.isDispensing = true;
        float scale = startScale;
        dynamic_image.gameObject.SetActive(true);
        // The shake lasts for about the number of seconds the growth loop will take.
        dynamic_image.rectTransform.DOShakeRotation((endScale - startScale) / speed, new Vector3(0f, 0f, 10f), 1, 90, true);
        // Scale rises by speed per second, so going from 0.8 to 1 at speed 2 takes about 0.1 s. If
        // endScale is not above startScale, the loop is skipped.
        while (scale < endScale)
        {

            dynamic_image.rectTransform.localScale = new Vector2(scale, scale);
            // The image starts below its rest point and rises as it grows. With a height of 100
            // and a scale of 0.8 it sits at y -6, and it reaches 0 at scale 1.
            dynamic_image.rectTransform.localPosition = new Vector3(0f, -start_height * (1f - scale) * 0.3f);
            scale += speed * Time.deltaTime;
            yield return null;
        }

        // GameObject.Find must find an object named DroppedItems, or reading its transform fails.
        dynamic_image.transform.parent = GameObject.Find("DroppedItems").transform;
        dynamic_image.GetComponent<Rigidbody2D>().simulated = true;
        dynamic_image.rectTransform.DOLocalRotate(dynamic_image.rectTransform.localRotation.eulerAngles + new Vector3(0f,0f,360f), 2f, RotateMode.LocalAxisAdd);
        yield return new WaitForSeconds(2f);
        dynamic_image.GetComponent<Rigidbody2D>().simulated = false;
        dynamic_image.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        dynamic_image.rectTransform.localScale = new Vector2(startScale, startScale);
        dynamic_image.transform.localPosition = Vector3.zero;
        dynamic_image.gameObject.SetActive(false);
        dynamic_image.transform.parent = transform;
        Singleton<VendingController>.Instance.isDispensing = false;
        callback();

    }
}
