/// <summary>
/// Two states, IDLE and WAIT; a default-initialized CSTATE is IDLE.
/// </summary>
public enum CSTATE {
	IDLE,
	WAIT
}
