using UnityEngine;

/// <summary>
/// A point of the track with its width. The bots placed on it are sent to it when the level starts.
/// </summary>
public class WayPoint : MonoBehaviour
{
	[SerializeField] private float width = 4f;
	[SerializeField] private WayPoint nextWP;
	[SerializeField] private WayPoint previousWP;
	[SerializeField] private Bot[] bots = new Bot[0];

	void Start()
	{
		foreach (Bot bot in bots)
		{
			bot.RunToWaypoint(this);
		}
	}

	public float GetWidth()
	{
		return width;
	}

	// Null past either end of the track.
	public WayPoint GetNextWP()
	{
		return nextWP;
	}

	public WayPoint GetPreviousWP()
	{
		return previousWP;
	}

	// A point across the width along the waypoint's right axis, within half the width either side.
	public Vector3 GetRandomPointOnMyWidth()
	{
		return transform.position + transform.right * Random.Range(-width / 2f, width / 2f);
	}
}
