/*
 * Builds the menu and level scenes in code, and keeps static handles to the objects the scripted
 * session drives. Make creates each parentless object inactive and queues it in roots, while
 * children stay active themselves but inactive under their root. Fields are filled directly or
 * through Set. WakeAll then activates the roots in creation order and empties the list, so each
 * builder must end with it. Template objects are taken off roots, so they are never activated.
 */
using System.Collections.Generic;
using System.Linq;
using BraroLia.LANRIDORShop;
using BraroLia.LANRIDORShop.ItemsShop;
using BraroLia.LANRIDORShop.SkillsShop;
using BraroLia.Localization;
using HorseRideShooter;
using MivoNor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the scenes, which aren't written here: builds the menu (0) and the
/// level (1) in code from the project's classes, as a scene holds them. Objects are built inactive,
/// their fields set as the inspector would, then woken in order, the balance loader first.
/// Templates stay inactive.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Layer of the ground collider. The player's shootingLayerMask 1 &lt;&lt; 8 = 256 selects only
	/// this layer.
	/// </summary>
	public const int GROUND = 8;
	public static LANRIDORItemsShop[] itemsShops;
	public static CheatsPanel cheats;
	public static RateAs ratePanel;
	public static WayPoint[] track;
	public static Bot[] bots;
	public static GameObject loseWindow;

	/// <summary>
	/// Shared by both builders: filled by Make, emptied by WakeAll.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();

	public static void Register()
	{
		// Scene index 0 runs Menu and index 1 runs Level.
		SceneManager.builders[0] = Menu;
		SceneManager.builders[1] = Level;
	}

	// A finger put down on the screen where the point shows, for one frame.
	public static void Touch(Vector3 point, float deltaTime)
	{
		// Camera.main needs an object tagged "MainCamera", which only Level creates, so Touch
		// works only in the level.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = Camera.main.WorldToScreenPoint(point) } };
		Engine.Frame(deltaTime);
		// Clearing the touches after the frame makes the touch last exactly one frame.
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// The position is local. For a root it is the world position; for example, Make("WayPoint3",
	/// null, 0, 0, 60) sits at z = 60.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		var g = new GameObject(name);
		if (parent == null)
		{
			// Deactivating before any AddComponent delays each component's Awake and OnEnable
			// until WakeAll, so fields set by the builder are in place first.
			g.SetActive(false);
			roots.Add(g);
		}
		g.transform.SetParent(parent);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Template(string name)
	{
		GameObject g = Make(name);
		// Removed right after Make queued it, so WakeAll never activates it.
		roots.Remove(g);
		return g;
	}

	static Text Label(string name, Transform parent = null) => Make(name, parent).AddComponent<Text>();

	/// <summary>
	/// Names get index suffixes, for example "Sword0" to "Sword3".
	/// </summary>
	static GameObject[] Many(int count, string name, Transform parent = null) =>
		Enumerable.Range(0, count).Select(i => Make(name + i, parent)).ToArray();

	static void WakeAll()
	{
		// Creation order is wake order, which is why each builder makes the Loader first.
		foreach (GameObject g in roots)
			g.SetActive(true);
		roots.Clear();
	}

	static void Menu()
	{
		// First root, so the balance is loaded before the later objects wake.
		Make("Loader").AddComponent<LANRIDORBalanceLoader>();
		Make("GameManager").AddComponent<GameManager>();
		CameraitemRenderer[] previews = Many(3, "Preview").Select(g => g.AddComponent<CameraitemRenderer>().Set("offset", new Vector3(0f, 0f, -3f))).ToArray();
		// Each preview holds 6 types × 4 ids of positions at (id·3, type·3 − 100, 0). For example,
		// type 2, id 1 is at (3, −94, 0).
		foreach (CameraitemRenderer preview in previews)
			preview.items = Enumerable.Range(0, 6).Select(type => new CameraitemRenderer.posStruct {
				positions = Enumerable.Range(0, 4).Select(id => new Vector3(id * 3f, type * 3f - 100f, 0f)).ToArray() }).ToArray();
		// All six shops share these three textures and the three preview renderers.
		RenderTexture[] textures = { new RenderTexture(), new RenderTexture(), new RenderTexture() };

		GameObject slotTemplate = Template("ItemSlot");
		LANRIDORItemSlot slot = slotTemplate.AddComponent<LANRIDORItemSlot>();
		slot.icon = Make("Icon", slotTemplate.transform).AddComponent<RawImage>();
		slot.titleText = Label("Title", slotTemplate.transform);
		// Added beside the Text, because LANRIDORTextLocalizator writes to GetComponent<Text>() on
		// its own object.
		slot.costText = Label("Cost", slotTemplate.transform).gameObject.AddComponent<LANRIDORTextLocalizator>();
		slot.descriptionText = Label("Description", slotTemplate.transform);
		slot.buttonBuyItem = Make("Buy", slotTemplate.transform);
		slot.buttonSelectItem = Make("Select", slotTemplate.transform);
		// Six shops whose ITEMS_ID equals their array index, all sharing the one inactive slot
		// template.
		itemsShops = Enumerable.Range(0, 6).Select(type => {
			LANRIDORItemsShop shop = Make("ItemsShop" + type).AddComponent<LANRIDORItemsShop>();
			shop.ITEMS_ID = type;
			shop.rootGrid = Make("Grid", shop.transform).transform;
			shop.ItemPrefab = slotTemplate;
			shop.buttonPrev = Make("Prev", shop.transform);
			shop.buttonNext = Make("Next", shop.transform);
			shop.itemTextures = textures;
			shop.cameras = previews;
			return shop;
		}).ToArray();

		LANRIDORSkillsShop skills = Make("SkillsShop").AddComponent<LANRIDORSkillsShop>();
		skills.buttonPrev = Make("Prev", skills.transform);
		skills.buttonNext = Make("Next", skills.transform);
		skills.characterSlots = Many(4, "Character", skills.transform).Select(g => {
			LANRIDORCharacterSlot character = g.AddComponent<LANRIDORCharacterSlot>();
			character.nameText = g.AddComponent<Text>();
			return character;
		}).ToArray();
		skills.skillSlots = Many(4, "Skill", skills.transform).Select(g => {
			LANRIDORSkillSlot skill = g.AddComponent<LANRIDORSkillSlot>();
			skill.activeLevel = new Sprite { name = "active" };
			skill.availableLevel = new Sprite { name = "available" };
			skill.disabledLevel = new Sprite { name = "disabled" };
			// Each skill slot gets five level indicators.
			skill.levelIndicators = Many(5, "Level", g.transform).Select(l => l.AddComponent<Image>()).ToArray();
			skill.descriptionText = Label("Description", g.transform);
			skill.costText = Label("Cost", g.transform);
			skill.buyButton = Make("Buy", g.transform);
			skill.costObject = Make("CostObject", g.transform);
			return skill;
		}).ToArray();

		// Program reads this Text at the end of the session.
		Label("BalanceText").gameObject.AddComponent<GameTestBalance>();
		ratePanel = Make("RatePanel").AddComponent<RateAs>();
		ratePanel.starsOn = Many(5, "StarOn", ratePanel.transform);
		ratePanel.starsOff = Many(5, "StarOff", ratePanel.transform);
		ShowHide menuButton = Make("MenuButtons").AddComponent<ShowHide>();
		menuButton.menu = new[] { ratePanel.gameObject, skills.gameObject };
		menuButton.btn1 = Make("Back", menuButton.transform);
		cheats = Make("Cheats").AddComponent<CheatsPanel>();
		WakeAll();
	}

	static void Level()
	{
		// The level's balance loader is again the first root.
		Make("Loader").AddComponent<LANRIDORBalanceLoader>();
		// 16 waypoints, 20 units apart along z from 0 to 300, each 6 wide.
		track = Enumerable.Range(0, 16).Select(i => Make("WayPoint" + i, null, 0f, 0f, i * 20f).AddComponent<WayPoint>().Set("width", 6f)).ToArray();
		// The first waypoint has no previous and the last has no next, so GetNextWP returns null
		// at the track's end.
		for (int i = 0; i < track.Length; i++)
			track[i].Set("nextWP", i + 1 < track.Length ? track[i + 1] : null).Set("previousWP", i > 0 ? track[i - 1] : null);
		// A box 1 high, centred at y −0.5, so its top is at y 0. It spans x −100..100 and z
		// −100..400, covering the whole track.
		GameObject ground = Make("Ground", null, 0f, -0.5f, 150f);
		ground.layer = GROUND;
		ground.AddComponent<BoxCollider>().size = new Vector3(200f, 1f, 500f);
		GamePrefabs prefabs = Make("GamePrefabs").AddComponent<GamePrefabs>();
		prefabs.bloodPrefab = Template("Blood");
		prefabs.explodePrefab = Template("Explosion");
		GameObject eventSystem = Template("EventSystem");
		eventSystem.AddComponent<EventSystem>();
		Make("WorldInit").AddComponent<WorldInit>().prefs = new[] { eventSystem };

		GameObject rider = Make("Player");
		rider.tag = "Player";
		rider.AddComponent<SphereCollider>().radius = 1f;
		Player player = rider.AddComponent<Player>();
		// Hp has no regeneration, mp regenerates at 2, and endurance at 10.
		player.hpStat = Bar("Hp", 100f, 0f);
		player.mpStat = Bar("Mp", 100f, 2f);
		player.enduranceStat = Bar("Endurance", 100f, 10f);
		player.horseAnimator = Make("Horse", rider.transform).AddComponent<Animator>();

		WeaponController weapon = rider.AddComponent<WeaponController>().Set("player", player);
		weapon.swords = Many(4, "Sword", rider.transform);
		weapon.bows = Many(4, "Bow", rider.transform);
		weapon.arrowsText = Label("ArrowsText");
		// Two inactive trigger boxes, 1.5 units to the left and right of the rider.
		weapon.Set("leftAttackCollider", SwordTrigger("LeftAttack", rider.transform, -1.5f))
			.Set("rightAttackCollider", SwordTrigger("RightAttack", rider.transform, 1.5f))
			.Set("shootingLayerMask", (LayerMask)(1 << GROUND))
			.Set("arrowPrefab", Projectile<PlayerArrow>("PlayerArrow", 40f, 0.5f).gameObject);

		ShieldSpell shield = Make("Shield", rider.transform).AddComponent<ShieldSpell>();
		// Starts hidden; MagicController turns it on only for the shield's duration.
		shield.gameObject.SetActive(false);
		MagicController magic = rider.AddComponent<MagicController>().Set("player", player).Set("shield", shield)
			.Set("fireSpellPrefab", Projectile<MovingSpell>("FireSpell", 20f, 3f))
			.Set("windSpellPrefab", Projectile<WindSpell>("WindSpell", 20f, 3f));
		ArmorController armor = rider.AddComponent<ArmorController>().Set("player", player);
		armor.armors = Many(4, "Armor", rider.transform).Select(g => {
			g.AddComponent<Animator>();
			return new ArmorController.Armor { model = g };
		}).ToArray();
		HorseController horse = rider.AddComponent<HorseController>().Set("player", player);
		PotionController potions = rider.AddComponent<PotionController>().Set("player", player);
		// Index 0 is Heal and index 1 is Mana, matching GameManager's "4type0" and "4type1" keys.
		potions.potions = new[] { "Heal", "Mana" }.Select(n => new PotionController.Potion {
			countText = Label(n + "Count"), potionButton = Make(n + "Button").AddComponent<Button>() }).ToArray();
		player.Set("weaponController", weapon).Set("magicController", magic).Set("armorController", armor)
			.Set("horseController", horse).Set("potionsController", potions).Set("xMarker", Make("XMarker").transform);

		// Stays inactive until GameManager.LoseGame activates it, and Program polls it.
		loseWindow = Template("LoseWindow");
		Make("GameManager").AddComponent<GameManager>().Set("player", player).Set("targetWaypoint", track[0])
			.Set("weaponController", weapon).Set("potionController", potions).Set("loseWindow", loseWindow);
		GameObject camera = Make("MainCamera", null, 0f, 6f, -12f);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFollow>().Set("target", rider.transform).Set("offset", new Vector3(0f, -6f, 12f))
			.Set("moveSpeed", 5f).Set("rotateSpeed", 5f);

		// The melee bot sits at z 80 with 40 hp and speed 3. The mounted bot sits at z 280 with 80
		// hp and speed 12.
		MeleeBot melee = Enemy<MeleeBot>("MeleeBot", track[4], 40f, 3f);
		MountBot mount = Enemy<MountBot>("MountBot", track[14], 80f, 12f);
		mount.Set("horsemanAnimator", Make("Horseman", mount.transform).AddComponent<Animator>());
		// The archer sits at z 240 and the mage at z 260.
		RangeBot archer = Shooter("RangeBot", track[12], Projectile<Arrow>("Arrow", 15f, 0.5f));
		RangeBot mage = Shooter("MageBot", track[13], Projectile<Fireball>("Fireball", 12f, 0.8f));
		// Program relies on this order: melee first, mount second.
		bots = new Bot[] { melee, mount, archer, mage };

		// The traps sit at z 70 and z 170, midway between waypoints 3–4 and 8–9.
		GameObject[] traps = new[] { 3, 8 }.Select(i => {
			GameObject trap = Make("Trap" + i, null, 0f, 0f, i * 20f + 10f);
			trap.tag = "Trap";
			trap.AddComponent<BoxCollider>().size = new Vector3(4f, 1f, 1f);
			trap.AddComponent<ArrayItem>();
			return trap;
		}).ToArray();
		// ItemsArray.Awake gives each trap its index, 0 or 1, through the IArrayItem on it.
		Make("Traps").AddComponent<ItemsArray>().Set("items", traps);
		WakeAll();
	}

	static Stat Bar(string name, float max, float regen)
	{
		Stat stat = Make(name + "Bar").AddComponent<Stat>();
		stat.maxValue = max;
		stat.regenRate = regen;
		stat.bar = stat.gameObject.AddComponent<Image>();
		return stat;
	}

	static GameObject SwordTrigger(string name, Transform rider, float x)
	{
		GameObject g = Make(name, rider, x, 1f, 1.5f);
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(3f, 2f, 3f);
		g.AddComponent<PlayerAttackTrigger>();
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// An inactive template with a trigger sphere and its speed set through Set.
	/// </summary>
	static T Projectile<T>(string name, float speed, float radius) where T : MonoBehaviour
	{
		GameObject g = Template(name);
		SphereCollider sphere = g.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = radius;
		return g.AddComponent<T>().Set("speed", speed);
	}

	static RangeBot Shooter(string name, WayPoint wp, Arrow projectile)
	{
		// 25 hp and speed 8. The projectile's turn speed is 4, and the spawn point is 2 up and 1
		// forward in the bot's own space.
		RangeBot bot = Enemy<RangeBot>(name, wp, 25f, 8f).Set("arrow", projectile.Set("TurnSpeed", 4f).gameObject);
		return bot.Set("arrowSpawnPosition", Make("ArrowSpawn", bot.transform, 0f, 2f, 1f).transform);
	}

	static T Enemy<T>(string name, WayPoint wp, float maxHp, float speed) where T : Bot
	{
		// Placed 1 unit along x, level with its waypoint, and turned 180° about y.
		GameObject g = Make(name, null, 1f, 0f, wp.transform.position.z);
		g.tag = "Bot";
		g.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		g.AddComponent<SphereCollider>().radius = 1f;
		T bot = g.AddComponent<T>().Set("botAnimator", g.AddComponent<Animator>()).Set("maxHp", maxHp).Set("moveSpeed", speed)
			.Set("turnSpeed", 5f).Set("chanceToHit", 50f).Set("damage", 15).Set("attackSpeed", 1f).Set("attackDistance", 2.5f).Set("agroDistance", 15f);
		// The waypoint sends the bot placed on it onto the track.
		wp.Set("bots", new Bot[] { bot });
		return bot;
	}
}
