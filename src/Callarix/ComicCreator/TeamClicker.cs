using UnityEngine;

namespace Callarix.ComicCreator
{
	/// <summary>
	/// Shows the Callarixs of a team, using this GameObject's name as the team key.
	/// </summary>
	public class TeamClicker : MonoBehaviour
	{
		public void OnClick()
		{
			FindObjectOfType<ComicCreatorController>().ShowCallarixForTeam(name);
		}
	}
}
