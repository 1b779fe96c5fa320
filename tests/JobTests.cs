/*
 * Drives the example's levels through Program.Start and Program.Play, or through Engine.Frame
 * directly when a frame needs a set number of physics steps. The tests check scene changes,
 * walking, levitation, the camera, the rituals at the altars, the demon friend, the boss and
 * quitting. Each test begins by loading a level, which clears the previous scene. The engine's
 * state is static and Time.time is never reset, so the tests run one at a time.
 */
using System;
using System.IO;
using EZCameraShake;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/JOBS.md, through the example's levels, then the rules they rest on.
public class JobTests {
	static GameObject Find(string name) => GameObject.Find(name);
	static GameObject Player => Find("player_placeholder");
	/// <summary>
	/// A sound from PlayClipAtPoint is an object named "One shot audio" that lasts its clip's 0.3
	/// seconds, so this finds only sounds from the last 15 frames.
	/// </summary>
	static bool Sounds(string clip) => Engine.objects.Exists(o => o.name == "One shot audio" && o.GetComponent<AudioSource>().clip.name == clip);

	static void Play(string level, params string[] lines)
	{
		Program.Start(level);
		foreach (string line in lines)
			Program.Play(line);
	}

	// Types the keys in frames of two physics steps and of none, as when the frame rate differs from the physics rate.
	static void Type(params KeyCode[] keys)
	{
		// Each key is held for one frame only, so every key counts as a new press.
		for (int i = 0; i < keys.Length; i++)
			Engine.Frame(new[] { keys[i] }, i % 2 == 0 ? 2 : 0);
	}

