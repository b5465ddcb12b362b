/*
 * Shows off-screen markers for active pickups on the in-game UI. The controller calls
 * AddSpeechBubble every frame with the active pickups. For each pickup outside the main camera's
 * viewport, the bubble at the same index is placed at the projected point, clamped inside its
 * parent, given the pickup's sprite and rotated outward from the parent's origin. Bubbles for
 * pickups on screen are hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using TorvaRa;

namespace Callarix{
    public class FashionParadeUI : InGameUI{

        [SerializeField]
        GameObject[] speechBubbles;
        [SerializeField]
        Image[] bubbleImages;
        [SerializeField]
        Image[] rotationArrows;
        [SerializeField]
        List<Sprite> sprites;
        Camera uiCamera;
        Camera mainCamera;

        /// <summary>
        /// Set in Awake; Instance falls back to searching the scene when Awake has not set it yet.
        /// </summary>
        private static FashionParadeUI instance;
        public static FashionParadeUI Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<FashionParadeUI>();
                }
                return instance;
            }
        }

        void Awake(){
            instance = this;
            uiCamera = Singleton<PanelManager>.Instance.UICamera;
            mainCamera = Camera.main;
        }

        public void AddSpeechBubble(List<Pickup> pickups)
        {
            if(mainCamera == null){
                mainCamera = Camera.main;
            }
            // Index i of pickups pairs with speechBubbles[i] and bubbleImages[i], so those arrays
            // need at least as many entries as there are active pickups. Bubbles past the end of
            // the list keep their previous state.
            for (int i = 0; i < pickups.Count; i++)
            {
                var pickupPos = pickups[i].transform.position;
                Vector3 viewPos = mainCamera.WorldToViewportPoint(pickupPos);
                // Viewport coordinates run from 0 to 1 across the view, so a pickup strictly
                // inside that range is on screen and needs no marker.
                if(viewPos.x > 0 && viewPos.x < 1 && viewPos.y > 0 && viewPos.y < 1)
                {
                    speechBubbles[i].SetActive(false);
                }
                else
                {
                    if (!speechBubbles[i].activeInHierarchy)
                    {
                        speechBubbles[i].SetActive(true);
                    }
                    // A pickup at exactly height -1 gets no marker even when off screen, although
                    // the rest of the update still runs on the hidden bubble.
                    if(pickupPos.y == -1)
                    {
                        speechBubbles[i].SetActive(false);
                    }
                    
                    if (viewPos.z < 0)
                    {
                        // Points behind the camera project mirrored; reflecting about the viewport
                        // centre points the bubble toward the correct side.
                        viewPos.x = 1f - viewPos.x;
                        viewPos.y = 1f - viewPos.y;
                        viewPos.z *= -1;
                    }

                    Vector2 worldPos;
                    // Converts the viewport point to screen space, then into the bubble parent's
                    // local space through the UI camera.
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(speechBubbles[i].transform.parent.GetComponent<RectTransform>(), mainCamera.ViewportToScreenPoint(viewPos), uiCamera, out worldPos);
                    Rect parentRect = speechBubbles[i].transform.parent.GetComponent<RectTransform>().rect;
                    // Keeps the bubble 178 units inside the parent's horizontal edges and between
                    // -370 and 200 vertically. For example, a projected x of 900 in a rect running
                    // from -540 to 540 becomes 362.
                    worldPos.x = Mathf.Clamp(worldPos.x, parentRect.xMin + 178, parentRect.xMax - 178);
                    worldPos.y = Mathf.Clamp(worldPos.y, -370, 200);
                    speechBubbles[i].transform.GetComponent<RectTransform>().anchoredPosition = worldPos;
                    
                    SetSpeechBubbleImage(speechBubbles[i], pickups[i].ID, i);
                    SetRotation(speechBubbles[i], i);
                }
            }
        }

        /// <summary>
        /// Matches sprites to the pickup's ID by name. With duplicate names the last match wins,
        /// and with no match the image keeps its previous sprite.
        /// </summary>
        void SetSpeechBubbleImage(GameObject bubble, string ID, int index)
        {
            Image bubbleImage = bubbleImages[index];
            foreach (Sprite sprite in sprites)
            {
                if (sprite.name == ID)
                {
                    bubbleImage.sprite = sprite;
                }
            }
        }

        /// <summary>
        /// Turns the bubble along the line from the parent's origin to its anchored position, using
        /// the Atan2 angle from +x plus 90. A bubble at (0, 200) gets 90 + 90 = 180 degrees. The
        /// inner image is then reset to zero world rotation so the sprite stays upright.
        /// </summary>
        void SetRotation(GameObject bubble, int index)
        {
            Vector2 speechPos = bubble.GetComponent<RectTransform>().anchoredPosition;
            Vector2 dir = speechPos - Vector2.zero;
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            bubble.transform.eulerAngles = new Vector3(0, 0, angle + 90);
            bubbleImages[index].transform.eulerAngles = Vector3.zero;
        }
    }
}
