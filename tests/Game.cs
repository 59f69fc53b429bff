using System.Collections.Generic;
using BraroLia;
using BraroLia.LANRIDORShop.ItemsShop;
using BraroLia.Localization;
using HorseRideShooter;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The engine's state is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh engine, prefs and singletons, with the example's scenes.</summary>
public abstract class Game
{
	protected const float DT = 0.02f;

	protected Game()
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		LANRIDOREventManager.instance = null;
		LANRIDORVariables.instance = null;
		LANRIDORLocalization.instance = null;
		Input.touches = new Touch[0];
		CrossPlatformInputManager.SetAxis("Horizontal", 0f);
		CrossPlatformInputManager.SetAxis("Vertical", 0f);
		AudioSource.played.Clear();
		Random.InitState(1);
		Scenes.Register();
	}

	protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
	protected static int Money => PlayerPrefs.GetInt("money");
	protected static List<LANRIDORItemSlot> Slots(int type) => (List<LANRIDORItemSlot>)Scenes.itemsShops[type].Get("slots");

	protected static void Run(float seconds)
	{
		for (float t = 0f; t < seconds - 0.0001f; t += DT)
			Engine.Frame(DT);
	}

	protected static void Load(int scene)
	{
		SceneManager.LoadScene(scene);
		Engine.Frame(DT);
	}

	// The level with the horse held still, so the rider stays where a test puts it.
	protected static Player Level(bool still = true)
	{
		Load(1);
		if (still) Find<HorseController>().Set("speed", 0f);
		return Player.instance;
	}
}

/// <summary>Counts the copies woken, for what spawns prefabs.</summary>
public class Counter : MonoBehaviour
{
	public static int woken;
	void Awake() => woken++;
}
