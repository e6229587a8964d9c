// Each test builds its scene with the start's own code and plays it with a player's input.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the static scene, input, time and saved settings, so the assembly disables
/// parallel runs; Start clears the saved settings and recaptures output each time.
/// </summary>
public class GameTests {
	/// <summary>
	/// Collects everything printed, where the stubs report sounds, animations and ad calls for the
	/// asserts to search.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	void Start(int level) {
		PlayerPrefs.DeleteAll();
		// The console is redirected before Game.Start so the scene's load and first frame are
		// captured.
		Console.SetOut(output);
		Game.Start(level);
	}

	static void Play(params string[] commands) {
		foreach (string command in commands) Game.Run(command);
	}

	/// <summary>Shoots wolf_0, then wolf_1 that the first kill releases: the target count of 2.</summary>
	static void ShootTheTargetCount() {
		Play("aim wolf_0", "tap fire", "aim wolf_1", "tap fire");
	}

	/// <summary>
	/// Looked up on each use, since a scene load replaces every object.
	/// </summary>
	static stats Stats => GameObject.Find("stats").GetComponent<stats>();
	static float Accel(int wolf) => Stats.wolves[wolf].GetComponent<wolf_controller>().accel;
	static Gun Gun => GameObject.Find("Player").GetComponent<Gun>();

	[Fact]
	public void PlayShowsTheMapAndItsMenuGoesBack() {
		Start(0);
		Play("tap play");
		// Find ignores inactive objects, so null here means hidden.
		Assert.Null(GameObject.Find("main"));
		Assert.NotNull(GameObject.Find("map"));
		Play("tap menu");
		Assert.NotNull(GameObject.Find("main"));
		Assert.Null(GameObject.Find("map"));
	}

	[Fact]
	public void SoundMutesAndUnmutesAndIsSaved() {
		Start(0);
		// Three more frames run before each check.
		Play("tap sound", "wait 0.1");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal("sound_pressed", GameObject.Find("sound").guiTexture.texture.name);
		Play("tap sound", "wait 0.1");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal("sound_normal", GameObject.Find("sound").guiTexture.texture.name);
		// A restart with the saved setting muted: the first press unmutes.
		PlayerPrefs.SetInt("sound", 1);
		Game.Start(0);
		Play("tap sound", "wait 0.1");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void OnlyAnUnlockedLevelLoads() {
		Start(0);
		Play("tap play", "wait 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("level_comp"));
		Assert.Equal("unlocked", GameObject.Find("level_1").guiTexture.texture.name);
		Assert.Equal("locked", GameObject.Find("level_2").guiTexture.texture.name);
		// Tapping a locked level leaves scene 0 loaded with the map still showing.
		Play("tap level_2");
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("map"));
		Play("tap level_1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void QuickStartLoadsTheFirstLevel() {
		Start(0);
		// The first tap hits main's play while the map is hidden; the second then finds the map's
		// quick-start play.
		Play("tap play", "tap play");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void FireShootsAndAMissChangesNothing() {
		Start(1);
		// The ray stops at the stag, which Build gives no Hit_Body, so the count stays at 2 and
		// only the shot sound is heard.
		Play("aim STAGE", "tap fire");
		Assert.Contains("sound shot", output.ToString());
		Assert.Equal("2", GameObject.FindWithTag("target").guiText.text);
	}

	[Fact]
	public void AShotWolfDiesAndReleasesTheNext() {
		Start(1);
		Play("aim wolf_0", "tap fire");
		Assert.Null(GameObject.Find("wolf_0"));
		Assert.Equal("1", GameObject.FindWithTag("target").guiText.text);
		Assert.Equal(0.55f, Accel(1));
		// Instantiate names its copy after the original plus (Clone).
		Assert.NotNull(GameObject.Find("blood(Clone)"));
		Assert.Contains("sound impact", output.ToString());
	}

	[Fact]
	public void ZoomGoesInAndOut() {
		Start(1);
		Play("tap zoom");
		Assert.True(Gun.Zooming);
		Assert.Equal(1, Gun.ZoomLevel);
		Assert.Contains("sound zoom_in", output.ToString());
		Play("tap zoom");
		Assert.False(Gun.Zooming);
		Assert.Equal(0, Gun.ZoomLevel);
		Assert.Contains("sound zoom_out", output.ToString());
	}

	[Fact]
	public void PauseFreezesAndItsMenuActs() {
		Start(1);
		Play("tap zoom", "tap pause");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(GameObject.Find("pause_menu"));
		Assert.Contains("interstitial shown", output.ToString());
		Assert.False(Gun.Zooming);
		Play("tap resume");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("pause_menu"));
		output.GetStringBuilder().Clear();
		Play("tap zoom");
		Assert.True(Gun.Zooming);
		Assert.Contains("sound zoom_in", output.ToString());
		Play("key escape");
		Assert.Equal(0, Time.timeScale);
		Play("tap retry");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("pause_menu"));
		Play("key escape", "tap menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void EscapeOnTheMainMenuQuits() {
		Start(0);
		Play("key escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void ShootingTheTargetCountDownWinsAndMapLoadsTheNextLevel() {
		Start(0);
		Play("tap play", "tap level_1");
		ShootTheTargetCount();
		// wait 5.5 is 165 frames; the panel must still be hidden then and shown within the next
		// 30.
		Play("wait 5.5");
		Assert.Null(GameObject.Find("level_up"));
		Play("wait 1");
		Assert.NotNull(GameObject.Find("level_up"));
		Assert.Contains("interstitial shown", output.ToString());
		Assert.Equal(3, PlayerPrefs.GetInt("level_comp"));
		Play("tap map");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Theory]
	[InlineData(2, 2, 2, "menu")]
	[InlineData(5, 6, 7, "map")]
	public void LevelCompAdvancesOnlyFromTheLevelJustOpened(int level, int saved, int expected, string button) {
		// Level 2 with level_comp 2 keeps 2 and leaves by menu; level 5 with 6 gives 7 and leaves
		// by map; both land in scene 0.
		Start(level);
		// Set after Start, which clears saved settings.
		PlayerPrefs.SetInt("level_comp", saved);
		ShootTheTargetCount();
		Play("wait 7");
		Assert.Equal(expected, PlayerPrefs.GetInt("level_comp"));
		Play("tap " + button);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TheWinWaitStallsWhilePaused() {
		Start(1);
		ShootTheTargetCount();
		// Escape sets timeScale to 0, so Frame adds no time and a WaitForSeconds routine cannot
		// wake however many frames run.
		Play("key escape", "wait 10");
		Assert.Null(GameObject.Find("level_up"));
		Play("tap resume", "wait 7");
		Assert.NotNull(GameObject.Find("level_up"));
	}

	[Fact]
	public void ACaughtPreyLosesTheLevel() {
		Start(1);
		GameObject goat = GameObject.Find("GOAT");
		// 390 frames; game_over must still be hidden then and shown within the next six seconds.
		Play("wait 13");
		Assert.Contains("wolf_0 plays standBite", output.ToString());
		Assert.Contains("sound attacked", output.ToString());
		Assert.Equal("death", goat.animation.playing);
		Assert.False(goat.collider.enabled);
		Assert.Null(GameObject.Find("game_over"));
		Play("wait 6");
		Assert.NotNull(GameObject.Find("game_over"));
		Play("tap retry");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(GameObject.Find("game_over"));
	}

	[Fact]
	public void FirePauseAndEscapeAreIgnoredUnderAnOverlay() {
		Start(1);
		// By 19 seconds game_over is up; the fire, pause and escape that follow must change
		// nothing.
		Play("wait 19", "aim wolf_1", "tap fire", "tap pause", "key escape");
		Assert.NotNull(GameObject.Find("game_over"));
		Assert.NotNull(GameObject.Find("wolf_1"));
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("pause_menu"));
	}

	[Fact]
	public void TheFreeWolfAlertsItsPreyThenRunsToBite() {
		Start(1);
		Transform wolf = GameObject.Find("wolf_0").transform, goat = GameObject.Find("GOAT").transform;
		while (Vector3.Distance(wolf.position, goat.position) >= 35) Play("wait 0.1");
		Play("wait 0.04");
		Assert.Contains("GOAT plays angry2", output.ToString());
		Assert.NotNull(GameObject.Find("beat(Clone)"));
		while (Vector3.Distance(wolf.position, goat.position) >= 10) Play("wait 0.1");
		Play("wait 0.04");
		Assert.Equal("runBite", wolf.gameObject.animation.playing);
	}

	[Theory]
	[InlineData(1, 1)]
	[InlineData(4, 2)]
	[InlineData(5, 3)]
	public void StatsFreezesWolvesByLevelAndNextWolfReleasesThem(int level, int free) {
		Start(level);
		// Level 1 frees wolf 0, level 4 wolves 0 and 1, level 5 wolves 0 to 2; free wolves read
		// accel 0.6, frozen ones 0.
		for (int i = 0; i < 4; i++) Assert.Equal(i < free ? 0.6f : 0, Accel(i));
		Stats.nextWolf();
		// After nextWolf, wolf 1 reads 0.55, or wolf 3 on level 5.
		Assert.Equal(0.55f, Accel(level == 5 ? 3 : 1));
	}

	[Fact]
	public void GrazingPreyRunsFromItsWolfToItsFinish() {
		Start(1);
		GameObject stag = GameObject.Find("STAGE");
		Assert.Equal("idle1", stag.animation.playing);
		Play("wait 1.9");
		Assert.Equal("run", stag.animation.playing);
		Play("wait 3");
		Assert.False(stag.activeSelf);
	}

	[Fact]
	public void GrazingPreyHearsTheWolfThatCatchesIt() {
		Start(5);
		// Reached through wolf_2's prey, since two objects are named GOAT and Find returns the
		// first goat.
		GameObject goat = Stats.wolves[2].GetComponent<wolf_controller>().waypoints[0].gameObject;
		Play("aim wolf_0", "tap fire", "wait 20");
		Assert.Contains("sound attacked", output.ToString());
		Assert.Equal("death", goat.animation.playing);
	}

	[Fact]
	public void TheGoatRunsWhenTheWolfWarnsItAndLeavesAtItsFinish() {
		Start(1);
		GameObject goat = GameObject.Find("GOAT");
		Play("wait 4");
		Assert.Equal("run", goat.animation.playing);
		// wolf_0, the goat's hunter, is shot first; 25 seconds later the goat must be inactive.
		Play("aim wolf_0", "tap fire", "wait 25");
		Assert.False(goat.activeSelf);
	}

	[Fact]
	public void ThePatrolWalksItsPointsInALoop() {
		Start(1);
		AnimControler deer = GameObject.Find("DEER").GetComponent<AnimControler>();
		List<string> route = new List<string> { deer.currentPoint.name };
		// Each step runs one frame, as 0.034 s rounds to 1, so 600 steps cover 20 seconds; each
		// new currentPoint is appended and the first four must loop back to point_1.
		for (int frame = 0; frame < 600; frame++) {
			Play("wait 0.034");
			if (deer.currentPoint.name != route[route.Count - 1]) route.Add(deer.currentPoint.name);
		}
		Assert.Equal(new[] { "point_1", "point_2", "point_3", "point_1" }, route.GetRange(0, 4));
	}

	[Fact]
	public void TheBannerIsRequestedWhenTheSceneStarts() {
		Start(1);
		// Printed during the load and first frame that Start runs.
		Assert.Contains("banner requested", output.ToString());
	}
}
