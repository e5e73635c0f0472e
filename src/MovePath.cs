/*
 * One movement step of an enemy path, read from an XML node. Init parses movetype, speed,
 * direction, time and a bullet value, using the invariant culture so decimals parse the same under
 * any device locale. It then builds moveDir from the x and y direction with z 0.
 */
using UnityEngine;

[System.Serializable]
public class MovePath 
{
	public int moveType;
	public float moveDirX;
	public float moveDirY;
    public float moveSpeed = 0.04f;
    public float moveTime = 1.0f;
	private Vector3 _moveDir = new Vector3(); // 方向
	public int bullet;
    public void Init(XMLNode child)
    {
        moveType = System.Convert.ToInt32(child.GetValue("@movetype"));
        moveSpeed = float.Parse(child.GetValue("@movespeed"), System.Globalization.CultureInfo.InvariantCulture);
        moveDirX = float.Parse(child.GetValue("@movedirx"), System.Globalization.CultureInfo.InvariantCulture);
        moveDirY = float.Parse(child.GetValue("@movediry"), System.Globalization.CultureInfo.InvariantCulture);
        moveTime = float.Parse(child.GetValue("@movetime"), System.Globalization.CultureInfo.InvariantCulture);
        bullet = System.Convert.ToInt32(child.GetValue("@bullet"));
        _moveDir = new Vector3(moveDirX, moveDirY);
    }
	public Vector3 moveDir { get{return _moveDir;} }
	/// <summary>
	/// 移动类型 (movepaths.xml 的 movetype)
	/// </summary>
	public class MoveType
	{
		/// <summary>
		/// Values that moveType takes.
		/// </summary>
		public const int line = 0;      //直线
		public const int Bloop = 1;     //绕圈
		public const int position = 2;  //移动到指定点
	}
}
