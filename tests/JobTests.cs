/*
 * Plays the game only through Game.Run's typed commands and checks the scene, PlayerPrefs and the
 * captured console output. Each test gets a new instance whose constructor captures the console,
 * empties the in-memory PlayerPrefs and loads the menu through Game.Begin, so saved progress does
 * not pass from one test to the next. Button positions are screen pixels that the stub camera
 * turns into world points at 100 pixels a unit around 540,960.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the game offers, played through the start's commands, from a fresh menu.</summary>
public class JobTests {
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// Spawn 240,260 is spawnBouncy at world -3,-7, Piece 540,960 is the origin where pieces
	/// appear, and StartBox 540,460 is 0,-5; the tile points fall inside the first three menu
	/// insets.
	/// </summary>
	const string Tile1 = "200 1650", Tile2 = "550 1650", Tile3 = "890 1650", Spawn = "240 260", Piece = "540 960", StartBox = "540 460";
	/// <summary>
	/// Pause is world 4,8, Restart 2,8, Close -3,5 and Back 3,5.
	/// </summary>
	const string Pause = "940 1760", Restart = "740 1760", Close = "240 1460", Back = "840 1460";

	public JobTests() {
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		Game.Begin();
	}
	static void Run(params string[] lines) => Array.ForEach(lines, Game.Run);
	static GameObject[] Pieces => GameObject.FindGameObjectsWithTag("movables");
	static float Alpha(int tile) => Game.Find("tile" + tile).GetComponent<GUITexture>().color.a;
	static string Level => Application.loadedLevelName;
	/// <summary>
	/// The click loads levelOne at the end of its frame, the two hits follow in later frames, wait
	/// 1 runs 60 frames, and show runs the fresh menu scripts' Awake and Start before any check.
	/// </summary>
	static void WinLevelOne() => Run("click " + Tile1, "hit ball goal1", "hit ball goal2", "wait 1", "show");

	[Fact]
	public void FinishedLevelUnlocksOnlyTheNextTile() {
		WinLevelOne();
		Assert.Equal(new[] { 1f, 1f, 0.3f }, new[] { Alpha(1), Alpha(2), Alpha(3) });
	}

	[Fact]
	public void TileLoadsOnlyOnceThePreviousLevelIsComplete() {
		// A locked tile is tried by mouse and by touch, and neither may leave the menu.
		Run("click " + Tile2, "touch " + Tile2);
		Assert.Equal("menu", Level);
		WinLevelOne();
		Run("click " + Tile3);
		Assert.Equal("menu", Level);
		Run("touch " + Tile2);
		Assert.Equal("levelTwo", Level);
	}

	[Fact]
	public void KeysLoadLevelsByTheSameRule() {
		Run("key 2", "key 3");
		Assert.Equal("menu", Level);
		Run("key 1", "hit ball goal1", "hit ball goal2", "wait 1", "key 3");
		Assert.Equal("menu", Level);
		Run("key 2");
		Assert.Equal("levelTwo", Level);
	}

	[Fact]
	public void QClearsProgressAndLocksTheTiles() {
		WinLevelOne();
		Run("key q", "show");
		Assert.Equal(0, PlayerPrefs.GetInt("completedlevelOne", 0));
		Assert.Equal(0.3f, Alpha(2));
	}

	[Fact]
	public void EscapeQuitsAtTheMenuAndLeavesALevel() {
		Run("click " + Tile1, "key escape");
		Assert.Equal("menu", Level);
		Assert.False(Engine.quit);
		Run("key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SpawnButtonsPlacePiecesUpToTheLimitAndNotAfterTheStart() {
		// 540,260 and 840,260 are spawnRight and spawnLeft; the fifth click asks for a fourth
		// piece, beyond allowedBalls 3.
		Run("click " + Tile1, "click " + Spawn, "click 540 260", "click 840 260", "click " + Spawn);
		Assert.Equal(3, Pieces.Length);
		Assert.All(Pieces, p => Assert.Equal("(0.0, 0.0, 0.0)", p.transform.position.ToString()));
		Assert.Equal("0", Game.Find("counter").GetComponent<TextMesh>().text);
		Run("click " + Restart, "click " + StartBox, "click " + Spawn);
		Assert.Empty(Pieces);
	}

	[Fact]
	public void DragMovesOnlyTheTouchedPieceWhichTurnsSolidAtTheStart() {
		// Both pieces sit at the origin and the raycast takes the first collider in scene order,
		// so Pieces[0] is taken; drag 580,1000 is world 0.4,0.4.
		Run("click " + Tile1, "click " + Spawn, "click " + Spawn, "click " + Piece, "drag 580 1000");
		Assert.True(Pieces[0].collider2D.isTrigger);
		Assert.Equal("(0.4, 0.4, 0.0)", Pieces[0].transform.position.ToString());
		Assert.Equal("(0.0, 0.0, 0.0)", Pieces[1].transform.position.ToString());
		Run("click " + StartBox);
		Assert.False(Pieces[0].collider2D.isTrigger);
	}

	[Fact]
	public void StartBoxStartsTheRound() {
		Run("click " + Tile1, "click " + StartBox);
		Assert.Null(Game.Find("startBox"));
		Assert.True(gameMasterScript.gameHasStarted);
	}

	[Fact]
	public void PauseFreezesAndCloseUndoesEachStep() {
		Run("click " + Tile1, "click " + Back);
		Assert.Equal("levelOne", Level);
		Run("click " + Pause);
		Assert.Equal(0, Time.timeScale);
		Assert.All(new[] { "theMenu", "closeButton", "pauseTxt", "backButton" }, n => Assert.True(Game.Find(n).renderer.enabled));
		Run("click " + Close);
		Assert.Equal(1, Time.timeScale);
		Assert.All(new[] { "theMenu", "closeButton", "pauseTxt", "backButton" }, n => Assert.False(Game.Find(n).renderer.enabled));
		Assert.False(Game.Find("backButton").collider2D.enabled);
		Run("click " + Spawn, "click " + Pause, "click " + Restart, "show");
		Assert.Empty(Pieces);
		Assert.Equal(1, Time.timeScale);
		Run("click " + Pause, "click " + Back);
		Assert.Equal("menu", Level);
	}

	[Fact]
	public void BallCollectsEveryGoalOnceThenWins() {
		// If goal1 has left the scene by the second hit, that hit only prints "no such object" and
		// runs no frame; wait 2 is 120 frames.
		Run("click " + Tile1, "click " + Spawn, "click " + StartBox, "hit ball bouncy(Clone)", "hit ball goal1", "hit ball goal1", "wait 2");
		Assert.Contains("sound crash", output.ToString());
		Assert.Null(Game.Find("goal1"));
		Assert.DoesNotContain("sound yay", output.ToString());
		// The win takes one second in all: 0.9 s (54 frames) still finds levelOne, and 0.1 s more
		// (6 frames) reaches the menu.
		Run("hit ball goal2", "wait 0.9");
		Assert.Contains("sound yay", output.ToString());
		Assert.Equal("levelOne", Level);
		Run("wait 0.1");
		Assert.Equal("menu", Level);
		Assert.Equal(1, PlayerPrefs.GetInt("completedlevelOne", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("completedmenu", 0));
	}

	[Fact]
	public void FailZoneReloadsTheLevelAfterOneAndAHalfSeconds() {
		// wait 1.4 is 84 frames and the later wait 0.1 adds 6, so the reload that clears the
		// spawned piece comes at 90 frames, or 1.5 s.
		Run("click " + Tile1, "click " + Spawn, "hit ball failZone", "wait 1.4");
		Assert.Single(Pieces);
		Run("wait 0.1");
		Assert.Equal("levelOne", Level);
		Assert.Empty(Pieces);
	}

	[Fact]
	public void TutorialHintsFollowSpawnThenPiece() {
		Run("click " + Tile1, "show");
		Assert.True(Game.Find("hint1").renderer.enabled);
		Run("click " + Spawn);
		Assert.Equal(new[] { false, true, false }, new[] { "hint1", "hint2", "hint3" }.Select(n => Game.Find(n).renderer.enabled));
		Run("click " + Piece);
		Assert.Equal(new[] { false, false, true }, new[] { "hint1", "hint2", "hint3" }.Select(n => Game.Find(n).renderer.enabled));
	}
}
