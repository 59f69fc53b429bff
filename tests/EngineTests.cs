/*
 * Runs xUnit checks on sounds, stat bars, named events, the menu button, the rate panel, the
 * follow camera, world spawning and the item preview camera, each starting from the state the Game
 * constructor resets. A test either builds objects directly or loads a scene with Load, then moves
 * time on with Run or single Engine.Frame calls before asserting. Objects that need fields set are
 * kept inactive until those fields are assigned, so their start-up code sees them.
 */
using System.Collections.Generic;
using System.IO;
using BraroLia;
using MivoNor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Sounds, bars, events, menu button, rate panel, cameras, world start.</summary>
public class EngineTests : Game
{
	[Fact]
	public void AudioManagerPlaysLoadedClipsAndLogsUnknownOnes()
	{
		// Standard error is captured so the message for an unknown clip can be read back; it is
		// restored before any assert, so a failed assert cannot leave it redirected.
		var errors = new StringWriter();
		System.Console.SetError(errors);
		// One already in the scene is set up on first use too.
		new GameObject("AudioManager").AddComponent<AudioManager>();
		AudioManager.PlaySound("swordHit");
		// An unknown clip adds nothing to AudioSource.played but writes its name to standard
		// error.
		AudioManager.PlaySound("noSuchClip");
		AudioManager.PlayMusic("fire");
		// The second request for the same music adds no second entry, so played ends as just
		// swordHit and fire.
		AudioManager.PlayMusic("fire");
		System.Console.SetError(new StreamWriter(System.Console.OpenStandardError()) { AutoFlush = true });
		Assert.Equal(new[] { "swordHit", "fire" }, AudioSource.played);
		Assert.Contains("noSuchClip", errors.ToString());
	}

	[Fact]
	public void StatRegeneratesClampsAndFillsItsBar()
	{
		var g = new GameObject();
		g.SetActive(false);
		Stat stat = g.AddComponent<Stat>().Set("maxValue", 100f).Set("regenRate", 10f);
		stat.bar = g.AddComponent<Image>();
		g.SetActive(true);
		// 50 off a max of 100 leaves 50, so the bar fills 50/100 = 0.5.
		stat.ChangeValue(-50f);
		Assert.Equal(0.5f, stat.bar.fillAmount);
		// One second at 10 per second brings 50 to about 60; the range absorbs frame rounding.
		Run(1f);
		Assert.InRange(stat.value, 59.9f, 60.1f);
		// Five more seconds would pass 100, but the value stops at maxValue; below zero and
		// SetValue above max clamp the same way.
		Run(5f);
		Assert.Equal(100f, stat.value);
		stat.ChangeValue(-500f);
		Assert.Equal(0f, stat.value);
		stat.SetValue(500f);
		Assert.Equal(100f, stat.value);
		Assert.Equal(1f, stat.bar.fillAmount);
	}

	[Fact]
	public void EventListenersRunInOrderAndNotAfterRemoval()
	{
		var calls = new List<string>();
		UnityEngine.Events.UnityAction second = () => calls.Add("second");
		LANRIDOREventManager.AddEventListener("e", () => calls.Add("first"));
		// Listeners on one name run in the order added.
		LANRIDOREventManager.AddEventListener("e", second);
		LANRIDOREventManager.TriggerEvent("e");
		LANRIDOREventManager.RemoveEventListener("e", second);
		LANRIDOREventManager.TriggerEvent("e");
		// After removal only the first listener runs, and a name with no listeners adds no call
		// and throws nothing.
		LANRIDOREventManager.TriggerEvent("unknown");
		Assert.Equal(new[] { "first", "second", "first" }, calls);
	}

	[Fact]
	public void MenuButtonShowsOnlyWhileAMenuIsOpen()
	{
		// Scene 0 opens with a menu visible; one frame after every menu is hidden the button hides
		// too.
		Load(0);
		ShowHide showHide = Find<ShowHide>();
		Assert.True(showHide.btn1.activeSelf);
		foreach (GameObject menu in showHide.menu)
			menu.SetActive(false);
		Engine.Frame(DT);
		Assert.False(showHide.btn1.activeSelf);
	}

	[Fact]
	public void RatePanelLightsStarsAndOpensMailOrStore()
	{
		Load(0);
		RateAs rate = Scenes.ratePanel;
		// The company name, product name and bundle identifier feed the links the panel opens.
		Application.companyName = " Lanridor";
		Application.productName = "Game";
		Application.bundleIdentifier = "com.example.game";
		// A rating of 2 lights stars 0 and 1, hides their off stars, and opens a mail link with
		// productName as subject and the rating in the body.
		rate.RateAsButton(2);
		Assert.Equal(new[] { true, true, false, false, false }, System.Array.ConvertAll(rate.starsOn, s => s.activeSelf));
		Assert.False(rate.starsOff[1].activeSelf);
		Assert.Equal("mailto:rate08@mail.example?subject=Game&body=I rate this game at 2", Application.openedURL);
		// At 4 the store link by bundle identifier opens instead; under the other company name
		// even a rating of 1 opens the Amazon link.
		rate.RateAsButton(4);
		Assert.Equal("market://details?id=com.example.game", Application.openedURL);
		Application.companyName = "ValnoNix";
		rate.RateAsButton(1);
		Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=com.example.game", Application.openedURL);
		rate.gameObject.SetActive(false);
		Assert.False(rate.starsOn[0].activeSelf);
	}

	[Fact]
	public void CameraEasesBehindTheRiderAndLooksAtIt()
	{
		Transform rider = Level().transform;
		CameraFollow follow = Find<CameraFollow>();
		// The goal is the rider's position minus the offset; after half a second the camera is
		// nearer it, and its forward is within about 2.6 degrees of the rider (dot above 0.999).
		Vector3 goal = rider.position - (Vector3)follow.Get("offset");
		float before = Vector3.Distance(follow.transform.position, goal);
		Run(0.5f);
		Assert.True(Vector3.Distance(follow.transform.position, goal) < before);
		Assert.True(Vector3.Dot(follow.transform.forward, (rider.position - follow.transform.position).normalized) > 0.999f);
	}

	[Fact]
	public void WorldInitSpawnsEachPrefabOnce()
	{
		var prefabs = new[] { new GameObject(), new GameObject() };
		foreach (GameObject prefab in prefabs)
		{
			prefab.SetActive(false);
			// Prefabs stay inactive, so their own Counter never wakes; a count of 2 means each was
			// copied and woken once.
			prefab.AddComponent<Counter>();
		}
		// The count is static and survives between tests, so it is reset first.
		Counter.woken = 0;
		var world = new GameObject();
		world.SetActive(false);
		world.AddComponent<WorldInit>().prefs = prefabs;
		world.SetActive(true);
		Engine.Frame(DT);
		Assert.Equal(2, Counter.woken);
	}

	[Fact]
	public void ItemCameraMovesToItsItemPlusOffset()
	{
		Load(0);
		CameraitemRenderer preview = Find<CameraitemRenderer>();
		// The first argument indexes positions and the second indexes items: position 3 of item 2,
		// plus 3 back on z.
		preview.Render(3, 2);
		Assert.Equal(preview.items[2].positions[3] + new Vector3(0f, 0f, -3f), preview.transform.localPosition);
	}
}
