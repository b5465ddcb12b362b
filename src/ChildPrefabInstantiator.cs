/*
 * Instantiates each assigned prefab once on Awake, as new root objects rather than as children.
 */
using UnityEngine;

public class ChildPrefabInstantiator : MonoBehaviour
{
	[SerializeField]
	private GameObject[] childPrefabs;

	private void Awake()
	{
		foreach (GameObject prefab in childPrefabs)
		{
			Object.Instantiate(prefab);
		}
	}
}
