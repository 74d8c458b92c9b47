using UnityEngine;

/// <summary>
/// Sprite that is always drawn tiled.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	/// <summary>
	/// Always reports Tiled, whatever type the base class would otherwise hold.
	/// </summary>
	public override Type type { get { return Type.Tiled; } }
}
