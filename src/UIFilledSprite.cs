using UnityEngine;

/// <summary>
/// Backward compatibility support.
/// </summary>

[ExecuteInEditMode]
public class UIFilledSprite : UISprite
{
	/// <summary>
	/// Always reports Filled, whatever the inherited type field holds.
	/// </summary>
	public override Type type { get { return Type.Filled; } }
}
