/*
 * Moves the player forward along its own axis at speed × multiplier × Time.deltaTime, and records
 * whether it is sprinting and at what multiplier. Sprint also calls ChangeValueInDeltaTime on
 * endurance with −sprintCost. Start raises the maximum endurance by the selected horse's value
 * from item table 2.
 */
using BraroLia.LANRIDORShop;
using HorseRideShooter;
using UnityEngine;

/// <summary>
/// Moves the rider forward at the horse's speed; sprinting costs endurance.
/// </summary>
public class HorseController : MonoBehaviour
{
	[SerializeField] private Player player;
	[SerializeField] private float speed = 10f;
	[SerializeField] private float sprintMultiplier = 1.5f;
	[SerializeField] private float slowMultiplier = 0.5f;
	[SerializeField] private float sprintCost = 20f;

	void Start()
	{
		// The selected horse adds its endurance.
		int horse = PlayerPrefs.GetInt("2selected", 0);
		player.enduranceStat.IncreaseMaxValue(LANRIDORShopBalance.Instance.items[2][horse].endurance);
	}

	public void Sprint()
	{
		player.enduranceStat.ChangeValueInDeltaTime(-sprintCost);
		Run(sprintMultiplier, true);
	}

	public void NormalRun()
	{
		Run(1f, false);
	}

	public void SlowDown()
	{
		Run(slowMultiplier, false);
	}

	private void Run(float multiplier, bool sprinting)
	{
		player.isSprinting = sprinting;
		player.speedMultiplier = multiplier;
		// With speed 10 and a sprint multiplier of 1.5, a 0.02 s frame moves the player 0.3 units.
		player.transform.Translate(Vector3.forward * speed * multiplier * Time.deltaTime);
	}
}
