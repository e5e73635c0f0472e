using UnityEngine;

/// <summary>
/// Backward compatibility support.
/// </summary>

[ExecuteInEditMode]
public class UISlicedSprite : UISprite
{
	/// <summary>
	/// Always reports Sliced, whatever the inherited type field holds.
	/// </summary>
	public override Type type { get { return Type.Sliced; } }
}
