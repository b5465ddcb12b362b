/*
 * Animates a tutorial hand image that scales in at a position, moves between positions and shows a
 * brief press by swapping sprites. It starts at zero scale, so nothing shows until ShowHand grows
 * it, and HideHand shrinks it back to zero.
 */
using UnityEngine;
using System.Collections;
public class PetkinsTutorialHand : MonoBehaviour {
    [SerializeField]
    Sprite hand;
    [SerializeField]
    Sprite handPressed;
    private UnityEngine.UI.Image image;
    // Use this for initialization
    void Awake () {
        image = GetComponent<UnityEngine.UI.Image>();
        image.rectTransform.localScale = Vector3.zero;
    }
	
	void Start () {
	
	}
    public void PlayHandPress(Vector3 clickPos, float moveTime=  0,  bool move=false)
    {
        StartCoroutine(PlayHandPressIE(clickPos,moveTime,move));
    }

    /// <summary>
    /// Jumps to the position, then grows to full size over 0.3 seconds.
    /// </summary>
    public void ShowHand(Vector3 position)
    {
        image.rectTransform.position = position;
        Hashtable ht = new Hashtable();
        ht.Add("scale", Vector3.one);
        ht.Add("easeType", iTween.EaseType.easeOutBack);
        ht.Add("time", 0.3f);
        iTween.ScaleTo(this.gameObject, ht);
    }

    public void HideHand()
    {
        Hashtable ht = new Hashtable();
        ht.Add("scale", Vector3.zero);
        ht.Add("easeType", iTween.EaseType.easeOutBack);
        ht.Add("time", 0.3f);
        iTween.ScaleTo(this.gameObject, ht);
    }

    /// <summary>
    /// When moving, the press waits for the move time plus 0.1 seconds; the pressed sprite then
    /// shows for 0.2 seconds.
    /// </summary>
    IEnumerator PlayHandPressIE(Vector3 clickPos, float moveTime=0, bool move = false)
    {
        if (move)
        {
            Hashtable ht2 = new Hashtable();
            ht2.Add("position", clickPos);
            ht2.Add("easeType", iTween.EaseType.easeOutBack);
            ht2.Add("time", moveTime);
            iTween.MoveTo(this.gameObject, ht2);
            yield return new WaitForSeconds(moveTime+0.1f);
        }
        image.sprite = handPressed;
        yield return new WaitForSeconds(0.2f);
        image.sprite = hand;
    }
}
