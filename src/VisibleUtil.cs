/*
 * Maps between world and screen sizes with Camera.main. InitScreenScale measures once how many
 * pixels one world unit spans on each axis, and the size converters and visibility tests use those
 * cached factors. It also has 2D distance, direction and angle helpers that ignore z.
 */
using System;
using UnityEngine;

public static class VisibleUtil
{
	public static float widthScale = 0;
	public static float heightScale;
	public static bool bInitScreenScale;
	
	
	/// <summary>
	/// init 讓屏幕座標轉換成世界座標的變數
	/// </summary>
	public static void InitScreenScale ()
	{
		if (bInitScreenScale)
			return;
		// The factors are the pixel differences between the projections of (1,1,0) and (0,0,0).
		// For example, projections 100 pixels apart in x give widthScale 100.
		Vector3 vCur = Camera.main.WorldToScreenPoint (new Vector3 (1, 1, 0));
		Vector3 vOldPos = Camera.main.WorldToScreenPoint (new Vector3 (0, 0, 0));
		widthScale = vCur.x - vOldPos.x;
		heightScale = vCur.y - vOldPos.y;
		bInitScreenScale = true;
	}

	/// <summary>
	/// 判斷物體是否在屏幕內
	/// </summary>
	/// <param name='position'>
	/// Position.
	/// </param>
	/// <param name='objSize'>
	/// Object size.
	/// </param>
	public static bool IsInScreen (this Vector3 position, Vector2 objSize)
	{
		Vector3 temp = Camera.main.WorldToScreenPoint (position);
		Vector2 size = objSize.getScreenSize ();
		// The object counts as inside only when its screen point is more than one object size away
		// from every edge.
		if (temp.x >= Screen.width - size.x || temp.x <= size.x) {
			return false;
		}
		if (temp.y >= Screen.height - size.y || temp.y <= size.y) {
			return false;
		}
		return true;
	}

	public static bool IsOutScreenLeft (this Vector3 position, Vector2 objSize)
	{
		Vector3 temp = Camera.main.WorldToScreenPoint (position);
		Vector2 size = objSize.getScreenSize ();
		// This returns true once the screen x is at least one object width left of 0.
		if (temp.x <= -size.x) {
			return true;
		}
		return false;
	}


	public static Vector2 getWorldSize(this Vector2 size)
	{
		InitScreenScale ();
		return new Vector2 (size.x / widthScale, size.y / heightScale);
	}
	
	public static Vector2 getScreenSize(this Vector2 size)
	{
		InitScreenScale ();
		return new Vector2 (size.x * widthScale, size.y * heightScale);
	}

	public static float getDistance2D (Vector3 startPos, Vector3 endPos)
	{
		startPos.z = 0;
		endPos.z = 0;
		float r = Vector3.Distance (startPos, endPos);
		return r;
	}

	public static Vector3 getDir2D (Vector3 startPos, Vector3 endPos)
	{
		startPos.z = 0;
		endPos.z = 0;
		Vector3 dir = endPos - startPos;
		return dir;
	}

	public static float getLookAngle (Vector3 orPos, Vector3 targetPos)
	{
		float angle = 0;
		// Vertical and horizontal cases return fixed angles before the division. When both points
		// are equal, the result is -90.
		if (targetPos.x == orPos.x) {
			if (targetPos.y > orPos.y) {
				return 90;
			} else {
				return (-90);
			}
		}
		if (targetPos.y == orPos.y) {
			if (targetPos.x > orPos.x) {
				return 0;
			} else {
				return -180;
			}
		}
		// Atan yields only -90 to 90. From (0,0), targets (1,1) and (-1,-1) both give 45.
		angle = Mathf.Rad2Deg * Mathf.Atan ((orPos.y - targetPos.y) / (orPos.x - targetPos.x));
		return angle;
	}
}
