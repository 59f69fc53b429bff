/*
 * Checks the riding level loaded through Level: waypoints and lanes, sprinting, potions, armour,
 * the shop's saved choices, sword and bow combat, bots, fireballs, death and the three spells.
 * Shop purchases are stood up by writing PlayerPrefs keys before the scene loads, and private
 * fields are read or overridden through Get and Set. Bot pins a bot near the rider with no
 * movement and sure hits, so each outcome depends only on the test's own timing.
 */
using System.Linq;
using HorseRideShooter;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>The level: riding, potions, armour, the shop's choices, fights, death and spells.</summary>
public class LevelTests : Game
{
	// A bot held where the test puts it, relative to the rider.
	static T Bot<T>(int index, Vector3 offset, float agro = 0f) where T : Bot
	{
		// By the tests' use, index 0 is a melee bot, 1 mounted, 2 ranged and 3 carries a fireball
		// as its arrow.
		var bot = (T)Scenes.bots[index];
		// moveSpeed 0 keeps it where placed, agroDistance sets when it notices the rider, and
		// chanceToHit 100 makes its attacks land where 0 makes them miss.
		bot.Set("moveSpeed", 0f).Set("agroDistance", agro).Set("chanceToHit", 100f);
		bot.transform.position = Player.instance.transform.position + offset;
		return bot;
	}

	static float Hp(Bot bot) => (float)bot.Get("hp");
	/// <summary>
	/// The animator records every trigger set, so the count says how many times an animation was
	/// started.
	/// </summary>
	static int Count(Animator animator, string trigger) => animator.triggers.Count(t => t == trigger);

	[Fact]
	public void RiderFollowsTheWaypointsAndTheJoystickShiftsItsLane()
	{
		Player player = Level(false);
		// With the horse free, the rider starts aimed at waypoint 1 and has moved on to waypoint 2
		// within 1.5 seconds.
		Assert.Same(Scenes.track[1], player.targetWaypoint);
		Run(1.5f);
		Assert.Same(Scenes.track[2], player.targetWaypoint);
		CrossPlatformInputManager.SetAxis("Horizontal", 1f);
		Run(8f);
		// Eight seconds of full right pin xPosition at its 0.5 limit, with the lane marker near x
		// 3 and the rider following it.
		Assert.Equal(0.5f, (float)player.Get("xPosition"));
		Transform marker = (Transform)player.Get("xMarker");
		Assert.InRange(marker.position.x, 2.99f, 3.05f);
		Assert.InRange(player.transform.position.x, 2f, 3.5f);
		CrossPlatformInputManager.SetAxis("Horizontal", -1f);
		Run(1f);
		// One second of full left takes 0.5 to about 0.4, a lane shift of about 0.1 per second.
		Assert.InRange((float)player.Get("xPosition"), 0.39f, 0.41f);
	}

	[Fact]
	public void SprintIsFasterAndDrainsEnduranceSlowDownIsSlower()
	{
		Player player = Level(false);
		// Sets the vertical axis and returns how far the rider moved along z in half a second.
		float Ride(float vertical)
		{
			CrossPlatformInputManager.SetAxis("Vertical", vertical);
			float z = player.transform.position.z;
			Run(0.5f);
			return player.transform.position.z - z;
		}
		// Normal is measured first; the half second of sprint costs about 10 endurance.
		float normal = Ride(0f), sprint = Ride(1f);
		Assert.True(player.isSprinting);
		Assert.InRange(player.enduranceStat.value, 89f, 91f);
		float slow = Ride(-1f);
		Assert.False(player.isSprinting);
		// Sprinting must go over 1.4 times normal distance and slowing under 0.6 times.
		Assert.True(sprint > normal * 1.4f && slow < normal * 0.6f);
		player.enduranceStat.regenRate = 0f;
		player.enduranceStat.SetValue(9f);
		// With regen off, 9 endurance is too little to sprint: the distance matches normal and the
		// multiplier stays 1.
		Assert.InRange(Ride(1f), normal * 0.99f, normal * 1.01f);
		Assert.Equal(1f, player.speedMultiplier);
	}

