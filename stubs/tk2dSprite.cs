// Stand-in for 2D Toolkit's sprite: it keeps the name of the sprite it shows.
public class tk2dSprite : UnityEngine.MonoBehaviour {
	public string spriteName;

	public void SetSprite(string name) {
		spriteName = name;
	}
}
