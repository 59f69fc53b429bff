using UnityEngine;

/// <summary>
/// The effects spawned by hits.
/// </summary>
public class GamePrefabs : MonoBehaviour
{
	public static GamePrefabs instance;
	public GameObject bloodPrefab;
	public GameObject explodePrefab;

	void Awake()
	{
		instance = this;
	}
}