	[Fact]
	public void PotionsHealAndGiveManaFromTheBoughtStock()
	{
		// The potion counts of shop type 4: one heal (index 0) and two mana (index 1).
		PlayerPrefs.SetInt("4type0", 1);
		PlayerPrefs.SetInt("4type1", 2);
		Player player = Level();
		PotionController potions = Find<PotionController>();
		player.hpStat.SetValue(50f);
		player.mpStat.regenRate = 0f;
		player.mpStat.SetValue(10f);
		// The stock allows one heal, so hp goes from 50 to 75 and mana from 10 to 35; counts drop
		// to 0 and 1, and the empty heal's button is disabled.
		potions.DrinkHeal();
		potions.DrinkHeal();
		potions.DrinkMana();
		Assert.Equal(75f, player.hpStat.value);
		Assert.Equal(35f, player.mpStat.value);
		Assert.Equal(0, PlayerPrefs.GetInt("4type0"));
		Assert.Equal(1, PlayerPrefs.GetInt("4type1"));
		Assert.False(potions.potions[0].potionButton.interactable);
		Assert.True(potions.potions[1].potionButton.interactable);
		Assert.Equal("1", potions.potions[1].countText.text);
	}

	[Fact]
	public void SelectedArmourCutsHitsAndRaisesHpAndMp()
	{
		// Armour 3 is the only model shown, its animator becomes the player's, and it raises hp to
		// 200 and mp to 150.
		PlayerPrefs.SetInt("3selected", 3);
		Player player = Level();
		ArmorController armor = Find<ArmorController>();
		Assert.Equal(new[] { false, false, false, true }, armor.armors.Select(a => a.model.activeSelf));
		Assert.Same(armor.armors[3].model.GetComponent<Animator>(), player.playerAnimator);
		Assert.Equal(200f, player.hpStat.maxValue);
		Assert.Equal(150f, player.mpStat.maxValue);
		player.DamagePlayer(20);
		// 20 damage takes only 12 off 200, so this armour cuts hits by 40 percent.
		Assert.Equal(188f, player.hpStat.value);
	}

	[Fact]
	public void ShopChoicesSetSwordBowAndArrowStock()
	{
		// Sword 2 gives 60 damage, bow 3 gives 1.2 seconds between shots, and the arrow stock is
		// 5.
		PlayerPrefs.SetInt("0selected", 2);
		PlayerPrefs.SetInt("1selected", 3);
		PlayerPrefs.SetInt("4type2", 5);
		Level();
		WeaponController weapon = Find<WeaponController>();
		Assert.Equal(60, (int)weapon.Get("swordDamage"));
		Assert.Equal(1.2f, (float)weapon.Get("shootDurationTimer"));
		Assert.True(weapon.swords[2].activeSelf);
		Assert.Equal("5", weapon.arrowsText.text);
		weapon.arrows = 3;
		// Arrows left when the scene changes are written back to 4type2 and shown in the shop's
		// slot.
		Load(0);
		Assert.Equal(3, PlayerPrefs.GetInt("4type2"));
		Assert.Equal("You have:3", Slots(4)[2].descriptionText.text);
	}

	[Fact]
	public void SwordSwingsHitABotInsideTheTriggerOncePerCooldown()
	{
		Player player = Level();
		// This offset puts the bot inside the right swing's trigger; the Counter on the blood
		// prefab counts blood spawned.
		MeleeBot bot = Bot<MeleeBot>(0, new Vector3(1.5f, 0f, 1.5f));
		GamePrefabs.instance.bloodPrefab.AddComponent<Counter>();
		Counter.woken = 0;
		WeaponController weapon = Find<WeaponController>();
		GameObject right = (GameObject)weapon.Get("rightAttackCollider");
		weapon.AttackRight();
		Assert.True(right.activeSelf);
		Engine.Frame(DT);
		// One frame with the trigger open lands one hit, leaving the bot at 15.
		Assert.Equal(15f, Hp(bot));
		Run(0.8f);
		Assert.False(right.activeSelf);
		weapon.AttackRight();
		// After 0.8 seconds the collider is off but the cooldown still refuses a right swing,
		// which also sets no trigger.
		Assert.False(right.activeSelf);
		weapon.AttackLeft();
		Run(0.3f);
		// Half a second past that, a right swing lands and kills: two attackRight triggers, one
		// death, one blood per hit.
		weapon.AttackRight();
		Engine.Frame(DT);
		Assert.True(Hp(bot) <= 0f);
		Assert.Equal(2, Count(player.playerAnimator, "attackRight"));
		Assert.Equal(1, Count((Animator)bot.Get("botAnimator"), "die"));
		Assert.Equal(2, Counter.woken);
		Assert.Contains("enemyKilled", string.Join(",", AudioSource.played));
	}

