/*
 * Builds a three-orbit board and drives a scripted game through the stub frame loop, printing the
 * candy list every 20 frames until the board reports game over.
 */
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	public static Board Load() {
		Player.Clear();
		Board board = new GameObject().AddComponent<Board>();
		for (int i = 0; i < 3; i++) {
			board.orbits.Add(new GameObject().transform);
			// Polar placement gives radii 3, 2.8 and 2.6 at angles 2.035, 3.535 and 5.035 radians,
			// all at z = -1.
			board.startPosObjs.Add(Place(3 - 0.2f * i, 2.035f + 1.5f * i, -1));
		}
		board.gameOverTr = Place(2.79f, 6.5f, -1);
		board.shooter = new GameObject().transform;
		board.shooter.position = new Vector3(-2.5f, 4, 0);
		return board;
	}

	static Transform Place(float radius, float angle, float z) {
		Transform tr = new GameObject().transform;
		tr.position = new Vector3(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle), z);
		return tr;
	}

	public static void Main() {
		Board board = Load();
		for (int frame = 0; !board.IsGameOver; frame++) {
			if (frame % 20 == 0 && frame < 200) {
				// Frames 0 to 180 spawn ten candies whose types cycle 0, 1, 2, 0, and so on.
				board.AddCircle(frame / 20 % 3, 0.5f);
			}
			if (frame == 60 || frame == 80) {
				board.Shoot(frame == 60 ? 1 : 2);
			}
			if (frame % 20 == 0) {
				Console.WriteLine("frame {0}: {1}; misses {2}", frame, string.Join(" ", board.circles.Select(c => "candy" + c.Type + "@orbit" + board.orbits.IndexOf(c.orbit))), board.misses);
			}
			Player.Frame(0.02f);
		}
		Console.WriteLine("game over");
	}
}
