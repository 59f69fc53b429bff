/*
 * Sets up the game, then plays one scripted session: shopping in the menu scene, a ride through
 * the level scene, and a return to the menu. Scenes.Register must run before the first LoadScene,
 * because it is what fills SceneManager.builders. The shop, bot, track and window objects are
 * reached through the static fields Scenes sets while it builds each scene. Ride advances time in
 * fixed DT steps until a time limit or a condition ends it, and Say prints money and the player's
 * state after each step.
 */
using Func = System.Func<bool>;
using System.Linq;
using BraroLia.LANRIDORShop.SkillsShop;
using HorseRideShooter;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Starts the game on the engine stand-in and plays a short run, as a player's taps and joystick
/// would, printing what each step gave.
/// </summary>
public static class Program
{
	/// <summary>
	/// Fixed frame length in seconds, so one second of Ride is about 50 frames.
	/// </summary>
	const float DT = 0.02f;
	/// <summary>
	/// Valid only after the level is built, since Scenes.Level assigns bots, melee first and mount
	/// second.
	/// </summary>
	static Bot melee => Scenes.bots[0];
	static Bot mount => Scenes.bots[1];

	static void Main()
	{
		Application.companyName = "Lanridor";
		Application.productName = "HorseRideShooter";
		Application.bundleIdentifier = "com.lanridor.horserideshooter";
		Scenes.Register();
		SceneManager.LoadScene(0);
		Engine.Frame(DT);

		Scenes.cheats.AddGold();
		Say("Money added");
		// Shop indices equal their ITEMS_ID, and GameManager and ArmorController read the choices
		// back under the "0selected", "3selected" and "4type" keys.
		Scenes.itemsShops[0].NextPage();
		Scenes.itemsShops[0].BuyItem(1);
		Scenes.itemsShops[3].BuyItem(2);
		Say("Bought and selected the Sabre and the Chain Mail");
		// i = 0..1 buys item 0, i = 2..3 buys item 1, and i = 4..11 buys item 2, giving 2 + 2 + 8
		// purchases.
		for (int i = 0; i < 12; i++)
			Scenes.itemsShops[4].BuyItem(i < 2 ? 0 : i < 4 ? 1 : 2);
		Say("Bought 2 healing and 2 mana potions and 8 arrows");
		Object.FindObjectOfType<LANRIDORSkillsShop>().skillSlots[0].Upgrade();
		Say("Upgraded a skill");
		Scenes.ratePanel.RateAsButton(5);

		SceneManager.LoadScene(1);
		Player player = Player.instance;
		Ride(1f, () => false);
		Say("Level started");
		CrossPlatformInputManager.SetAxis("Horizontal", 1f);
		CrossPlatformInputManager.SetAxis("Vertical", 1f);
		Ride(1.5f, () => false);
		Say("Sprinted into the right lane");
		CrossPlatformInputManager.SetAxis("Horizontal", 0f);
		CrossPlatformInputManager.SetAxis("Vertical", 0f);
		player.CastWindSpell();
		Ride(3f, () => false);
		// ItemsArray.ReturnToArray deactivates a trap, so counting the active entries of its items
		// array shows how many of the two traps are left.
		Say("Cast the wind spell; traps left on the track: " + ((GameObject[])Object.FindObjectOfType<ItemsArray>().Get("items")).Count(t => t.activeSelf));
		// Stops early once the melee bot is within 3.5 units, or after 5 s.
		Ride(5f, () => Near(melee, 3.5f));
		for (int i = 0; i < 4; i++)
		{
			// Even passes swing left and odd passes swing right, so the four swings alternate.
			if (i % 2 == 0) player.GetComponent<WeaponController>().AttackLeft();
			else player.GetComponent<WeaponController>().AttackRight();
			Ride(1f, () => false);
		}
		Say("Swung the sword at the melee bot");
		Ride(5f, () => Near(mount, 30f));
		// Puts a single-frame touch at the mounted bot's screen position.
		Scenes.Touch(mount.transform.position, DT);
		Ride(1f, () => false);
		Say("Shot an arrow at the mounted bot");
		player.CastFireSpell();
		Ride(1f, () => false);
		Say("Cast the fire spell");
		player.CastShieldSpell();
		Ride(3f, () => false);
		Say("Cast the shield spell");
		player.GetComponent<PotionController>().DrinkHeal();
		player.GetComponent<PotionController>().DrinkMana();
		Say("Drank a healing and a mana potion");
		CrossPlatformInputManager.SetAxis("Vertical", -1f);
		// Ends when GameManager.LoseGame has shown the lose window, or when the target waypoint is
		// the last of the 16 (its next is null). Otherwise it ends after the 60 s cap.
		Ride(60f, () => Scenes.loseWindow.activeSelf || player.targetWaypoint.GetNextWP() == null);
		Say(Scenes.loseWindow.activeSelf ? "The rider fell: the run is lost" : "The rider reached the end of the track");
		SceneManager.LoadScene(0);
		Engine.Frame(DT);
		// "4type2" is the arrow stock that GameManager loads into WeaponController.arrows.
		Say("Back in the menu; arrows left in stock: " + PlayerPrefs.GetInt("4type2") + "\n" + Object.FindObjectOfType<GameTestBalance>().GetComponent<Text>().text);
	}

	static bool Near(Component bot, float distance) => Vector3.Distance(bot.transform.position, Player.instance.transform.position) < distance;

	static void Ride(float seconds, Func until)
	{
		// The condition is checked before each frame, so if it is already true, no frame runs.
		for (float t = 0f; t < seconds && !until(); t += DT)
			Engine.Frame(DT);
	}

	static void Say(string step)
	{
		// Uses the same "money" key that GameManager adds to and spends from.
		string line = "== " + step + ": money " + PlayerPrefs.GetInt("money");
		// The player details print only while Player.instance is set.
		if (Player.instance != null)
		{
			Player p = Player.instance;
			// potions[0] is Heal and potions[1] is Mana, in the order Scenes.Level creates them.
			// "F0" rounds the values to whole numbers.
			line += ", hp " + p.hpStat.value.ToString("F0") + "/" + p.hpStat.maxValue + ", mp " + p.mpStat.value.ToString("F0")
				+ ", endurance " + p.enduranceStat.value.ToString("F0") + ", arrows " + p.GetComponent<WeaponController>().arrows
				+ ", potions " + p.GetComponent<PotionController>().potions[0].count + "/" + p.GetComponent<PotionController>().potions[1].count
				+ ", at " + p.transform.position + ", bots' hp " + string.Join("/", Scenes.bots.Select(b => b.Get("hp")));
		}
		System.Console.WriteLine(line);
	}
}
