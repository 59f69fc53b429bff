/*
 * A moving spell that plays a sound and returns each Trap it touches to its array.
 */
using UnityEngine;

public class WindSpell : MovingSpell
{
	protected override void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Trap"))
		{
            AudioManager.PlaySound("trapDestroy", 1f);
            other.GetComponent<ArrayItem>().ReturnToArray();
		}
	}
}
