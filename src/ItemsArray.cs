using UnityEngine;

/// <summary>
/// The traps on the track. A trap returned to the array leaves the track.
/// </summary>
public class ItemsArray : MonoBehaviour
{
	[SerializeField] private GameObject[] items;

	void Awake()
	{
		for (int i = 0; i < items.Length; i++)
		{
			items[i].GetComponent<IArrayItem>().SetMyArray(i, this);
		}
	}

	public void ReturnToArray(int id)
	{
		items[id].SetActive(false);
	}
}
