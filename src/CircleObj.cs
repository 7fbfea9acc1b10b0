/*
 * Moves a piece around a circle centred on one of the Board's orbit transforms, advancing its
 * angle each frame by its speed. When the piece comes within 1 unit of another start position, it
 * re-initialises onto that orbit. A piece marked iambullet skips orbiting and is instead fired
 * downward by a coroutine, which raises onHit or onMiss. Orbit index 2 sets isFinal, and a final
 * piece raises onDead when it nears gameOverTr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CircleObj : MonoBehaviour {
	/// <summary>
	/// Stays 0 until Init runs, so speed is 0 before then.
	/// </summary>
	float initCount = 0;
	

	public int debugType = 0;
	public int index = 0;
	bool isFinal;

	CSTATE cstate;
	public static Action<CircleObj, bool> onHit;
	public static Action onMiss;
	public static Action onDead;

	public CSTATE CState {
		get {
			return cstate;
		}
		set {
			cstate = value;
		}
	}

	public void SetIdle() {
		CState = CSTATE.IDLE;
	}
	public void SetWait() {
		CState = CSTATE.WAIT;
	}

	
	public bool iambullet;

	/// <summary>
	/// The checks run in order: a gap to the previous piece above 0.5, then Board.isMag, triple the
	/// speed, and WAIT gives 0. For example, _speed 2, initCount 1 and a gap of 0.7 give 6.
	/// </summary>
	public float speed {
		get {
			CircleObj obj = Board.Instance.GetPrev (this);
			if (obj!=null && (CState!=CSTATE.WAIT&&!Board.Instance.IsInitState)) {
				float dist = Vector3.Distance(obj.transform.position, transform.position);
				if(dist> 0.5f) {
					return _speed*3*initCount;				
				}
			}

			
			if (CState != CSTATE.WAIT) {
					if (Board.isMag) {
						return _speed*3*initCount;				
					}
			} 

			if (CState == CSTATE.WAIT) {
				return 0;
			}
			return _speed*initCount;
		}
		set {
			_speed = value;
		}
	}
	void Start () {
		
	}
	float _speed = 0;

	int type = 0;
	public int Type {
		get {
			return type;
		}
		set {
			debugType = value;
			type = value;
			GetComponent<tk2dSprite>().SetSprite (string.Format("candy{0}",value));
		}
	}
	

	List<Transform> orbits{
		get {
			return Board.Instance.orbits;
		}
	}
	float angle = 0;
	float dist = 0;

	int idx = -1;
	public void AddAngle(float f) {
		angle+=f;
	}
	public void Arounds(float dt , bool forward = true) {

		if (forward) {
			angle+=dt*speed;			
		} else {
			angle-=dt*speed;
		}
		// With dist 2 and angle 0, the piece sits 2 units right of the orbit centre, at z -1.
		Vector3 pos = new Vector3 (dist * Mathf.Cos(angle), dist * Mathf.Sin(angle),-1);
		transform.position = orbit.position + pos;

		int otherIdx = GetOtherIdx();
		if (otherIdx!=-1)  {
			Init (otherIdx, true);
		}
	}

	/// <summary>
	/// Also stores the found orbit index in idx, and returns null if orbit is not in the list.
	/// </summary>
	Transform startPosObj {
		get {
			List<Transform> startPosObjs= Board.Instance.startPosObjs;
			for (int i=0; i<orbits.Count; i++) {
				if (orbits [i] == orbit) {
					idx = i;
					return startPosObjs [i];
				}
			}
			return null;
		}
	}

	Transform _orbit;
	public Transform orbit {
		get {
			return _orbit;
		}
		set {
			_orbit = value;
		}
	}

	
	
	void Update () {
		if (iambullet) {
			return;
		}
		
		if (isFinal) {
			float r = Vector3.Distance (Board.Instance.gameOverTr.position, transform.position);
			if (r<1f) {
				onDead();
			}
		}

		Arounds (Time.deltaTime);
	}

	public void SetType(int _type) {
		Type = _type;
	}

	

	public void Init(int _idx, bool angleConnect=false) {
		initCount = 1;
		if (_idx==2) {
			isFinal = true;
		}
		// orbit must be assigned before startPosObj is read, because that lookup searches by
		// orbit.
		orbit = orbits [_idx];
		transform.position = startPosObj.position;
		dist = Vector3.Distance (startPosObj.position, orbit.position);
		// When handing off between orbits, the current angle is kept with a fixed offset instead
		// of being recomputed.
		if (!angleConnect) {
			angle = Mathf.Atan2(transform.position.y - orbit.position.y, transform.position.x - orbit.position.x);
		} else {
			angle-=56.6f;
		}
		
	}
	public void Fire(int _pick) {
		Board.PlayAtFile ("Kick");
		Type = _pick;
		StartCoroutine (IFire (_pick));		
	}
	IEnumerator IFire(int _pick) {
		float y = -0.5f;
		while (y>-5f) {
			// y drops 5 units per second from -0.5, so a miss is declared after about 0.9 seconds.
			y -= (Time.deltaTime*5f);
			transform.localPosition = new Vector3(0,y,-1);
			GameObject detect = Board.Instance.GetThatPosCircle(transform.position, _pick);
			if (detect!=null) {
				onHit (detect.GetComponent<CircleObj>(), true);
				Destroy (gameObject);
				yield break;
			}
			yield return null;
		}
		Destroy (gameObject);
		onMiss ();
	}

	public static float Angle (Vector3 from ,Vector3 to) {
		 // The clamp keeps rounding error from pushing Acos outside [-1, 1]; the result is in
		 // degrees.
		 return Mathf.Acos( Mathf.Clamp(Vector3.Dot(from.normalized , to.normalized) , -1 , 1)) * Mathf.Rad2Deg;
	}

	int GetOtherIdx() {
		List<Transform> startPosObjs= Board.Instance.startPosObjs;
		// The piece's own start position is skipped, and the first other one within 1 unit wins.
		for (int i=0; i<startPosObjs.Count; i++) {
			if (startPosObjs [i] == startPosObj) {
				continue;
			}
			float dist = Vector3.Distance(startPosObjs [i].position, transform.position);
			if (dist<1f) {
				return i;
			}
		}
		return -1;
	}
}
