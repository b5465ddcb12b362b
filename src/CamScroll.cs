/*
 * Pans this object sideways to follow the first touch and eases it back toward a softer range when
 * the finger is lifted. Finger moves are measured in world space: screen points are projected
 * through the main camera at depth camera z + 4.8, and the change is tripled and subtracted, so
 * the view moves against the finger. lastTouchPosWorld carries the previous frame's point from one
 * frame to the next. HubController's panning lock and SetControl both stop input, and the lock
 * also resets the stored points.
 */
using Callarix.Hub;
using UnityEngine;

public class CamScroll : Singleton<CamScroll>
{

    Vector3 startTouchPos;

    Vector3 lastTouchPosWorld;

    /// <summary>
    /// Hard limits on x while dragging; softMinX and softMaxX are the range the camera settles back
    /// into once released.
    /// </summary>
    [SerializeField] float minX;

    [SerializeField] float softMinX;

    [SerializeField] float maxX;

    [SerializeField] float softMaxX;

    bool startedTouch;

    bool canControl = true;

    Camera camera;

    /// <summary>
    /// Camera.main is cached once here, so a main camera must already exist when this singleton
    /// initializes.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        camera = Camera.main;
        canControl = true;
    }

    private void Update()
    {
        //disable input if overlaid UI needs input (popup etc.)
        if (Callarix.Hub.HubController.Instance.IsCameraPanningLocked)
        {
            //reset so camera doesnt snap
            startTouchPos = transform.position;
            lastTouchPosWorld = transform.position;
            return;
        }


        //register touch position
        if (InputHelper.GetTouches().Count > 0)
        {
            if (canControl)
            {
                if (InputHelper.GetTouches()[0].phase == TouchPhase.Began)
                {
                    startTouchPos = InputHelper.GetTouches()[0].position;
                    lastTouchPosWorld = camera.ScreenToWorldPoint(new Vector3(InputHelper.GetTouches()[0].position.x,
                                                                  InputHelper.GetTouches()[0].position.y,
                                                                  camera.transform.position.z + 4.8f));
                    startedTouch = true;
                }
                if (InputHelper.GetTouches()[0].phase == TouchPhase.Moved)
                {
                    // Covers a drag whose Began frame was not handled. The reference point starts
                    // here, so the first delta is zero instead of a jump from an old point.
                    if (!startedTouch)
                    {
                        startTouchPos = InputHelper.GetTouches()[0].position;
                        lastTouchPosWorld = camera.ScreenToWorldPoint(new Vector3(InputHelper.GetTouches()[0].position.x,
                                                                      InputHelper.GetTouches()[0].position.y,
                                                                      camera.transform.position.z + 4.8f));
                        startedTouch = true;
                    }
                    Vector3 posWorld = camera.ScreenToWorldPoint(new Vector3(InputHelper.GetTouches()[0].position.x,
                                                                  InputHelper.GetTouches()[0].position.y,
                                                                  camera.transform.position.z + 4.8f));
                    // Example: if the finger moves 0.5 world units right, delta is 1.5 and x drops
                    // by 1.5, then x is clamped into [minX, maxX].
                    float delta = (posWorld.x - lastTouchPosWorld.x) * 3f;


                    if (!HubController.Instance.IsCameraPanningLocked)
                    {
                        //and apply position to the camera
                        transform.position = new Vector3(Mathf.Clamp(transform.position.x - delta, minX, maxX), transform.position.y, transform.position.z);
                    }


                }
                if (InputHelper.GetTouches()[0].phase == TouchPhase.Ended)

                {
                    startedTouch = false;
                }

                // Refreshed on every touched frame, whatever the phase, so each Moved delta covers
                // only one frame and does not add up from the touch start.
                lastTouchPosWorld = camera.ScreenToWorldPoint(new Vector3(InputHelper.GetTouches()[0].position.x,
                                                                  InputHelper.GetTouches()[0].position.y,
                                                                  camera.transform.position.z + 4.8f));
            }

        }
        else //update camera back to center
        {
            // Targets x clamped to the soft range, so a camera already inside it stays put. At 60
            // fps the factor is about 0.083, closing roughly 8% of the gap to the nearest soft
            // bound each frame.
            transform.position = Vector3.Lerp(transform.position , new Vector3(Mathf.Clamp(transform.position.x, softMinX, softMaxX), transform.position.y, transform.position.z),
                                              Time.deltaTime * 5f);
        }

    }

    /// <summary>
    /// When false, touches are skipped entirely, but with a finger down the ease-back branch does
    /// not run either, so the camera holds still.
    /// </summary>
    public void SetControl(bool control)
    {
        canControl = control;
    }

    /// <summary>
    /// Jumps x straight to minX with no easing, keeping y and z.
    /// </summary>
    public void SnapToRightBounds()
    {
        transform.position = new Vector3(minX, transform.position.y, transform.position.z);

    }
}
