/*
 * Moves the rider along a chain of waypoints and passes input, damage, healing and spells on to
 * the other controllers. Each FixedUpdate turns the rider toward a marker. The marker sits to one
 * side of the current waypoint, offset by xPosition times the waypoint width. When the rider gets
 * within that width, it switches to the next waypoint. Vertical input picks sprint, slowdown or
 * normal run; horizontal input shifts xPosition, which LateUpdate keeps in [-0.5, 0.5]. Damage
 * passes through armor resistance into hpStat and at zero starts a delayed loss.
 */
using HorseRideShooter;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace HorseRideShooter {
public class Player : MonoBehaviour
{
	public static Player instance;
	[SerializeField] private WeaponController weaponController;
	[SerializeField] private MagicController magicController;
	[SerializeField] private ArmorController armorController;
	[SerializeField] private HorseController horseController;
	[SerializeField] private PotionController potionsController;

	public Stat hpStat, mpStat, enduranceStat;

	public float speedMultiplier = 1f;
	public Animator horseAnimator;
	public Animator playerAnimator;
	public bool isSprinting = false;
	public bool isJumping = false;

	//ПУТЕВЫЕ ТОЧКИ 
	public WayPoint targetWaypoint;
	[SerializeField] private float waypointWidth;
	[SerializeField] private float turnSpeed = 0.1f;
	[SerializeField] private float turnDumping = 1f;
	/// <summary>
	/// Sideways offset measured in waypoint widths: with width 4 and xPosition 0.25, the marker
	/// sits 1 unit to the waypoint's right.
	/// </summary>
	[SerializeField] private float xPosition;
	[SerializeField] private Transform xMarker;
	public bool isAlive = true;
	[SerializeField] private float JoystickDeadZone = 0.2f;


	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// The animator comes from the selected armor's model, so selectedArmor must index a valid
		// armor by the time Start runs.
		playerAnimator = armorController.armors[armorController.selectedArmor].model.GetComponent<Animator>();
	}

	public void SetWaypoint(WayPoint wp) //ЗАДАЕТ ПУТЕВУЮ ТОЧКУ И НОРМУ ОТКЛОНЕНИЯ РАДИУСА
	{
		targetWaypoint = wp;
		waypointWidth = targetWaypoint.GetWidth();
		PlaceMarkerAtPosition();
	}
	private void PlaceMarkerAtPosition() //ЗАДАЕТ ТОЧНУЮ ПОЗИЦИЮ МАРКЕРА К КОТОРОЙ ДЛЖЕН ЛЕЧЬ ПЕРСОНАЖ
	{
		xMarker.transform.position = targetWaypoint.transform.position + targetWaypoint.transform.right * xPosition * waypointWidth;
	}

	void FixedUpdate()
	{
		if (!isAlive) return;
		//ПОВОРОТ В СТОРОНУ МАРКЕРА С УЧЕТОМ СКОРОСТИ ПОВОРОТА
		Vector3 heading = xMarker.transform.position - transform.position;
		// Dropping the height difference keeps the turn level, so the rider turns left and right
		// but never tilts up or down toward the marker.
		heading.y = 0f;
		Quaternion lookRotation = Quaternion.LookRotation(heading);
		// Each step covers a fraction deltaTime*turnDumping of the remaining angle, so a larger
		// turnDumping turns faster.
		transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * turnDumping);


		// waypointWidth is also the arrival radius; SetWaypoint then reads the new width and
		// places the marker with the current xPosition.
		if (Vector3.Distance(transform.position, targetWaypoint.transform.position) <= waypointWidth)
		{
			SetWaypoint(targetWaypoint.GetNextWP());
		}

		//SPRINTING
		if (CrossPlatformInputManager.GetAxis("Vertical") > JoystickDeadZone)
		{
			// Sprinting needs at least 10 endurance; below that, forward input gives a normal run.
			if (enduranceStat.CheckValue(10f))
				horseController.Sprint();
			else
				horseController.NormalRun();

		}
		else if (CrossPlatformInputManager.GetAxis("Vertical") < -JoystickDeadZone)
		{
			horseController.SlowDown();
		}
		else
		{
			horseController.NormalRun();
		}

		// Inside the dead zone neither branch runs, so xPosition and the rider's lane stay
		// unchanged.
		if (CrossPlatformInputManager.GetAxis("Horizontal") > JoystickDeadZone)
		{
			TurnRight();
		}
		else if (CrossPlatformInputManager.GetAxis("Horizontal") < -JoystickDeadZone)
		{
			TurnLeft();
		}
		horseAnimator.SetFloat("speed", speedMultiplier);
	}
	private void TurnRight() 
	{
		// Inside FixedUpdate, deltaTime is the fixed step: with 0.02 and turnSpeed 0.1, each step
		// adds 0.002, so going from 0 to 0.5 takes 250 steps.
		xPosition += Time.deltaTime * turnSpeed;
		PlaceMarkerAtPosition();
	}
	private void TurnLeft()
	{
		xPosition -= Time.deltaTime * turnSpeed;
		PlaceMarkerAtPosition();
	}
	void LateUpdate()
	{
		xPosition = Mathf.Clamp(xPosition, -0.5f, 0.5f);
	}

	public void DamagePlayer(int amount)
	{
		// Hits after death are ignored, so this path reaches Die only once.
		if (isAlive)
		{
			AudioManager.PlaySound("playerDamage", 1f);
			Instantiate(GamePrefabs.instance.bloodPrefab, transform.position, Quaternion.identity);
			int realAmount = armorController.DamageAfterResist(amount);
			playerAnimator.SetTrigger("dmg");
			hpStat.ChangeValue(-realAmount);
			if (hpStat.value <= 0f)
			{
				Die();
			}
		}
	}

	public void Heal(int amount) 
	{
		hpStat.ChangeValue(amount);
	}
	public void HealInPercents(int amount)
	{
		// A percentage of the maximum, truncated to int: maxValue 200 and amount 25 give 50.
		int toHeal = (int)(hpStat.maxValue / 100f * amount);
		hpStat.ChangeValue(toHeal);
	}
	public void RegenMP(int amount)
	{
		mpStat.ChangeValue(amount);
	}

	public void RegenMpInPercents(int amount)
	{
		int toHeal = (int)(mpStat.maxValue / 100f * amount);
		mpStat.ChangeValue(toHeal);
	}
	public void Die()
	{
		isAlive = false;
		AudioManager.PlaySound("playerDie", 1f);
		StartCoroutine(DelayedLose());
	}
	private IEnumerator DelayedLose()
	{
		horseAnimator.SetTrigger("die");
		yield return new WaitForSeconds(1f);
		GameManager.instance.LoseGame();
	}

	public void CastFireSpell()
	{
		magicController.CastFireSpell(targetWaypoint);
	}

	public void CastWindSpell()
	{
		magicController.CastWindSpell(targetWaypoint);
	}

	public void CastShieldSpell()
	{
		magicController.CastShieldSpell(armorController);
	}
}
}
