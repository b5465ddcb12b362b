/*
 * Holds an increment flag and a target tutorial step index, both set in the Inspector.
 */
using UnityEngine;

public class TutorialStepProxy : MonoBehaviour
{
	[SerializeField]
	private bool Increment;

	[Tooltip("If Increment is not true, which step should be jumped to.")]
	[SerializeField]
	private int TutorialStepToTrigger;

	private void OnEnable()
	{
	}
}
