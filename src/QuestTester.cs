using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the quest test routine, one run at a time.
/// </summary>
public class QuestTester : MonoBehaviour 
{
	private bool isTesting = false;
	
	private IEnumerator Test()
	{
		// Set before the run and cleared after it so TestQuests ignores taps during a run.
		isTesting = true;

		yield return StartCoroutine(QuestController.Instance.TestQuests());

		isTesting = false;
	}
	
	/// <summary>
	/// Test quests for a number of times
	/// </summary>
	public void TestQuests()
	{
		if (!isTesting)
			StartCoroutine(Test());
	}
}