	[Fact]
	public void TouchShootsAnArrowOnlyAtAPointFarEnoughAheadWhenReadyAndStocked()
	{
		PlayerPrefs.SetInt("4type2", 2);
		Player player = Level();
		Run(2f);
		MeleeBot bot = Bot<MeleeBot>(0, new Vector3(0f, 0f, 12f));
		WeaponController weapon = Find<WeaponController>();
		Vector3 ahead = player.transform.position + new Vector3(0f, 0f, 5f);
		// A point 5 ahead and one 6 behind the rider are both rejected, and a touch over UI is
		// ignored, so no arrow is spent.
		Scenes.Touch(ahead, DT);
		Scenes.Touch(ahead - new Vector3(0f, 0f, 11f), DT);
		EventSystem.current.pointersOverUI.Add(0);
		Scenes.Touch(bot.transform.position, DT);
		EventSystem.current.pointersOverUI.Clear();
		Assert.Equal(2, weapon.arrows);
		Scenes.Touch(bot.transform.position, DT);
		// The first tap at the bot fires; the second comes within the bow's cooldown and fires
		// nothing, leaving 1 of 2 arrows.
		Scenes.Touch(bot.transform.position, DT);
		Assert.Equal(1, weapon.arrows);
		Run(1f);
		// The arrow reaches the bot, takes it to -10 and is removed.
		Assert.Equal(-10f, Hp(bot));
		Assert.Null(Find<PlayerArrow>());
		weapon.arrows = 0;
		Run(3f);
		// With no arrows no shot leaves even after the cooldown, so only one shoot trigger is
		// counted.
		Scenes.Touch(bot.transform.position, DT);
		Assert.Equal(0, weapon.arrows);
		Assert.Equal(1, Count(player.playerAnimator, "shoot"));
		Assert.True(player.playerAnimator.GetBool("bow"));
		// Shooting puts the animator in bow mode and a sword attack switches it back.
		weapon.AttackLeft();
		Assert.True(player.playerAnimator.GetBool("sword"));
	}

	// Patrols back along the track, turns on the rider inside agroDistance, chases and hits at its chance.
	void BotChargesAndHits(int index, string animatorField)
	{
		// Armour 1 makes hp start at 120 for the check below.
		PlayerPrefs.SetInt("3selected", 1);
		Player player = Level();
		Bot bot = Scenes.bots[index];
		float z = bot.transform.position.z;
		Run(2f);
		// Left alone for 2 seconds, the bot moves more than 2 back down the track toward a lower
		// waypoint without targeting the rider.
		Assert.True(bot.transform.position.z < z - 2f);
		Assert.True(((WayPoint)bot.Get("currentWayPoint")).transform.position.z < z);
		Assert.False((bool)bot.Get("myTargetIsPlayer"));
		// Placed 10 ahead with chanceToHit 0, it turns on the rider and swings, but no swing
		// lands, so hp stays 120.
		bot.Set("chanceToHit", 0f).transform.position = player.transform.position + new Vector3(0f, 0f, 10f);
		Run(3f);
		Assert.True((bool)bot.Get("myTargetIsPlayer"));
		Animator animator = (Animator)bot.Get(animatorField);
		Assert.True(Count(animator, "attack") > 0);
		Assert.Equal(120f, player.hpStat.value);
		bot.Set("chanceToHit", 100f);
		Run(1.1f);
		// At chanceToHit 100 a hit lands within 1.1 seconds, taking hp from 120 to 106.
		Assert.Equal(106f, player.hpStat.value);
	}

	[Fact]
	public void MeleeBotPatrolsChasesAndHits() => BotChargesAndHits(0, "botAnimator");

	[Fact]
	public void MountedBotPatrolsChasesAndHitsWithItsRider() => BotChargesAndHits(1, "horsemanAnimator");

	[Fact]
	public void RangedBotShootsOnceThenFlees()
	{
		Player player = Level();
		// The bot is 12 ahead with an agroDistance of 15, so it notices at once; moveSpeed 8 makes
		// its later flight measurable.
		RangeBot bot = Bot<RangeBot>(2, new Vector3(0f, 0f, 12f), 15f);
		bot.Set("moveSpeed", 8f);
		Run(1.1f);
		Arrow arrow = Find<Arrow>();
		// The arrow leaves pointing upward at a point 5 to 20 ahead of the rider and closes on it.
		Assert.True(arrow.transform.forward.y > 0.5f);
		Vector3 target = (Vector3)arrow.Get("target");
		Assert.InRange(target.z - player.transform.position.z, 5f, 20f);
		float gap = Vector3.Distance(arrow.transform.position, target);
		Run(0.3f);
		Assert.True(Vector3.Distance(arrow.transform.position, target) < gap);
		player.transform.position = arrow.transform.position;
		Engine.Frame(DT);
		// Moving the rider onto the arrow costs 15 hp in one frame and removes the arrow.
		Assert.Equal(85f, player.hpStat.value);
		Assert.Null(Find<Arrow>());
		float z = bot.transform.position.z;
		Run(3f);
		// After one shot the bot flees more than 10 up the track in 3 seconds.
		Assert.True(bot.transform.position.z > z + 10f);
		Assert.Equal(1, Count((Animator)bot.Get("botAnimator"), "attack"));
	}

