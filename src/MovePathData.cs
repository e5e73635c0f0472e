using System.Collections.Generic;

/// <summary>
/// The steps an enemy follows, in order.
/// </summary>
public class MovePathData 
{
	/// <summary>
	/// Index of the step that MoveBase returns to after the last one; 0 stops after the last step.
	/// </summary>
	public int bloopindex;
	public List<MovePath> movePaths = new List<MovePath>();
}
