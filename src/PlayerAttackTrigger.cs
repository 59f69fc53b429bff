/*
 * A trigger volume that gives its stored damage to each Bot-tagged collider entering it.
 */
using UnityEngine;

public class PlayerAttackTrigger : MonoBehaviour
{
	private int dmg;

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Bot"))
		{
			other.GetComponent<Bot>().Damage(dmg);
		}
	}

	public void SetDamage(int amount)
	{
		dmg = amount;
	}

}
