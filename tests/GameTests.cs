/*
 * xUnit tests that each rebuild the board with Program.Load and advance the stub loop in
 * 0.02-second frames, then check orbit changes, speed rules, game over and shot outcomes. The
 * tests share the static Board fields and the Player lists, so Load's reset and the restoring of
 * isMag matter.
 */
using UnityEngine;
using Xunit;

public class GameTests {
	static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Player.Frame(0.02f);
		}
	}

	[Fact]
	public void CandyRidesTheOrbits() {
		Board board = Program.Load();
		CircleObj obj = board.AddCircle(2, 1);
		Assert.Equal("candy2", obj.GetComponent<tk2dSprite>().spriteName);
		// 70 frames are 1.4 seconds of game time.
		Frames(70);
		Assert.Same(board.orbits[1], obj.orbit);
		Frames(80);
		Assert.Same(board.orbits[2], obj.orbit);
	}

	[Fact]
	public void SpeedRules() {
		Board board = Program.Load();
		CircleObj head = board.AddCircle(0, 1);
		Frames(10);
		CircleObj tail = board.AddCircle(0, 1);
		Assert.Equal(3, tail.speed);
		board.IsInitState = true;
		Assert.Equal(1, tail.speed);
		Board.isMag = true;
		float mag = head.speed;
		head.SetWait();
		float wait = head.speed;
		Board.isMag = false;
		Assert.Equal(3, mag);
		Assert.Equal(0, wait);
	}

	[Fact]
	public void CandyAtTheGoalEndsTheGame() {
		Board board = Program.Load();
		board.AddCircle(0, 1).Init(2);
		Frames(100);
		Assert.True(board.IsGameOver);
	}

	[Fact]
	public void ShotMissesOtherTypeAndPopsItsOwn() {
		Board board = Program.Load();
		CircleObj obj = board.AddCircle(1, 1);
		obj.SetWait();
		// The shooter sits √2 units from the candy, one up and one along z.
		board.shooter.position = obj.transform.position + new Vector3(0, 1, 1);
		board.Shoot(0);
		Frames(50);
		Assert.Equal(1, board.misses);
		Assert.Contains(obj, board.circles);
		board.Shoot(1);
		Frames(10);
		Assert.Empty(board.circles);
	}
}
