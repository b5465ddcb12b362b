using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Callarix.Hub;

public class OverworldCameraRayCaster : Singleton<OverworldCameraRayCaster>
{
    [SerializeField]
    public HubInteractableOverworld[] overworldLocations;

    private bool lockCameraPanning;
    private int backgroundLayer;
    private Vector3 currentWorldPosition;
    private Vector3 cameraOffset;

    private void Start()
    {
        lockCameraPanning = false;

        // NameToLayer returns an index, so the raycast mask is built as 1 << index.
        backgroundLayer = LayerMask.NameToLayer("Background");

        if (GetCameraPosition(out currentWorldPosition))
        {
            // The offset between the camera and the ground point it looks at is kept, so later
            // moves keep the same view angle.
            cameraOffset = transform.position - currentWorldPosition;
        }
    }

    // since the camera position changes, we need to update from raycast every frame
    private void Update()
    {
        // If the ray misses the background, the interactables keep their last camera location.
        if (GetCameraPosition(out currentWorldPosition))
        {
            foreach (HubInteractableOverworld interactable in overworldLocations)
                interactable.SetCameraLocation(currentWorldPosition);
        }
    }

    // This function get where the camera is looking
    private bool GetCameraPosition(out Vector3 worldPosition)
    {
        worldPosition = new Vector3();

        RaycastHit hit;

        // The ray is 500 units long and only hits the Background layer.
        if(Physics.Raycast(transform.position, transform.forward, out hit, 500, 1 << backgroundLayer))
        {
            worldPosition = hit.point;

            return true;
        }

        return false;
    }

    public bool IsPanningLocked
    {
        get
        {
            return lockCameraPanning;
        }
    }

    /// <summary>
    /// Disables the camera panning so the user can't pan around in the tutorial
    /// </summary>
    public void DisableCameraPanning(bool disable)
    {
        lockCameraPanning = disable;
    }

    /// <summary>
    /// Moves the camera to the passed location
    /// </summary>
    /// <param name="street"></param>
    public void MoveToStreet(Scenes street)
    {
        Transform location = GetStreetLocationInOverworld(street);

        if (location != null)
        {
            Vector3 locationPosition = location.position + cameraOffset;
            // The height is kept so only the horizontal position changes.
            locationPosition.y = transform.position.y;
            transform.position = locationPosition;
        }
    }

    /// <summary>
    /// Panes the camera to street and opens the game
    /// </summary>
    /// <param name="street"></param>
    public void PanToStreetAndOpen(Scenes street, TweenCallback callback = null)
    {
        // The callback argument is ignored; when the pan ends, the street loads instead.
        PanToStreet(street, () => { LoadGameOnAfterScroll(street); });
    }

    /// <summary>
    /// Panes the camera to street
    /// </summary>
    /// <param name="street"></param>
    public void PanToStreet(Scenes street, TweenCallback callback = null)
    {
        // A pan in progress, or a tutorial lock, makes this call do nothing.
        if (lockCameraPanning == true)
        {
            return;
        }

        // The lock is released when the pan ends.
        lockCameraPanning = true;

        Transform location = GetStreetLocationInOverworld(street);
        // An unknown street returns null, which throws here, unlike MoveToStreet.
        Vector3 locationPosition = location.position + cameraOffset;
        locationPosition.y = transform.position.y;

        Singleton<MasterController>.Instance.LockUI((IEnumerable<Object>)null);

        // Speed-based at 20 units per second, so the duration grows with distance; OutBack
        // overshoots and settles.
        transform.DOMove(locationPosition, 20f).SetSpeedBased().SetEase(Ease.OutBack).OnComplete(() => {
            lockCameraPanning = false;
            Singleton<MasterController>.Instance.UnlockUI();
            if (callback != null)
                callback();
        });
    }

    /// <summary>
    /// Panes the camera to the passed position and holds it there even if there is not a street
    /// </summary>
    /// <param name="position"></param>
    public void PanToPosition(Vector3 position, TweenCallback callback = null)
    {
        if (lockCameraPanning == true)
        {
            return;
        }

        lockCameraPanning = true;

        Vector3 locationPosition = position + cameraOffset;
        locationPosition.y = transform.position.y;

        Singleton<MasterController>.Instance.LockUI((IEnumerable<Object>)null);

        transform.DOMove(locationPosition, 20f)
            .SetSpeedBased()
            .SetEase(Ease.OutBack)
            .OnComplete(() =>
        {
            Singleton<MasterController>.Instance.UnlockUI();
            if (callback != null)
                callback();
        });
    }

    private void LoadGameOnAfterScroll(Scenes game)
    {
        StartCoroutine(LoadGameOnAfterScrollIE(game));
    }

    /// <summary>
    /// After the camera has scrolled load the next game
    /// </summary>
    /// <returns></returns>
    private IEnumerator LoadGameOnAfterScrollIE(Scenes game)
    {
        // The one second pause lets the OutBack overshoot settle before the street loads.
        yield return new WaitForSeconds(1f);

        Singleton<MasterController>.Instance.LoadStreet(game);
    }

    /// <summary>
    /// returns the transform of the overworld location associated with the street
    /// </summary>
    /// <param name="street"></param>
    private Transform GetStreetLocationInOverworld(Scenes street)
    {
        Transform result = null;

        foreach (HubInteractableOverworld overworldLocation in overworldLocations)
        {
            if (overworldLocation.Street == street)
            {
                result = overworldLocation.gameObject.transform;
                // The first location matching the street is used.
                break;
            }
        }

        if (result == null)
        {
            Debug.LogError("Unable to find street for " + street);
            return null;
        }

        return result;
    }
}
