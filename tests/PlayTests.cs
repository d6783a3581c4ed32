/*
 * Plays the game through Game.Read and Game.Play, as the console would, and checks the results on
 * the scene objects. Every test shares the engine's static scene, clock and input, so each one
 * starts with Open, which passes through the menu to a freshly laid level. Most tests first play
 * some idle frames so the mouse can settle, then move objects with Put to set up a case at the
 * resting height of 0.5.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayTests {
	// Leaves the last game through the menu (which removes the mouse), then lays out the level anew.
	static PlayerActions Open(int level) {
		Application.LoadLevel(0);
		// The first frame ends by loading level 0, which Play lays out as a menu, and the second
		// frame runs that menu scene once.
		Game.Play(2);
		Application.LoadLevel(level);
		Game.Play(1);
		return Find<PlayerActions>();
	}

	static T Find<T>() { return Object.FindObjectOfType<T>(); }

	static int Count<T>() { return Application.scene.Count(g => g.GetComponent<T>() != null); }

	static void Put(Component c, float x, float y) { c.transform.position = new Vector3(x, y, 0); }

	static void Read(params string[] lines) {
		foreach (string line in lines) Assert.True(Game.Read(line));
	}

	[Fact]
	public void MenuButtonsLoadTheirScenes() {
		foreach (var (word, level) in new[] { ("start", 3), ("credits", 1), ("directions", 2), ("menu", 0), ("tutorial", 11) }) {
			Open(0);
			Read(word);
			Assert.Equal(level, Application.loadedLevel);
		}
	}

	[Fact]
	public void RunsBothWaysFacingTheWayItRunsAndStops() {
		PlayerActions pA = Open(3);
		// Thirty idle frames let the mouse come to rest before any key is held.
		Read("30", "10 D");
		Assert.Equal(9, pA.rigid.velocity.x);
		Assert.True(pA.transform.position.x > 1);
		Assert.True(pA.transform.localScale.x > 0);
		Read("10 A");
		Assert.Equal(-9, pA.rigid.velocity.x);
		Assert.True(pA.transform.localScale.x < 0);
		Read("1");
		Assert.Equal(0, pA.rigid.velocity.x);
	}

	[Fact]
	public void JumpsOnceMoreInTheAirHigherButNotAThirdTime() {
		PlayerActions pA = Open(3);
		Read("30", "1 Space");
		float jump = pA.rigid.velocity.y;
		Assert.True(jump > 4);
		Read("10", "1 Space");
		float again = pA.rigid.velocity.y;
		Assert.True(again > jump * 2);
		Read("5", "1 Space");
		Assert.True(pA.rigid.velocity.y < again - 1);
	}

	[Fact]
	public void FallCostsALifeAndRespawns() {
		PlayerActions pA = Open(3);
		Read("30");
		// At x -20 the mouse is past the floor's left end at -15, so it falls.
		Put(pA, -20, 1);
		Read("60");
		Assert.Equal(1, pA.health);
		Assert.Equal(0, pA.transform.position.x);
	}

	[Fact]
	public void EnemyContactCostsALifeAndFlickersForASecond() {
		PlayerActions pA = Open(3);
		Read("30");
		Put(pA, Find<EnemyAi>().transform.position.x, 0.5f);
		Read("1");
		Assert.Equal(1, pA.health);
		Assert.False(pA.sr.enabled);
		Put(pA, 0, 0.5f);
		// 55 frames are 1.1 seconds at the fixed 0.02-second step.
		Read("55");
		Assert.True(pA.sr.enabled);
	}

	[Fact]
	public void NoLivesLeftLoadsTheMenuAndRemovesTheMouse() {
		PlayerActions pA = Open(3);
		Read("1");
		for (int i = 0; i < 2; i++) {
			Put(pA, -20, 1);
			Read("60");
		}
		Assert.Equal(0, Application.loadedLevel);
		Assert.Null(Find<PlayerActions>());
	}

	[Fact]
	public void PelletsCountUpAndSevenMakeALife() {
		PlayerActions pA = Open(3);
		// At 9 units a second, 20 frames move the mouse at most 3.6 units, which reaches the first
		// pellets at x 2 but not the last one at 8; the 40 further frames clear the row.
		Read("30", "20 D");
		Assert.Equal(7 - Count<HealthPellet>(), pA.pellet);
		Assert.InRange(pA.pellet, 1, 6);
		Read("40 D");
		Assert.Equal(0, Count<HealthPellet>());
		Assert.Equal(0, pA.pellet);
		Assert.Equal(3, pA.health);
	}

	[Fact]
	public void HudShowsLivesAndPelletsEveryFrame() {
		Open(3);
		Read("1");
		Assert.Equal("Lives: 2\n Pellet Count: 0", Find<UnityEngine.UI.Text>().text);
		Read("30", "20 D");
		Assert.EndsWith("Pellet Count: " + Find<PlayerActions>().pellet, Find<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void CrateIsLiftedCarriedAndThrownTheWayTheMouseFaces() {
		PlayerActions pA = Open(3);
		PickUps crate = Find<PickUps>();
		Read("30", "1 W");
		Assert.Null(crate.transform.parent);
		Put(pA, 11, 0.5f);
		// The empty frame between the W presses lets each press count as a new key-down.
		Read("1", "1 W");
		Assert.Same(pA.transform, crate.transform.parent);
		Read("10 A");
		Assert.Equal(pA.transform.position.x - 0.6f, crate.transform.position.x, 3);
		Assert.Equal(pA.transform.position.y + 1.2f, crate.transform.position.y, 3);
		Read("1", "1 W");
		Assert.Null(crate.transform.parent);
		Assert.Equal(-28, crate.GetComponent<Rigidbody2D>().velocity.x);
	}

	[Fact]
	public void OnlyAFastCrateRemovesAnEnemy() {
		PlayerActions pA = Open(3);
		PickUps crate = Find<PickUps>();
		Read("1");
		Put(crate, Find<EnemyAi>().transform.position.x, 0.4f);
		Read("20");
		Assert.NotNull(Find<EnemyAi>());
		Put(pA, 15, 0.5f);
		Put(crate, 15, 0.4f);
		// Lift the crate, release the key, throw it, then give it 30 frames to reach the enemy at
		// x 22.
		Read("1", "1 W", "1", "1 W", "30");
		Assert.Null(Find<EnemyAi>());
	}

	[Fact]
	public void CheeseTakesTheControlsForTwoSecondsWhileTheViewWobbles() {
		PlayerActions pA = Open(3);
		Read("30");
		Put(pA, 13, 0.5f);
		// Five frames at 9 units a second carry the mouse's right edge from 13.5 past the cheese's
		// left edge at 13.85.
		Read("5 D");
		Assert.False(pA.enabled);
		Assert.NotEqual(60, Find<Camera>().fieldOfView);
		float x = pA.transform.position.x;
		Read("50 D");
		Assert.Equal(x, pA.transform.position.x);
		Read("60");
		Assert.True(pA.enabled);
		Assert.Null(Find<Cheese>());
	}

	[Fact]
	public void EnemyTurnsEveryTwoSecondsAndWalksTowardTheMouseInSight() {
		PlayerActions pA = Open(3);
		EnemyAi enemy = Find<EnemyAi>();
		Read("1");
		Assert.Equal(-1, enemy.transform.localScale.x);
		Assert.Equal(2, enemy.GetComponent<Rigidbody2D>().velocity.x);
		Read("105");
		Assert.Equal(1, enemy.transform.localScale.x);
		float x = enemy.transform.position.x;
		Put(pA, x - 8, 0.5f);
		Read("150");
		Assert.Equal(1, enemy.transform.localScale.x);
		Assert.True(enemy.transform.position.x < x - 5);
	}

	[Fact]
	public void SnakeTurnsEveryOnePointTwoSecondsAndSpitsAtTheMouseInSight() {
		PlayerActions pA = Open(3);
		Snake snake = Find<Snake>();
		Read("1");
		Assert.Equal(4.2f, snake.GetComponent<Rigidbody2D>().velocity.x);
		// 66 frames, or 1.32 seconds, have passed since the level was laid, which is past the
		// 1.2-second turn.
		Read("65");
		Assert.Equal(-4.2f, snake.GetComponent<Rigidbody2D>().velocity.x);
		Put(pA, snake.transform.position.x - 6, 0.5f);
		Read("1");
		Assert.Equal(-2, snake.GetComponent<Rigidbody2D>().velocity.x);
		Assert.Equal(-19, Find<venom>().GetComponent<Rigidbody2D>().velocity.x);
		// The first venom is gone within 41 frames, and a new one has been spat within five frames
		// after that.
		Read("40");
		Assert.Equal(0, Count<venom>());
		Read("5");
		Assert.Equal(1, Count<venom>());
	}

	[Fact]
	public void VenomTakesAShareOfTheLivesAndIsGone() {
		PlayerActions pA = Open(3);
		Read("1");
		Put(pA, Find<Snake>().transform.position.x + 6, 0.5f);
		Read("20");
		Assert.Equal(2 * (1 - 0.0259f), pA.health, 4);
		Assert.Equal(0, Count<venom>());
	}

	[Fact]
	public void PlatformLetsTheMouseUpThroughThenHoldsItAndWhatRestsInIt() {
		PlayerActions pA = Open(3);
		PickUps crate = Find<PickUps>();
		// The platform spans x 4 to 8 and y 3.25 to 3.75, so 4.15 is where the 0.8-tall crate
		// rests on top and 3.25 is the platform's bottom.
		Put(crate, 4.5f, 5);
		Read("1");
		Put(pA, 7, 0.5f);
		Read("40");
		Assert.True(crate.GetComponent<Rigidbody2D>().isKinematic);
		Assert.InRange(crate.transform.position.y, 3.25f, 4.15f);
		// Two jumps carry the mouse up through the platform; 4.25 is the top at 3.75 plus the
		// mouse's half height.
		Read("1 Space", "12", "1 Space", "150");
		Assert.Equal(4.25f, pA.transform.position.y, 3);
		Assert.False(crate.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(4.15f, crate.transform.position.y, 3);
	}

	[Fact]
	public void PlatformHitFromBelowTurnsPassableAfterThreeSeconds() {
		PlayerActions pA = Open(3);
		Read("1");
		Put(pA, 7, 0.5f);
		Read("1 Space", "12", "1 Space", "150");
		Put(pA, 7, 0.5f);
		// Jumping again straight away ends back on the floor at 0.5, but after 100 more frames the
		// same jumps reach the top again.
		Read("1 Space", "12", "1 Space", "60");
		Assert.Equal(0.5f, pA.transform.position.y, 3);
		Read("100", "1 Space", "12", "1 Space", "150");
		Assert.Equal(4.25f, pA.transform.position.y, 3);
	}

	[Fact]
	public void MouseHoleLeadsToTheNextLevelWithTheSameMouseAtItsRespawn() {
		foreach (var (from, to) in new[] { (3, 4), (10, 0), (11, 0) }) {
			PlayerActions pA = Open(from);
			Read("1");
			// The hole spans x 65.5 to 66.5, so a mouse at 65 just touches its left edge, and
			// touching counts because contacts allow an overlap down to -0.001.
			Put(pA, 65, 0.5f);
			Read("2");
			Assert.Equal(to, Application.loadedLevel);
			// Leaving level 10 or 11 loads the menu, where no mouse remains; otherwise the same
			// mouse object is found at the respawn x of 0.
			Assert.Equal(to > 0 ? pA : null, Find<PlayerActions>());
			if (to > 0) Assert.Equal(0, pA.transform.position.x);
		}
	}
}
