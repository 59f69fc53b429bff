/*
 * Tracks potion counts and their buttons. Slot 0 heals and slot 1 restores mana, each by 25
 * percent of the player's maximum. Each drink saves the new count to PlayerPrefs. UpdateUI shows
 * every count and disables buttons whose count is zero.
 */
using HorseRideShooter;
using UnityEngine;
using UnityEngine.UI;

public class PotionController : MonoBehaviour
{
	[SerializeField]
	private Player player;
	public Potion[] potions;

	[System.Serializable]
	public struct Potion
	{
		public int count;
		public Text countText;
		public Button potionButton;
	}

	void Start()
	{
		UpdateUI();
	}

	public void DrinkHeal()
	{
		if (potions[0].count > 0)
		{
			potions[0].count--;
            AudioManager.PlaySound("potionDrink", 1f);
			player.HealInPercents(25);
			// The key is the concatenation "4type0"; WeaponController saves arrows under "4type2"
			// in the same pattern.
			PlayerPrefs.SetInt("" + 4 + "type" + 0, potions[0].count);
		}
		UpdateUI();
	}
	public void DrinkMana()
	{
		if (potions[1].count > 0)
		{
			potions[1].count--;
            AudioManager.PlaySound("potionDrink", 1f);
			player.RegenMpInPercents(25);
			PlayerPrefs.SetInt("" + 4 + "type" + 1, potions[1].count);
		}
		UpdateUI();
	}

	public void UpdateUI()
	{
		for (int i = 0; i < potions.Length; i++)
		{
			potions[i].potionButton.interactable = potions[i].count > 0;
			potions[i].countText.text = potions[i].count.ToString();
		}
	}
}
