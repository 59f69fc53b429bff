/*
 * A player arrow flies forward, steering at its target point until it is within 1 unit, then keeps
 * its heading. Hitting a Bot damages it and destroys the arrow, as does falling below y = -10.
 */
using UnityEngine;
using BraroLia.LANRIDORShop;

public class PlayerArrow : Arrow
{
	public override void InitializeAndRun(Vector3 position, int dmg)
	{
		
		base.InitializeAndRun(position, dmg);		
	}

	protected override void Update()
	{
		if(isFired)
		{
			if(isLookingAt)
				transform.LookAt(target);
			transform.Translate(Vector3.forward * Time.deltaTime * speed);
			if (Vector3.Distance(transform.position, target) < 1f)
			{
				isLookingAt = false;
			}
			if(transform.position.y < -10f)
			{
				Destroy(gameObject);
			}
		}
	}
	protected override void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Bot"))
		{
			other.GetComponent<Bot>().Damage(damage);
			Destroy(gameObject);
		}
	}
}