	[Fact]
	public void IntroMovieLoadsIntroWhenItStops()
	{
		// The movie lasts 100 frames: after 90 the video level is still loaded, and within 20 more
		// it ends and Intro, index 1, loads at the end of a frame.
		Play("Video", "90");
		Assert.Equal(0, Application.loadedLevel);
		Program.Play("20");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TitleLoadsLevelOneOnAnyKey()
	{
		// The empty line runs the frame in which Start runs; Space is then a new key, and level
		// "1" has index 2.
		Play("Intro", "");
		Assert.Equal(1, Application.loadedLevel);
		Program.Play("Space");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void PlayerWalksAtCappedSpeedAndLevitates()
	{
		Play("1", "RightArrow 20");
		Animator anim = Player.GetComponent<Animator>();
		// From x -8, twenty frames of 0.02 seconds ending at -6 mean a speed of 5 units a second.
		Assert.Equal(-6, Player.transform.position.x, 2);
		Assert.Equal(1f, anim.parameters["Speed"]);
		Assert.True(Sounds("walking"));
		Program.Play("LeftArrow 5");
		Assert.True(Player.transform.localScale.x < 0);
		Program.Play("UpArrow 10");
		Assert.True(Player.transform.position.y > -2.8f);
		Assert.Equal(true, anim.parameters["Levitate"]);
		Assert.True(Sounds("levitation"));
		Program.Play("60");
		// Sixty idle frames bring the player back down onto the ground's top at -3.
		Assert.Equal(-3, Player.transform.position.y, 2);
		Assert.Equal(false, anim.parameters["Levitate"]);
	}

	[Fact]
	public void CameraFollowsAFractionOfThePlayersX()
	{
		Play("1", "RightArrow 30");
		Vector3 camera = Find("Main Camera").transform.position;
		Assert.Equal(Player.transform.position.x * 2 / 8.74f, camera.x, 4);
		Assert.Equal(0, camera.y);
	}

	[Fact]
	public void SummoningRitualCompletes()
	{
		Play("1", "RightArrow 40", "");
		GameObject altar = Find("SummonAltar");
		Assert.Equal(8, altar.GetComponent<Light>().intensity);
		Assert.Equal("D", altar.GetComponent<Text>().text);
		Type(KeyCode.D, KeyCode.E, KeyCode.M);
		Assert.Equal(0, altar.GetComponent<Light>().intensity);
		Assert.True(Find("DemonFriend(Clone)"));
	}

	[Fact]
	public void RitualRestartsOnWrongKeyClearsOnLeavingAndIsSpentOnce()
	{
		// LeftShift and UpArrow leave the sequence at E, while X then restarts it at D with the
		// fail sound.
		Play("1", "RightArrow 40", "D", "LeftShift", "UpArrow", "20");
		GameObject altar = Find("SummonAltar");
		Assert.Equal("E", altar.GetComponent<Text>().text);
		Program.Play("X");
		Program.Play("");
		Assert.True(Sounds("fail"));
		Assert.Equal("D", altar.GetComponent<Text>().text);
		Program.Play("RightArrow 20");
		Assert.Equal("", altar.GetComponent<Text>().text);
		Assert.Equal(3.55f, altar.GetComponent<Light>().intensity);
		Program.Play("LeftArrow 20");
		Program.Play("20");
		Program.Play("D");
		Program.Play("E");
		Program.Play("M");
		Program.Play("RightArrow 20");
		Program.Play("LeftArrow 20");
		Program.Play("30");
		Program.Play("X");
		// Once the ritual is done, the altar stays dark and a wrong key plays no fail sound.
		Assert.Equal(0, altar.GetComponent<Light>().intensity);
		Assert.False(Sounds("fail"));
	}

	[Fact]
	public void DemonFriendFollowsFacesThePlayersWayAndIsReplaced()
	{
		Play("1", "RightArrow 40", "D", "E", "M");
		GameObject friend = Find("DemonFriend(Clone)");
		Transform follow = Player.transform.Find("PlayerFollow");
		Assert.True(Vector3.Distance(friend.transform.position, follow.position) < 0.5f);
		Assert.Equal("summoning", Player.GetComponent<AudioSource>().clip.name);
		Assert.True(Player.GetComponent<AudioSource>().isPlaying);
		Program.Play("LeftArrow 10");
		Program.Play("100");
		Assert.True(Vector3.Distance(friend.transform.position, follow.position) < 0.5f);
		Assert.Equal(-0.4f, friend.transform.localScale.x, 4);
		Player.GetComponent<PlayerControl>().Summon();
		Program.Play("");
		// The old clone is destroyed at the end of the frame, so it tests false, while a new clone
		// now answers to the name.
		Assert.False(friend);
		Assert.True(Find("DemonFriend(Clone)"));
	}

	[Fact]
	public void ExitLoadsLevelTwo()
	{
		Play("1", "RightArrow 100", "B", "A", "N", "RightArrow 150");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void RaisingSpellShakesCameraMovesPlatformAndStartsTheBoss()
	{
		Play("2", "RightArrow 40", "R", "I", "S", "E", "");
		CameraShaker shaker = Find("Main Camera").GetComponent<CameraShaker>();
		Assert.Equal(CameraShakeState.FadingIn, shaker.state);
		// One frame after E the platform has left -3.25, and 29 frames later it stands at the
		// target's -1.
		Assert.InRange(Find("Platform").transform.position.y, -3.2f, -3.1f);
		Program.Play("29");
		Assert.Equal(-1, Find("Platform").transform.position.y, 3);
		Assert.True(Find("Boss").GetComponent<BossScript>().follow);
		Assert.NotEqual(0, Find("Main Camera").transform.position.y);
		Program.Play("350");
		Assert.Equal(CameraShakeState.Inactive, shaker.state);
		Assert.Equal(0, Find("Main Camera").transform.position.y, 4);
	}

	[Fact]
	public void BossKillsThePlayerWhoKneelsAndNoLongerMoves()
	{
		Play("2", "RightArrow 40", "R", "I", "S", "E", "300");
		Assert.False(Player.GetComponent<PlayerControl>().alive);
		Assert.Equal("Kneel", Player.GetComponent<Animator>().state);
		float x = Player.transform.position.x;
		Program.Play("RightArrow 20");
		Assert.Equal(x, Player.transform.position.x);
	}

	[Fact]
	public void DeadPlayerAboveTheFloorDrops()
	{
		Play("2", "UpArrow 15");
		Find("Boss").transform.position = Player.transform.position;
		Program.Play("");
		Assert.Equal(10, Player.GetComponent<Rigidbody2D>().gravityScale);
		Assert.Null(Player.GetComponent<Animator>().state);
	}

	[Fact]
	public void DispellingRitualDestroysTheBoss()
	{
		Play("1", "RightArrow 100", "20");
		Type(KeyCode.B, KeyCode.A, KeyCode.N);
		Assert.Null(Find("Boss"));
		Assert.True(Sounds("success"));
		// Dispelling the boss after the platform has raised leaves the player's updates running clean.
		Play("2", "RightArrow 40", "R", "I", "S", "E");
		TextWriter stderr = Console.Error;
		StringWriter errors = new StringWriter();
		// Engine.Send writes any exception thrown in a script's message to Console.Error, so an
		// empty capture means none was thrown in these two frames.
		Console.SetError(errors);
		Player.GetComponent<PlayerControl>().Dispell();
		Program.Play("2");
		Console.SetError(stderr);
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void AcceptanceRitualSlamsTheBossAndTurnsTheOverlayWhite()
	{
		Play("2", "RightArrow 80", "20");
		Type(KeyCode.O, KeyCode.K);
		Assert.True(Sounds("success"));
		Program.Play("60");
		Assert.Equal(Color.white, Find("Overlay").GetComponent<Image>().color);
	}

	[Fact]
	public void TabReplaysAndEscapeQuits()
	{
		Play("1", "RightArrow 10", "Tab");
		// Tab puts the player back at the start x of -8.
		Assert.Equal(-8, Player.transform.position.x);
		Program.Play("Escape");
		Assert.True(Engine.quit);
	}
}
