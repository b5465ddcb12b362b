/*
 * Reveals a furniture gift: one icon per furniture ID is laid out in a centred row, and taps then
 * drive a small state machine. The first tap triggers the Open animation, plays the reveal sound
 * and runs the onOpen callback. OpenGiftFinished marks the gift ready, and the next tap closes the
 * panel.
 */
using System;
using TorvaRa;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class FurnitureGiftPanel : Panel
{
    [SerializeField] private AudioClip giftRevealAudio;

    [SerializeField] private Transform imageParent;

    [SerializeField] private GameObject imagePrefab;
    
    private  Action onOpen;
    private Animator animator;
    private GiftState giftState;
    private float padding = 3;

    private enum GiftState
    {
        Unopened,
        Opened,
        ReadyForClose
    }

    private void Start()
    {
        this.animator = GetComponent<Animator>();
    }

    public void ShowGift(Action onOpen, string[] ids)
    {
        this.onOpen = onOpen;
        // Centres the row on imageParent with padding spacing; for three IDs startX is x minus 3,
        // giving icons at x-3, x and x+3.
        float startX = imageParent.position.x - padding * (ids.Length - 1)/2.0f;
        for (int i = 0; i < ids.Length; i++)
        {
            GameObject image = Instantiate(imagePrefab, imageParent);
            image.transform.position = new Vector2(startX + i * padding, imageParent.position.y);
           // Icons load by ID from Resources under FurnitureIcons, with an _icon suffix.
           image.GetComponent<Image>().sprite = Resources.Load<Sprite>("FurnitureIcons/" + ids[i] + "_icon");
        }
        this.Show();
    }
    protected override void OnShow()
    {
        base.OnShow();
        if (this.animator != null)
        {
            this.animator.SetBool("ShowCenter", true);
        }
        this.giftState = GiftState.Unopened;
        

    }

    public void TapPanel()
    {
      
            if (this.animator != null)
            {
                this.animator.SetBool("ShowCenter", true);
            }
            // Taps while the state is Opened do nothing; any unlisted state falls through to
            // Close.
            switch (this.giftState)
            {
                case GiftState.Unopened:
                    this.OpenGift();
                    break;
                case GiftState.Opened:

                    break;
                case GiftState.ReadyForClose:
                default:
                    this.Close();

                    break;
            }
        
        
        
    }

    public void OpenGiftFinished()
    {
        this.giftState = GiftState.ReadyForClose;
    }

    private void OpenGift()
    {
        this.giftState = GiftState.Opened;

        if (this.animator != null)
        {
            this.animator.SetTrigger("Open");
        }

        MKAudioManager.Play(this.giftRevealAudio, false, 1f, -1f, default(Vector3));
        if (onOpen != null)
            onOpen();
    }
}
