/*
 * Shows a floating copy of this UI element's sprite while it is dragged. On release it casts a ray
 * from the main camera through the drop point and invokes trigger when the ray hits the chosen
 * layers.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CupcakeDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField]
    private LayerMask layers;

    public UnityEvent trigger;

    public Image uiImage;

    public void OnBeginDrag(PointerEventData eventData)
    {
        uiImage.gameObject.SetActive(true);
        uiImage.transform.position = eventData.position;
        uiImage.sprite = GetComponent<Image>().sprite;
    }

    public void OnDrag(PointerEventData eventData)
    {
        uiImage.transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        uiImage.gameObject.SetActive(false);
        
        Vector3 start = Camera.main.transform.position;
        // The point at depth 300 only sets the ray's direction; the cast stops at 30 units, so
        // drops over objects farther away don't fire the event.
        Vector3 end = Camera.main.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, 300));
        Vector3 direction = (end - start).normalized;
        if (Physics.Raycast(start, direction, 30f, layers))
        {
            Debug.Log("Hit");
            trigger.Invoke();
        }
    }

	void Start () 
    {
	    
	}

    void Update()
    {

    }
}
