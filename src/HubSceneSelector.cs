/*
 * Makes sure a MasterController exists, then has it load the second hub stage, choosing the
 * Christmas or standard scene name.
 */
using UnityEngine;

public class HubSceneSelector : MonoBehaviour 
{
	[SerializeField]
	private bool isChristmasBuild;
	[SerializeField]
	private string christmasSceneName;
	[SerializeField]
	private string standardSceneName;
	[SerializeField]
	private GameObject masterControllerPrefab;

	/// <summary>
	/// Awake runs before this object's Start, so MasterController.Instance can be used there; a new
	/// controller is instantiated only if none is found.
	/// </summary>
	void Awake()
	{
		if (FindObjectOfType<MasterController>() == null) {
			Instantiate(masterControllerPrefab);
		}
	}

	void Start()
	{
        if (IsItChristmasTime())
        {
            Debug.Log("LOAD STAGE 2");
            MasterController.Instance.LoadHubStageTwo(christmasSceneName);
        }
        else
        {
            MasterController.Instance.LoadHubStageTwo(standardSceneName);
        }
		
	}

	/// <summary>
	/// Returns false, so Start loads standardSceneName.
	/// </summary>
	public bool IsItChristmasTime()
	{
		return false;
	}
}
