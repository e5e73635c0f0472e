using System.Collections.Generic;

/// <summary>
/// The steps an enemy follows, with bloopindex read elsewhere.
/// </summary>
public class MovePathData 
{
	/// <summary>
	/// Index of the step that looping returns to.
	/// </summary>
	public int bloopindex;
	public List<MovePath> movePaths = new List<MovePath>();
}
