/*
 * Moves a fired projectile toward a fixed world point and damages the player on contact. Update
 * does nothing until InitializeAndRun arms it. After that, each frame it turns gradually toward
 * the target and flies forward along its own facing. It destroys itself when it drops below y =
 * -10 or touches the player.
 */
using UnityEngine;
using HorseRideShooter;


public class Arrow : MonoBehaviour
{
	protected int damage;
	[SerializeField]
	protected Vector3 target;
	[SerializeField]
	protected float speed;
	[SerializeField]
	protected bool isFired;
	protected bool isLookingAt;
	[SerializeField]
	protected float TurnSpeed = 1f;

	protected virtual void Start()
	{
		AudioManager.PlaySound("arrow");
	}
	
	public virtual void InitializeAndRun(Vector3 position, int dmg)
	{
		damage = dmg;
        target = position;
        isFired = true;      
        isLookingAt = true;     
	}
	protected virtual void Update()
	{
		if (isFired)
		{
            if (isLookingAt)
            {
                Vector3 _direction = (target - transform.position);
                Quaternion _lookRotation = Quaternion.LookRotation(_direction);

                transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * TurnSpeed);
            }

            // Within 1 unit of the target it stops steering and keeps its last heading, so it
            // flies on in a straight line past the point.
            if (Vector3.Distance(transform.position, target) < 1)
            {
                isLookingAt = false;
            }

            transform.Translate(Vector3.forward * Time.deltaTime * speed);

            if (transform.position.y < -10f)
                Destroy(gameObject);
		}
	}
	protected virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
            Player.instance.DamagePlayer(damage);
            Destroy(gameObject);
		}
	}
}