	[Fact]
	public void FireballExplodesAtEachContact()
	{
		Player player = Level();
		GamePrefabs.instance.explodePrefab.AddComponent<Counter>();
		Counter.woken = 0;
		// Copies bot 3's projectile and launches it at a point, with 20 as the damage seen below.
		void Throw(Vector3 from, Vector3 to) => Object.Instantiate((GameObject)Scenes.bots[3].Get("arrow"), from, Quaternion.LookRotation(to - from))
			.GetComponent<Fireball>().InitializeAndRun(to, 20);
		Vector3 at = player.transform.position;
		Throw(at + new Vector3(10f, 3f, 0f), at + new Vector3(10f, -10f, 0f));
		Run(0.5f);
		// A fireball landing 10 to the side explodes once, deals nothing, and a Fireball object is
		// still found.
		Assert.Equal(1, Counter.woken);
		Assert.NotNull(Find<Fireball>());
		Assert.Equal(100f, player.hpStat.value);
		Throw(at + new Vector3(0f, 3f, 0f), at);
		Run(0.5f);
		Assert.Equal(2, Counter.woken);
		// One landing on the rider explodes again and takes 20 hp.
		Assert.Equal(80f, player.hpStat.value);
	}

	[Fact]
	public void AtZeroHpTheRiderDiesAndTheRunIsLostASecondLater()
	{
		Player player = Level(false);
		player.DamagePlayer(1000);
		Assert.False(player.isAlive);
		// Damage to a dead rider sets no further dmg trigger.
		player.DamagePlayer(10);
		Assert.Equal(1, Count(player.playerAnimator, "dmg"));
		Vector3 at = player.transform.position;
		Run(0.9f);
		Assert.False(Scenes.loseWindow.activeSelf);
		// The dead rider stays in place, and the lose window appears between 0.9 and 1.1 seconds.
		Assert.Equal(at, player.transform.position);
		Run(0.2f);
		Assert.True(Scenes.loseWindow.activeSelf);
		Assert.Equal(1, Count(player.horseAnimator, "die"));
	}

	[Fact]
	public void FireSpellTakesManaFliesDownTheTrackAndHitsABot()
	{
		Player player = Level();
		MeleeBot bot = Bot<MeleeBot>(0, new Vector3(0f, 0f, 30f));
		player.mpStat.regenRate = 0f;
		player.CastFireSpell();
		// With regen off the cast takes mana from 100 to 70.
		Assert.Equal(70f, player.mpStat.value);
		Run(2f);
		// The spell covers the 30 to the bot within 2 seconds, takes it to -10, and is gone by 3.1
		// seconds.
		Assert.Equal(-10f, Hp(bot));
		Run(1.1f);
		Assert.Null(Find<MovingSpell>());
	}

	[Fact]
	public void NoSpellWithoutMana()
	{
		Player player = Level();
		player.mpStat.regenRate = 0f;
		// 19 mana is below the cost of each spell, so none casts and nothing is spent.
		player.mpStat.SetValue(19f);
		player.CastFireSpell();
		player.CastWindSpell();
		player.CastShieldSpell();
		Engine.Frame(DT);
		Assert.Equal(19f, player.mpStat.value);
		Assert.Null(Find<MovingSpell>());
		Assert.Null(Find<ShieldSpell>());
	}

	[Fact]
	public void WindSpellClearsATrapItPasses()
	{
		Player player = Level(false);
		// After 2.5 seconds of riding, the spell passes only the first trap, turns it off and
		// plays trapDestroy.
		Run(2.5f);
		player.CastWindSpell();
		Run(3f);
		GameObject[] traps = (GameObject[])Find<ItemsArray>().Get("items");
		Assert.False(traps[0].activeSelf);
		Assert.True(traps[1].activeSelf);
		Assert.Contains("trapDestroy", AudioSource.played);
	}

	[Fact]
	public void ShieldStopsHitsOnlyWhileUp()
	{
		Player player = Level();
		// While up the shield blocks 20 damage; after 5.1 seconds it is gone and the same hit
		// takes 100 to 80.
		player.CastShieldSpell();
		Assert.NotNull(Find<ShieldSpell>());
		player.DamagePlayer(20);
		Assert.Equal(100f, player.hpStat.value);
		Run(5.1f);
		Assert.Null(Find<ShieldSpell>());
		player.DamagePlayer(20);
		Assert.Equal(80f, player.hpStat.value);
	}
}
