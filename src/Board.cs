/*
 * Keeps the spawn-ordered candy list and the scene points, creates candies and bullets, and
 * handles the static CircleObj callbacks set in Awake; Shoot parents bullets to the shooter
 * without adding them to the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Board : MonoBehaviour {
	public static Board Instance;
	public static bool isMag;
	public bool IsInitState;
	public bool IsGameOver;
	public int misses;
	public List<Transform> orbits = new List<Transform>();
	public List<Transform> startPosObjs = new List<Transform>();
	public Transform gameOverTr;
	public Transform shooter;
	public List<CircleObj> circles = new List<CircleObj>();

	void Awake() {
		Instance = this;
		// The callbacks are static, so the most recently awakened Board owns them; a hit removes
		// the candy from the list before destroying it.
		CircleObj.onHit = (obj, hit) => {
			circles.Remove(obj);
			Destroy(obj.gameObject);
		};
		CircleObj.onMiss = () => misses++;
		CircleObj.onDead = () => IsGameOver = true;
	}

	public CircleObj GetPrev(CircleObj obj) {
		int i = circles.IndexOf(obj);
		// Null for the first candy and for one not in the list, where IndexOf gives -1.
		return i > 0 ? circles[i - 1] : null;
	}

	public GameObject GetThatPosCircle(Vector3 pos, int pick) {
		foreach (CircleObj obj in circles) {
			if (obj.Type == pick && Vector3.Distance(obj.transform.position, pos) < 0.5f) {
				return obj.gameObject;
			}
		}
		return null;
	}

	public static void PlayAtFile(string name) {
		AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>(name), Instance.transform.position);
	}

	public CircleObj AddCircle(int type, float speed) {
		CircleObj obj = NewCircle();
		obj.Type = type;
		obj.speed = speed;
		obj.Init(0);
		circles.Add(obj);
		return obj;
	}

	public void Shoot(int pick) {
		CircleObj obj = NewCircle();
		obj.transform.parent = shooter;
		obj.iambullet = true;
		obj.Fire(pick);
	}

	CircleObj NewCircle() {
		GameObject go = new GameObject();
		go.AddComponent<tk2dSprite>();
		// The sprite is added first, so it already exists when CircleObj is attached.
		return go.AddComponent<CircleObj>();
	}
}
