// One test for each job of the game, through the scenes that the start builds and the commands that it reads.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through a Host that reads text commands (clicks and touches at screen points,
/// key presses and holds, mouse looks and frame waits). It checks what the engine drew, what the
/// host printed and the static state of the game classes. xUnit builds a new instance for each
/// test, so each test gets its own temp prefs file and host. Restart builds another host on the
/// same writer and prefs file, which is how saved settings get read back. Tests run one at a time
/// because they share statics such as Engine.prefsFile, GameManager.cash and Time.timeScale.
/// </summary>
public class GameTests {
	readonly StringWriter output = new StringWriter();
	Host host;

	public GameTests() {
		Engine.prefsFile = Path.GetTempFileName();
		Restart();
	}

	void Restart() {
		host = new Host(output);
		host.Start();
	}

	// Runs the commands; returns what they printed.
	string Run(params string[] commands) {
		// Measuring the writer's length first lets each call return only its own output, even
		// after Restart has reused the writer.
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands) host.Run(command);
		return output.ToString().Substring(from);
	}

	/// <summary>
	/// Matches by prefix, so "label cash" finds the entry whatever rectangle and text follow it.
	/// </summary>
	bool Drawn(string what) => Engine.drawn.Any(d => d.StartsWith(what));

	/// <summary>
	/// The first test sees Level1 loaded five frames after this click, so thirty frames leave room.
	/// </summary>
	void ToLevel() => Run("click 1000 540", "wait 30");

	static GameObject Find(string name) => GameObject.Find(name);

	// Fires single shots until the condition holds or ten seconds pass.
	void FireUntil(Func<bool> done) {
		// The condition is checked before each pass, so nothing runs if it already holds. Pressing
		// on every 20th pass spaces shots 20 frames apart.
		for (int i = 0; i < 600 && !done(); i++) Run(i % 20 == 0 ? "key LeftControl" : "wait 1");
	}

	[Fact]
	public void PlayLoadsTheLevelWithAProgressBar() {
		// One frame after the click, the loading screen has replaced the menu's play button.
		Run("click 1000 540", "wait 1");
		Assert.True(Drawn("texture loadingtext") && Drawn("texture fullProgressBar"));
		Assert.False(Drawn("button play"));
		Run("wait 4");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.True(Drawn("label ammo"));
	}

	[Fact]
	public void HelpClosesOnAClickOrEscape() {
		Run("click 150 180", "wait 1");
		Assert.True(Drawn("texture helpScreen"));
		Run("click 10 700", "wait 1");
		Assert.False(Drawn("texture helpScreen"));
		// Escape must close help without also opening the quit dialog.
		Run("click 150 180", "key Escape");
		Assert.False(Drawn("texture helpScreen") || Drawn("texture quittex"));
	}

	[Fact]
	public void SettingsAreSavedAndReadBackAtTheNextStart() {
		Run("click 150 270", "wait 1");
		Assert.True(Drawn("button soundOn") && Drawn("button musicOn"));
		// The click at 500,420 turns sound off and the one at 1000,420 turns music off.
		Run("click 500 420", "click 1000 420", "wait 1");
		Assert.True(Drawn("button soundOff") && Drawn("button musicOff"));
		Assert.False(Find("menu").audio.isPlaying);
		Assert.Equal(0, AudioListener.volume);
		Run("click 750 500", "wait 1");
		Assert.False(Drawn("texture settingbg"));
		Run("click 150 270", "key Escape");
		Assert.False(Drawn("texture settingbg"));

		// The new host reads the same prefs file, so the settings from before Restart must still
		// apply.
		Restart();
		Run("wait 1");
		Assert.False(Find("menu").audio.isPlaying);
		Run("click 150 270", "click 1000 420", "wait 1");
		Assert.True(Find("menu").audio.isPlaying);
		Assert.Equal(1, AudioListener.volume);
		Run("click 750 500");
		ToLevel();
		// Sound is still off from the saved prefs, so the level starts at volume 0 even though the
		// menu read 1 once music was back on.
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void MoreGamesAndShareOpenTheirPages() {
		string log = Run("click 150 370", "click 150 470");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer", log);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details", log);
	}

	[Fact]
	public void EscapeAsksBeforeQuitting() {
		Run("key Escape");
		Assert.True(Drawn("texture quittex"));
		Run("click 400 400", "wait 1");
		Assert.False(Drawn("texture quittex"));
		Run("key Escape");
		// Confirming quit makes host.Run report false.
		Assert.False(host.Run("click 800 400"));
	}

	[Fact]
	public void TheHudShowsSavedCashAndTheButtonsAtAStop() {
		// Written before Restart so that the new host reads 250 cash at its start.
		File.WriteAllText(Engine.prefsFile, "cash=250\n");
		Restart();
		ToLevel();
		Assert.True(Drawn("label cash (204.8, 21.6, 179.2, 151.2) \"250\""));
		Assert.True(Drawn("label ammo (1081.6, 57.6, 179.2, 151.2) \"30\""));
		Assert.True(Drawn("texture crosshair") && Drawn("texture FireTexture") && Drawn("texture gunhitTexture") && Drawn("texture clockFG"));
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void PauseStopsTimeAndShowsOneAdPerLevelLoad() {
		ToLevel();
		// Pausing stops time, mutes audio and logs one interstitial ad.
		string log = Run("click 40 40", "wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Drawn("texture pausetex"));
		Assert.Contains("interstitial", log);
		Run("click 400 260");
		Assert.Equal(1, Time.timeScale);
		// A second pause in the same level load logs no ad.
		Assert.DoesNotContain("interstitial", Run("key Escape", "key Escape"));
		Run("key Escape", "click 800 400", "wait 1");
		Assert.Equal(1, Time.timeScale);
		// After the click at 800,400, the next pause shows an ad again.
		Assert.Contains("interstitial", Run("key Escape"));
		Run("click 500 550", "wait 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ABulletKillsTheRifleEnemy() {
		ToLevel();
		// Holding fire for one frame fires one bullet, which kills patrolenemy1 for 50 cash.
		string log = Run("hold LeftControl 1", "wait 20");
		Assert.Contains("patrolenemy1", log);
		Assert.Equal(50, GameManager.cash);
		Assert.Equal(29, firebutton.ammo);
		Assert.True(Find("patrolenemy1").animation.IsPlaying("death_belt"));
		Assert.NotNull(Find("blood(Clone)"));
		// The second shot spends ammo but pays nothing, since the enemy is already dead.
		Run("wait 20", "touch 1100 100");
		Assert.Equal(28, firebutton.ammo);
		Run("wait 20");
		Assert.Equal(50, GameManager.cash);
	}

	[Fact]
	public void HoldingFireShootsOnceEveryThreeTenthsOfASecondUntilTheAmmoRunsOut() {
		ToLevel();
		// Thirty frames of holding give two shots, at frames 0 and 18 with 0.3 s at 60 frames per
		// second, so 30 falls to 28.
		Run("look 0 4", "hold LeftControl 30");
		Assert.Equal(28, firebutton.ammo);
		// The touch button fires at the same rate: two more shots bring it to 26.
		Run("wait 20", "stay 1100 100 30");
		Assert.Equal(26, firebutton.ammo);
		Run("hold LeftControl 600");
		Assert.Equal(0, firebutton.ammo);
		// Once ammo is 0, a press creates no bullet.
		Run("wait 500", "key LeftControl", "wait 1");
		Assert.Null(Find("bullet(Clone)"));
	}

	[Fact]
	public void TheVehicleExplodesAfterTenHitsAndSurfacesShowTheirImpact() {
		ToLevel();
		Run("look 3 0");
		// Each shot is given 20 frames to land; nine hits must not yet destroy the jeep.
		for (int i = 0; i < 9; i++) Run("key LeftControl", "wait 20");
		Assert.Equal(9, firebutton.bullethitvehicle);
		Assert.Null(Find("explosion(Clone)"));
		Run("key LeftControl", "wait 10");
		Assert.NotNull(Find("explosion(Clone)"));
		Run("wait 50");
		Assert.Null(Find("jeep"));
		// Each look aims at a different surface, and its impact effect must appear within 20
		// frames while the bullet is removed.
		foreach ((string look, string effect) in new[] { ("look -6 0", "concrete chips(Clone)"), ("look 9 0", "wood chips(Clone)"), ("look -6 -2", "dirt(Clone)") }) {
			Run(look, "wait 20", "key LeftControl");
			bool seen = false;
			for (int i = 0; i < 20; i++) {
				Run("wait 1");
				seen |= Find(effect) != null;
			}
			Assert.True(seen, effect);
			Assert.Null(Find("bullet(Clone)"));
		}
	}

	[Fact]
	public void SpaceTogglesTheScope() {
		ToLevel();
		// 120 frames let the zoom settle within half a degree of 9, and sensitivityX halves from
		// 15 to 7.5.
		Run("key Space", "wait 120");
		Assert.Equal(9, Camera.main.fieldOfView, 0.5);
		Assert.Equal(7.5f, Camera.main.GetComponent<MouseLook>().sensitivityX);
		Run("key Space", "wait 120");
		Assert.Equal(60, Camera.main.fieldOfView, 0.5);
		Assert.Equal(15f, Camera.main.GetComponent<MouseLook>().sensitivityX);
	}

	[Fact]
	public void GunHitPlaysItsClip() {
		ToLevel();
		Animation gun = Find("gun").animation;
		Run("key F");
		Assert.True(gun.IsPlaying("gunhitAnim"));
		// Clearing the clip proves that the touch, not the earlier F key, started it.
		gun.playing = null;
		Run("touch 1150 300");
		Assert.True(gun.IsPlaying("gunhitAnim"));
	}

	[Fact]
	public void EnemiesWalkUpTurnAndShoot() {
		ToLevel();
		Run("wait 240");
		GameObject enemy = Find("patrolenemy1");
		// Enemies stop five units from the player, attacking and facing y = 180.
		Assert.Equal(5, Vector3.Distance(enemy.transform.position, Find("player 1").transform.position), 0.5);
		Assert.True(enemy.animation.IsPlaying("attackAnim"));
		Assert.Equal(180, enemy.transform.eulerAngles.y, 1);
		Assert.True(GameManager.MAX_HEALTH < 1000);
		// Moving the player shows that the enemy follows and keeps the same five-unit gap.
		Find("player 1").transform.position = new Vector3(0, 0, -20);
		Run("wait 180");
		Assert.Equal(5, Vector3.Distance(enemy.transform.position, Find("player 1").transform.position), 0.5);
	}

	[Fact]
	public void AtNoHealthTheMissionFails() {
		ToLevel();
		// Polls in 60-frame steps, up to 100 times, until health reaches 0.
		for (int i = 0; i < 100 && GameManager.currentHealth > 0; i++) Run("wait 60");
		Run("wait 1");
		Assert.True(Find("player 1").animation.IsPlaying("Dead_2"));
		Assert.False(Drawn("texture missionFailedtex"));
		// The failure screen appears only after a delay, during which the field of view widens
		// past 85.
		Run("wait 110");
		Assert.True(Drawn("texture missionFailedtex"));
		Assert.True(Camera.main.fieldOfView > 85);
		Run("click 400 400", "wait 1");
		// The click at 400,400 restores MAX_HEALTH to 1000.
		Assert.Equal(1000, GameManager.MAX_HEALTH);
	}

	[Fact]
	public void ClearingFourWavesWalksThePlayerOnAndCompletesTheMission() {
		ToLevel();
		string[] enemies = { "patrolenemy1", "patrolenemy2", "stairdownEnemy1", "stairdownEnemy2" };
		for (int wave = 0; wave < 4; wave++) {
			Assert.False(GameManager.missionCleared);
			Assert.True(Find("wave " + (wave + 1)).activeSelf);
			FireUntil(() => Find(enemies[wave]) == null);
			if (wave == 0) {
				Run("wait 110");
				// Clearing wave one lifts barrier2's FreezeAll, so the stub's Step can move it;
				// barrier1 disappears within 120 more frames.
				Assert.Equal(RigidbodyConstraints.None, Find("barrier2").rigidbody.constraints);
				Assert.NotNull(Find("barrier1"));
				Run("wait 120");
				Assert.Null(Find("barrier1"));
				Assert.NotNull(Find("barrier2"));
			}
			if (wave < 3) {
				Run("wait 150");
				// After each of the first three waves the player walks 40 units on: to z = 40, 80
				// and 120.
				Assert.Equal(40 * (wave + 1), Find("player 1").transform.position.z, 0.01);
				Assert.True(Drawn("texture FireTexture"));
			}
		}
		FireUntil(() => Find("tower enemy") == null);
		Assert.Contains("Mission Cleared", Run("wait 1"));
		Assert.True(Drawn("texture missionCompletetex"));
		Run("click 800 400", "wait 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheMouseTurnsTheCameraWithinItsLimitsUnlessPaused() {
		ToLevel();
		Transform camera = Camera.main.transform;
		Run("look 2 0");
		// A look of 2 at sensitivityX 15 turns the camera 2 × 15 = 30 degrees.
		Assert.Equal(30, camera.localEulerAngles.y, 1);
		Run("look 0 10");
		// 300 is how a pitch of -60 degrees reads in localEulerAngles.
		Assert.Equal(300, camera.localEulerAngles.x, 1);
		// While paused, the same look leaves the yaw at 30.
		Run("key Escape", "look 2 0");
		Assert.Equal(30, camera.localEulerAngles.y, 1);
	}
}
