/*
 * Pauses or resumes the game through MasterController.Instance, choosing by its current GamePaused
 * flag.
 */
using UnityEngine;

public class UI_TogglePause : MonoBehaviour
{
	public AnimationClip pauseAnim;

	public void TogglePause()
	{
		if(MasterController.Instance.GamePaused)
		{
			ResumeGame();
		}
		else
		{
			PauseGame();
		}
	}

	public void PauseGame()
	{
		MasterController.Instance.PauseGame();
	}

	public void ResumeGame()
	{
		MasterController.Instance.ResumeGame();
	}
}
