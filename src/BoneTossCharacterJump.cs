/*
 * Raises or lowers the character to match the child Animator's "Catching" flag, tweening local Y
 * to the jumping or grounded height over 0.7 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class BoneTossCharacterJump : MonoBehaviour
{
    [SerializeField]
    private float groundedYPos = 0f;

    [SerializeField]
    private float jumpingYPos;

    [SerializeField]
    private Ease groundingEaseType;

    private bool shouldBeInAir = false;
    private bool wasInAir = false;
    private Animator _animator;

	private void Start()
	{
		_animator = GetComponentInChildren<Animator>();
	}

	private void Update()
	{
		wasInAir = shouldBeInAir;
		shouldBeInAir = _animator.GetBool("Catching");

		// Only a change in the flag since last frame starts a tween, so a held state does not
		// restart the motion every frame.
		if (wasInAir == shouldBeInAir)
		{
			return;
		}

		// A running tween is stopped first so a reversed jump does not fight it.
		transform.DOKill();

		Tween tweener = transform.DOLocalMoveY(
			shouldBeInAir ? jumpingYPos : groundedYPos,
			0.7f);

		tweener.SetEase(
			shouldBeInAir ? Ease.InOutQuad : groundingEaseType);

		tweener.Play();
	}
}
