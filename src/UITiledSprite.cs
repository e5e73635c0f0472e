using UnityEngine;

/// <summary>
/// Backward compatibility support.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	/// <summary>
	/// Derives from the sliced class but always reports Tiled.
	/// </summary>
	public override Type type { get { return Type.Tiled; } }
}
