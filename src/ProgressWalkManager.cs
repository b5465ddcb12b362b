/*
 * Moves a character along a row of reward icons, reveals footprints behind it and tweens the
 * scrolling content. OnEnable caches the Animator and the child EventRewardIcon components, then
 * calls LevelChanged. LevelChanged reads the event level from EventController and marks earlier
 * icons complete. Below level 17 it scrolls toward the current icon and walks the character there
 * if the event sub-panel is showing; otherwise it slides the content to the track's end through
 * AfterLock. A footprint coroutine runs until StopWalkingAnim or a newer LevelChanged call stops
 * it.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class ProgressWalkManager : Singleton<ProgressWalkManager>
{
    [SerializeField]
    private Image[] footprints;


    /// <summary>
    /// The character.
    /// </summary>
    [SerializeField]
    private RectTransform character;

    [SerializeField]
    private RectTransform _contentRect;

    [SerializeField]
    private RectTransform _maskRect;

    private EventRewardIcon[] _rewardIcons;

    /// <summary>
    /// Event level clamped to a valid icon index. It is written by LevelChanged and read by the
    /// delayed coroutines, which use whatever value is current when they resume.
    /// </summary>
    private int currentLevel = 0;

    private Animator characterAnim;

    /// <summary>
    /// Handle of the running footprint loop, kept so the loop can be stopped before another starts.
    /// </summary>
    private Coroutine stepsRoutine;

    private void OnEnable()
    {
        // Both caches are filled before LevelChanged uses them. Icons come back in hierarchy
        // order, and index i stands for event level i.
        characterAnim = character.GetComponent<Animator>();
        _rewardIcons = this.GetComponentsInChildren<EventRewardIcon>();

        LevelChanged();
    }

    /// <summary>
    /// Stops the walking animation. Coroutine.
    /// </summary>
    /// <returns>Null (yield), introducing a new frame.</returns>
    IEnumerator StopWalkingAnim()
    {
        yield return new WaitForSeconds(2);
        characterAnim.SetBool("Walking", false);
        // Stops the footprint loop started by the latest LevelChanged call.
        if (stepsRoutine != null) StopCoroutine(stepsRoutine);
    }

    IEnumerator UpdateStepsDuringWalk()
    {
        while (true)
        {
            foreach (var footprint in footprints)
            {
                // A footprint shows once its x is at most 15 units past the character's x, so a
                // character at 100 reveals footprints up to x 115.
                footprint.enabled = footprint.GetComponent<RectTransform>().anchoredPosition.x <= character.anchoredPosition.x + 15;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// After Lock routine.
    /// </summary>
    /// <returns>Null (yield), introducing a new frame.</returns>
    IEnumerator AfterLock()
    {
        yield return new WaitForSeconds(1);
        characterAnim.SetBool("Walking", true);
        // The index is clamped to 0..MaxEventLevel - 2, so with a maximum of 20 and a level of 19
        // the character walks to icon 18.
        DOTween.To(() => (Vector3)character.anchoredPosition, x => character.anchoredPosition = x, new Vector3(_rewardIcons[Mathf.Clamp(currentLevel, 0, Singleton<EventController>.Instance.MaxEventLevel - 2)].GetComponent<RectTransform>().anchoredPosition.x, 0.2685f), 1);
        yield return new WaitForSeconds(1);
        characterAnim.SetBool("Walking", false);

    }



    /// <summary>
    /// Translates 2D point to UI local position.
    /// </summary>
    /// <param name="pos">Position to convert.</param>
    /// <returns>A value for pos converted to UI local position.</returns>
    Vector2 PointToLocal(Vector2 pos)
    {
        return this.transform.InverseTransformPoint(pos);
    }

    /// <summary>
    /// Called when the level changes.
    /// Moves characters.
    /// </summary>
    public void LevelChanged()
    {
        // Keeps the level a valid index, so with a maximum of 20 a level of 25 becomes 19 and a
        // negative level becomes 0.
        currentLevel = Mathf.Clamp(Singleton<EventController>.Instance.EventLevel, 0, Singleton<EventController>.Instance.MaxEventLevel - 1);

        for(int i = 0; i < _rewardIcons.Length; i++)
        {
            // Icons before the current level are shown complete; the current icon is not.
            _rewardIcons[i].SetComplete(i < currentLevel);
        }

       

        // Walking starts only if the character is more than 0.01 world units from the current icon
        // and the level is below 18.
        if (Vector2.Distance(character.position, _rewardIcons[Mathf.Clamp(currentLevel, 0, Singleton<EventController>.Instance.MaxEventLevel - 1)].transform.position) > 0.01f && currentLevel < 18)
        {
            characterAnim.SetBool("Walking", true);
        }

        // Levels below 17 scroll toward the current icon; higher levels take the end-of-track
        // branch.
        if (currentLevel < 17)
        {
            Debug.Log("Content: " + _contentRect.localPosition.x);
            Debug.Log("Icon: " + PointToLocal(_rewardIcons[currentLevel].transform.position).x);
            // Gap between this object's local x and the icon's x in this object's space; the
            // content is shifted by this amount.
            float dist = this.transform.localPosition.x - PointToLocal(_rewardIcons[currentLevel].transform.position).x;
            Debug.Log("Dist: " + dist);
            Debug.Log("Lerp Target: " + (_contentRect.localPosition.x + dist));

            DOTween.To(() => (Vector2)_contentRect.transform.localPosition, x => _contentRect.transform.localPosition = x, new Vector2(_contentRect.localPosition.x + dist, _contentRect.localPosition.y), 1f);


            // The character walks only while the event sub-panel in QuestPanel is active.
            // Otherwise the content still scrolls, and a Walking flag set above stays on.
            if (Singleton<PanelManager>.Instance.GetPanel<QuestPanel>().GetPanel<EventSubPanel>().isActiveAndEnabled)
            {
                StartCoroutine(MoveFinal());
                StartCoroutine(StopWalkingAnim());
            }

        }
        else
        {
            // Snaps the content to the mask, then slides it by half the width difference.
            // currentLevel is at least 17 here, so direction is -1, and a mask 800 wide with
            // content 2000 wide moves it 600 units left.
            _contentRect.anchoredPosition = _maskRect.anchoredPosition;
            float direction = currentLevel > 7 ? -1 : 1;
            Vector2 targetPos = new Vector2(_contentRect.anchoredPosition.x + direction * Mathf.Abs((_maskRect.rect.width / 2) - (_contentRect.rect.width / 2)), _contentRect.anchoredPosition.y);
            DOTween.To(() => _contentRect.anchoredPosition, x => _contentRect.anchoredPosition = x, targetPos, 1);


            StartCoroutine(AfterLock());
        }
        // A new footprint loop replaces the one started by an earlier call.
        if (stepsRoutine != null) StopCoroutine(stepsRoutine);
        stepsRoutine = StartCoroutine(UpdateStepsDuringWalk());

    }

    /// <summary>
    /// Moves the final, move to the end of the reward chain.
    /// </summary>
    /// <returns>The final.</returns>
    IEnumerator MoveFinal()
    {
        yield return new WaitForSeconds(1);
        // currentLevel is already at most MaxEventLevel - 1 from LevelChanged, so this clamp
        // leaves it unchanged.
        RectTransform rect = _rewardIcons[Mathf.Clamp(currentLevel, 0, Singleton<EventController>.Instance.MaxEventLevel)].GetComponent<RectTransform>();
        Vector3 reward_position = rect.position;
        // Moves only along world x and keeps the character's current y.
        DOTween.To(() => character.position, x => character.position = x, new Vector3(reward_position.x, character.position.y), 1);
    }
}
