/*
 * Moves a rolling object along -x each frame while spinning it, until it crosses pointX, where it
 * scores once through the point delegate; coin variants run their own collection instead.
 * HitCharacter switches the object to moving along -z with a tumbling spin, disables scoring and
 * reports through the hit delegate. Non-coin objects are destroyed once they pass minX or minZ.
 * Coins start inactive and deactivate themselves after collection so they can be enabled again.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RollingDonut : MonoBehaviour
{

    [SerializeField]
    float minRollSpeed = 10;
    [SerializeField]
    float maxRollSpeed = 15;
    [SerializeField]
    float minX;
    [SerializeField]
    float minZ;
    [SerializeField]
    float pointX;
    [SerializeField]
    float rotationSpeed = 200;
    [SerializeField]
    GameObject collectParticle;
    /// <summary>
    /// False once the object has hit the character; nothing in this class sets it back to true.
    /// </summary>
    bool canScorePoint = true;
    float randomRollSpeed;
    private bool hasScoredPoint;
    bool paused;
    [SerializeField]
    bool isCoin;
    [SerializeField]
    private IngredientShadowProjector shadowProjector;
    HitDelegate hitDelegate;
    PointDelegate pointDelegate;
    bool collectedCoin;

    public delegate void HitDelegate();
    public delegate void PointDelegate();

    Vector3 originalScale;

    /// <summary>
    /// Records the original scale before a coin disables itself, so OnEnable can undo the
    /// collection tween's shrink to zero.
    /// </summary>
    private void Awake()
    {
        originalScale = transform.localScale;
        if (isCoin)
        {
            gameObject.SetActive(false);
        }
    }

    void Start()
    {
        // The speed is drawn once per instance between minRollSpeed and maxRollSpeed, 10 to 15
        // units per second by default. A re-enabled coin keeps its speed because Start runs only
        // once.
        randomRollSpeed = Random.Range(minRollSpeed, maxRollSpeed);
    }

    /// <summary>
    /// Resets the scoring flag and the scale for reuse and shows the shadow again.
    /// </summary>
    void OnEnable()
    {
        hasScoredPoint = false;
        transform.localScale = originalScale;
        hasScoredPoint = false;
        if (shadowProjector != null)
        {
            shadowProjector.gameObject.SetActive(true);
        }
	}

    void Update()
    {
        if (paused)
        {
            return;
        }
        if (canScorePoint)
        {
            transform.position = transform.position - new Vector3(randomRollSpeed * Time.deltaTime, 0, 0);
            transform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
        }
        else
        {
            transform.position = transform.position - new Vector3(0, 0, randomRollSpeed * Time.deltaTime);
            transform.Rotate(-new Vector3(0, rotationSpeed * Time.deltaTime, rotationSpeed * Time.deltaTime));
        }
        // Scores only when the object passes pointX while still on its original path, and
        // hasScoredPoint limits it to one score. SetPointDelegate must have been called before the
        // object reaches pointX.
        if ((transform.position.x < pointX) && !hasScoredPoint && canScorePoint)
        {
            hasScoredPoint = true;
            if(isCoin){
                CoinHitCharacter();
            }else{
                pointDelegate();
            }
        }
        // Coins skip the bounds checks below and are never destroyed here.
        if(isCoin){
            return;
        }
        if(transform.position.z < minZ){
            Destroy(gameObject);
        }
        if(transform.position.x < minX){
            Destroy(gameObject);
        }
    }

    public void SetPointDelegate(PointDelegate pd){
        pointDelegate = pd;
    }

    public void SetHitDelegate(HitDelegate hd){
        hitDelegate = hd;
    }

    public void HitCharacter(){
        canScorePoint = false;
        if(hitDelegate != null){
            hitDelegate();
        }
    }

    /// <summary>
    /// Scores through pointDelegate and shows the optional collect particle at the coin's pose.
    /// Coins also shrink over 0.5 seconds and hide their shadow. The object deactivates after 2
    /// seconds.
    /// </summary>
    public void CoinHitCharacter(){
        if (collectedCoin)
        {
            return;
        }
        pointDelegate();
        hasScoredPoint = true;
        
        if(collectParticle != null){
            collectParticle.transform.position = transform.position;
            collectParticle.transform.rotation = transform.rotation;
            collectParticle.SetActive(true);
        }
        if (isCoin)
        {
            transform.DOScale(Vector3.zero, 0.5f);
            if (shadowProjector != null)
            {
                shadowProjector.gameObject.SetActive(false);
            }
        }
        StartCoroutine(DelayedCoinDeactivate(2));
    }

    IEnumerator DelayedCoinDeactivate(float seconds){
        yield return new WaitForSeconds(seconds);
        // collectParticle is optional, matching the null check above.
        if(collectParticle != null){
            collectParticle.SetActive(false);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the skinned meshes and removes the shadow at once, then destroys the object half a
    /// second later.
    /// </summary>
    IEnumerator HideThenDestroy(){
        foreach (SkinnedMeshRenderer meshRenderer in gameObject.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            meshRenderer.enabled = false;
        }
        if(shadowProjector != null){
            shadowProjector.RemoveShadowProjector();
        }
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    /// <summary>
    /// Update returns early while paused, so position, rotation and scoring all stop.
    /// </summary>
    public void PauseForTutorial()
    {
        paused = true;
    }

    public void UnPauseForTutorial()
    {
        paused = false;
    }
}
