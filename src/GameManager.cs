using UnityEngine;

namespace HorseRideShooter
{
	/// <summary>
	/// Keeps the player's money and, in the level, carries the shop's choices into it. The level
	/// references stay empty in a menu scene.
	/// </summary>
	public class GameManager : MonoBehaviour
	{
		public static GameManager instance;
		private const string MONEY = "money";

		[SerializeField] private Player player;
		[SerializeField] private WayPoint targetWaypoint;
		[SerializeField] private WeaponController weaponController;
		[SerializeField] private PotionController potionController;
		[SerializeField] private GameObject loseWindow;

		void Awake()
		{
			instance = this;
			// Before the controllers' Start, which reads these.
			if (weaponController != null)
			{
				weaponController.selectedSword = PlayerPrefs.GetInt("0selected", 0);
				weaponController.selectedBow = PlayerPrefs.GetInt("1selected", 0);
				weaponController.arrows = PlayerPrefs.GetInt("4type2", 0);
			}
			if (potionController != null)
			{
				for (int i = 0; i < potionController.potions.Length; i++)
				{
					potionController.potions[i].count = PlayerPrefs.GetInt("4type" + i, 0);
				}
			}
		}

		void Start()
		{
			if (player != null)
				player.SetWaypoint(targetWaypoint);
		}

		public void AddMoney(int amount)
		{
			PlayerPrefs.SetInt(MONEY, PlayerPrefs.GetInt(MONEY, 0) + amount);
		}

		public bool CheckMoney(int amount)
		{
			return PlayerPrefs.GetInt(MONEY, 0) >= amount;
		}

		public void SpentMoney(int amount)
		{
			AddMoney(-amount);
		}

		// The run is over: the lose window shows.
		public void LoseGame()
		{
			loseWindow.SetActive(true);
		}
	}
}
