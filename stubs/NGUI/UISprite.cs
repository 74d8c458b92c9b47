// A stand-in for NGUI's sprites, which no registry serves: the members that the game's scripts call,
// holding the sprite's state for the host to read. It draws nothing.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public enum Type
	{
		Simple,
		Tiled,
	}

	public string spriteName;

	public virtual Type type { get; set; }
}

public class UISlicedSprite : UISprite
{
}
