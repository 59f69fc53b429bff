/*
 * Casts spells for mana. Fire and wind spawn a MovingSpell at the player's position and rotation
 * and start it from the given waypoint. The shield coroutine shows the shield object and sets
 * ArmorController.isShielded for shieldTime seconds, then clears both. With 100 max mp, fire costs
 * 30, wind 20 and shield 40.
 */
using System.Collections;
using HorseRideShooter;
using UnityEngine;

/// <summary>
/// Casts the spells for their mana: fire and wind fly down the track, the shield stops hits for a
/// while.
/// </summary>
public class MagicController : MonoBehaviour
{
	[SerializeField] private Player player;
	[SerializeField] private MovingSpell fireSpellPrefab;
	[SerializeField] private MovingSpell windSpellPrefab;
	[SerializeField] private ShieldSpell shield;
	[SerializeField] private float fireCost = 30f;
	[SerializeField] private float windCost = 20f;
	[SerializeField] private float shieldCost = 40f;
	[SerializeField] private float shieldTime = 5f;

	public void CastFireSpell(WayPoint wp)
	{
		Cast(fireSpellPrefab, fireCost, wp);
	}

	public void CastWindSpell(WayPoint wp)
	{
		Cast(windSpellPrefab, windCost, wp);
	}

	private void Cast(MovingSpell prefab, float cost, WayPoint wp)
	{
		// The mana is checked before it is taken, so a failed cast costs nothing.
		if (!player.mpStat.CheckValue(cost))
			return;
		player.mpStat.ChangeValue(-cost);
		MovingSpell spell = Instantiate(prefab, player.transform.position, player.transform.rotation);
		spell.Run(wp);
	}

	public void CastShieldSpell(ArmorController armorController)
	{
		if (!player.mpStat.CheckValue(shieldCost))
			return;
		player.mpStat.ChangeValue(-shieldCost);
		StartCoroutine(Shield(armorController));
	}

	private IEnumerator Shield(ArmorController armorController)
	{
		shield.gameObject.SetActive(true);
		armorController.isShielded = true;
		// WaitForSeconds uses scaled time, so the shield lasts 5 s of game time.
		yield return new WaitForSeconds(shieldTime);
		shield.gameObject.SetActive(false);
		armorController.isShielded = false;
	}
}
