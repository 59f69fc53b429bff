/*
 * Places this object at a stored local position chosen by item type and id, plus a shared offset.
 */
using UnityEngine;

public class CameraitemRenderer : MonoBehaviour 
{
	[System.Serializable] public struct posStruct{
		public Vector3[] positions;
	}
	public posStruct [] items;
	[SerializeField]
	private Vector3 offset;

	public void Render(int id, int Type)
	{	
		transform.localPosition = items[Type].positions[id]+offset;
	}

}
