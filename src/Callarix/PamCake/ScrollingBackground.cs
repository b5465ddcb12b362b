/*
 * Places three background pieces from startHeight upward, alternating window and decor prefabs,
 * then once a second destroys those that have fallen below the camera height minus despawnHeight
 * and adds each replacement one spacing above the highest remaining piece. The pieces themselves
 * are not moved here; they pass below the line as the game camera's height rises.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Callarix.PamCake
{
	/// <summary>
	/// Spawns background elements that fade into the white background after falling far enough.
	/// </summary>
	public class ScrollingBackground : MonoBehaviour
	{
		[SerializeField] private GameObject[] decorPrefabs;
		[SerializeField] private GameObject[] windowPrefabs;

		[SerializeField] private float startHeight;
		[SerializeField] private float spawnHeight;
		[SerializeField] private float despawnHeight;
		[SerializeField] private float spacing;

		private bool useWindow = true;
		private List<GameObject> decorations = new List<GameObject>();

		// Unity methods
		void Start()
		{
			// With zero spacing nothing is created and the check loop never starts.
			if (spacing == 0)
				return;

			float height = startHeight;
			// With startHeight 2 and spacing 5 the pieces sit at 2, 7 and 12 as window, decor,
			// window.
			for (var i = 0; i < 3; i++)
			{
				GameObject dObj = null;
				if (useWindow)
				{

					dObj = Instantiate(windowPrefabs[UnityEngine.Random.Range(0, windowPrefabs.Length)], transform.position + new Vector3(0, height), Quaternion.identity);
				}
				else
				{
					dObj = Instantiate(decorPrefabs[UnityEngine.Random.Range(0, decorPrefabs.Length)], transform.position + new Vector3(0, height), Quaternion.identity);
				}
				decorations.Add(dObj);

				useWindow = !useWindow;

				height += spacing;
			}

			StartCoroutine(CheckDecorations());
		}

		private IEnumerator CheckDecorations()
		{
			yield return new WaitForSeconds(1f);

			List<GameObject> destroyList = new List<GameObject>();
			for (var i = 0; i < decorations.Count; i++)
			{
				if (decorations[i].transform.position.y < PamCakeController.Instance.GetHeightForCamera() - despawnHeight)
				{
					destroyList.Add(decorations[i]);
				}
			}

			// Removal happens in a second pass so the list is not changed while being scanned.
			for (var i = 0; i < destroyList.Count; i++)
			{
				decorations.Remove(destroyList[i]);
				Destroy(destroyList[i]);
				CreateNewDecoration();
			}

			// The coroutine reschedules itself, so the check repeats for as long as it keeps
			// running.
			StartCoroutine(CheckDecorations());
		}

        private void CreateNewDecoration()
		{
			// Each removal is followed at once by an addition, so at least two pieces remain to
			// read here.
			float height = decorations[0].transform.position.y;
			foreach (var d in decorations)
			{
				if (d.transform.position.y > height)
					height = d.transform.position.y;
			}
			height += spacing;
			GameObject newObj = null;

			if (useWindow)
			{
				newObj = Instantiate(windowPrefabs[UnityEngine.Random.Range(0, windowPrefabs.Length)], transform.position + new Vector3(0, height), Quaternion.identity);
			}
			else
			{
				newObj = Instantiate(decorPrefabs[UnityEngine.Random.Range(0, decorPrefabs.Length)], transform.position + new Vector3(0, height), Quaternion.identity);
			}

			useWindow = !useWindow;

			decorations.Add(newObj);
		}
	}
}
