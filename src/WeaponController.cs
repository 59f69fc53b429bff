/*
 * Handles the player's sword and bow. Start reads sword damage and the shoot interval from the
 * shop balance tables, then gives the damage to both attack triggers. It selects the bow and then
 * the sword, so the sword ends up held. Update counts down both cooldowns and raycasts each new
 * touch that is not over UI; a hit at least 8 units ahead fires an arrow, switching to the bow
 * first. Sword attacks switch back to the sword. The remaining arrow count is saved on destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using BraroLia.LANRIDORShop;
using HorseRideShooter;

public class WeaponController : MonoBehaviour
{
	[SerializeField]
	private Player player;
	public WeaponContainer[] containers;
	public GameObject[] bows;
	public GameObject[] swords;
	public int selectedSword;
	public int selectedBow;
	[SerializeField]
	private int swordDamage = 1;
	[SerializeField]
	private float attackSpeed = 1f;
	[SerializeField]
	private float attackDurationTime = .75f;
	private float attackTimer;
	[SerializeField]
	private GameObject leftAttackCollider;
	[SerializeField]
	private GameObject rightAttackCollider;

	/// <summary>
	/// Seconds between shots; Start replaces it with the selected bow's value.
	/// </summary>
	private float shootDurationTimer = 6f;
	private float shootTimer;

	#region Arrows

	public int arrows = 0;
	public Text arrowsText;
	/// <summary>
	/// Arrow damage is fixed here and does not depend on the selected bow.
	/// </summary>
	private int arrowDamage = 50;
	#endregion
	

	[SerializeField]private LayerMask shootingLayerMask;

	[SerializeField]
	private GameObject arrowPrefab;
	void Start()
	{
        // Table 0 is indexed by selectedSword and table 1 by selectedBow, so both indices must be
        // in range.
        swordDamage = LANRIDORShopBalance.Instance.items[0][selectedSword].dmg;
        shootDurationTimer = LANRIDORShopBalance.Instance.items[1][selectedBow].shootSpeed;
        // Calling SelectSword last leaves the sword active and isSword true.
        SelectBow();
		SelectSword();
		arrowsText.text = arrows.ToString();
		rightAttackCollider.GetComponent<PlayerAttackTrigger>().SetDamage(swordDamage);
		leftAttackCollider.GetComponent<PlayerAttackTrigger>().SetDamage(swordDamage);
	}

    private bool isBow = false;
	private bool isSword = true;
	void Update()
	{
		if (attackTimer > 0f)
		{
			attackTimer -= Time.deltaTime;
		}
		if (shootTimer > 0f)
		{
			shootTimer -= Time.deltaTime;
		}
		if (Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				// Touches over UI elements are skipped, so pressing on-screen buttons does not
				// shoot.
				if (!EventSystem.current.IsPointerOverGameObject(touch.fingerId))
				{
					if (touch.phase == TouchPhase.Began && shootTimer <= 0)
					{
						Ray ray = Camera.main.ScreenPointToRay(touch.position);
						RaycastHit hit;
						Physics.Raycast(ray, out hit, 100, shootingLayerMask);
						if (hit.collider == null)
						{
							// A missed raycast ends the whole Update, so later touches in the same
							// frame are not checked.
							return;
						}
						// The dot product measures distance along the forward axis only: a point
						// 10 ahead and 3 to the side gives 10, and a point behind gives a negative
						// value and is skipped.
						float distance = Vector3.Dot(hit.point - transform.position, transform.forward);
						if (distance < 8f)
						{
							continue;
						}
						ShootToPoint(hit.point);
					}
				}
			}
		}
	}

	private void ShootToPoint(Vector3 point) //СТРЕЛЬБА В ЗАДАННУЮ ТОЧКУ
	{
		if (arrows > 0)
		{
			if (!isBow)
				SelectBow();
			player.playerAnimator.SetTrigger("shoot");
			StartCoroutine(SendArrow(point));
			// The cooldown starts only when an arrow is actually fired, so a tap with no arrows
			// leaves shootTimer untouched.
			shootTimer = shootDurationTimer;
			arrows--;
			arrowsText.text = arrows.ToString();
		}
	}
	private IEnumerator SendArrow(Vector3 point)
	{
		// The arrow spawns 0.25 s after the shoot trigger, at the bow's position at that moment.
		yield return new WaitForSeconds(.25f);
		GameObject arrowTMP = Instantiate(arrowPrefab, bows[selectedBow].transform.position, Quaternion.identity);
		arrowTMP.GetComponent<Arrow>().InitializeAndRun(point, arrowDamage);
	}

	private void SelectSword()
	{
		bows[selectedBow].SetActive(false);
		for (int i = 0; i < swords.Length; i++)
		{
			swords[i].SetActive(false);
			if (i == selectedSword)
				swords[i].SetActive(true);
		}
		player.playerAnimator.SetBool("bow", false);
		player.playerAnimator.SetBool("sword", true);
        isSword = true;
        isBow = false;
	}
	private void SelectBow()
	{
		swords[selectedSword].SetActive(false);
		for (int i = 0; i < bows.Length; i++)
		{
			bows[i].SetActive(false);
			if (i == selectedBow)
				bows[i].SetActive(true);
		}
		player.playerAnimator.SetBool("bow", true);
		player.playerAnimator.SetBool("sword", false);
        isSword = false;
        isBow = true;
	}

	#region Attack
	public void AttackLeft()
	{

		// The weapon switches even when the cooldown below blocks the attack.
		if (!isSword)
			SelectSword();

		if (attackTimer <= 0f)
		{
			// attackSpeed works as a cooldown in seconds, shared by left and right attacks.
			attackTimer = attackSpeed;
			player.playerAnimator.SetTrigger("attackLeft");
			StartCoroutine(TurnOn(leftAttackCollider));
		}
	}
	public void AttackRight()
	{
		if (!isSword)
			SelectSword();
		if (attackTimer <= 0f)
		{
			attackTimer = attackSpeed;
			player.playerAnimator.SetTrigger("attackRight");
			StartCoroutine(TurnOn(rightAttackCollider));
		}
	}

	private IEnumerator TurnOn(GameObject g)
	{
		g.SetActive(true);
		// The collider stays active for attackDurationTime seconds, 0.75 by default, and damages
		// any Bot entering it during that time.
		yield return new WaitForSeconds(attackDurationTime);
		g.SetActive(false);
	}
    #endregion
    private void OnDestroy()
    {
        // Remaining arrows are saved when this object is destroyed, as the stock the shop sells.
        PlayerPrefs.SetInt("" + 4 + "type" + 2, arrows);
    }

}
