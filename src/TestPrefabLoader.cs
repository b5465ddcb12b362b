/*
 * On Start, lays out the prefabs of hubCallarix and renderCallarix as rows of instances. Each list
 * gets its own empty grouping object under this transform. Each prefab is spawned prefabOffset
 * beyond the previous one, and a new list starts again from this object's position shifted by
 * listOffset.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestPrefabLoader : MonoBehaviour
{
    [SerializeField]
    private Vector3 prefabOffset;

    [SerializeField]
    private Vector3 listOffset;    

    [SerializeField]
    private List<GameObject> hubCallarix;
    
    [SerializeField]
    private List<GameObject> renderCallarix;

    [SerializeField]
    private List<GameObject> miniGames_SmallMart;

	[SerializeField]
	private List<GameObject> common_prefabs;

	[SerializeField]
	private List<GameObject> miniGames_Bowling;

	[SerializeField]
	private List<GameObject> common_Meshes_Brirezas;

	[SerializeField]
	private List <GameObject> common_Meshes_Rigged;

	[SerializeField]
	private List <GameObject> callarixHub_prefebs;

	[SerializeField]
	private List<GameObject> miniGames_Donutina;

	[SerializeField]
	private List<GameObject> miniGames_smallmart;

	[SerializeField]
	private List<GameObject> miniGames_fasionBoutigue;

	[SerializeField]
	private List<GameObject> miniGames_jetGame;

	[SerializeField]
	private List<GameObject> miniGames_danceParty;

    private List<List<GameObject>> lists;

    private void Start()
    {
        LoadPrefabs();

    }

    void Update()
    {

    }

    private void LoadPrefabs()
    {
        lists = new List<List<GameObject>>();

        lists.Add(hubCallarix);
        lists.Add(renderCallarix);

        Vector3 spawnPosition = this.transform.position;

        foreach (List<GameObject> list in lists)
        {
			// The empty object groups one list's instances so that they share a parent under this
			// transform.
			GameObject test = new GameObject();
			test.transform.position = this.transform.position;
			test.transform.SetParent (this.transform);

			foreach (GameObject go in list)
            {
                // The instance is placed at the world position spawnPosition and then parented to
                // the group.
                Instantiate(go, spawnPosition, Quaternion.identity, test.transform);
                spawnPosition += prefabOffset;
            }

            // The start resets to the origin plus a single listOffset rather than an accumulated
            // one, so the second list begins at position + listOffset.
            spawnPosition = this.transform.position;
            spawnPosition += listOffset;
        }
    }
}
