using BraroLia.LANRIDORShop;
using HorseRideShooter;
using UnityEngine;

/// <summary>
/// Shows the armour chosen in the shop; its resist cuts hits and its bonuses raise hp and mp.
/// </summary>
public class ArmorController : MonoBehaviour
{
	[System.Serializable]
	public struct Armor
	{
		public GameObject model;
	}

	public Armor[] armors;
	public int selectedArmor;
	// Set by the shield spell; while it is up no hit goes through.
	public bool isShielded = false;
	[SerializeField] private Player player;
	private int resist;

	void Awake()
	{
		// Read before Player.Start, which takes its animator from the selected model.
		selectedArmor = PlayerPrefs.GetInt("3selected", 0);
		for (int i = 0; i < armors.Length; i++)
		{
			armors[i].model.SetActive(i == selectedArmor);
		}
	}

	void Start()
	{
		ItemBalance armor = LANRIDORShopBalance.Instance.items[3][selectedArmor];
		resist = armor.resist;
		player.hpStat.IncreaseMaxValue(armor.hpBonus);
		player.mpStat.IncreaseMaxValue(armor.mpBonus);
	}

	public int DamageAfterResist(int amount)
	{
		if (isShielded)
			return 0;
		return amount - amount * resist / 100;
	}
}
