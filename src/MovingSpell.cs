using UnityEngine;

/// <summary>
/// A spell flying along the waypoints from the one it is given, damaging each bot it passes
/// through, until its lifetime ends.
/// </summary>
public class MovingSpell : MonoBehaviour
{
	[SerializeField] protected float speed = 20f;
	[SerializeField] protected float lifeTime = 3f;
	[SerializeField] protected int damage = 50;
	protected WayPoint waypoint;

	public void Run(WayPoint wp)
	{
		waypoint = wp;
	}

	protected virtual void Update()
	{
		lifeTime -= Time.deltaTime;
		if (lifeTime <= 0f)
		{
			Destroy(gameObject);
			return;
		}
		if (waypoint == null)
			return;
		transform.position = Vector3.MoveTowards(transform.position, waypoint.transform.position, speed * Time.deltaTime);
		// On reaching a waypoint it moves on to the next.
		if (transform.position == waypoint.transform.position)
			waypoint = waypoint.GetNextWP();
	}

	protected virtual void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Bot"))
		{
			other.GetComponent<Bot>().Damage(damage);
		}
	}
}
