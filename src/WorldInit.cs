/*
 * Instantiates each prefab in prefs once, when this object wakes.
 */
using UnityEngine;

public class WorldInit : MonoBehaviour
{
	public GameObject[] prefs;
	void Awake()
	{
		foreach(GameObject g in prefs)
		{
			Instantiate(g);
		}
	}
}
