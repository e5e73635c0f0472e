// Stand-in for Unity's Transform: a 2D hierarchy (position, rotation about z, scale) whose children follow their parent.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		float localAngle;
		Vector3 scale = Vector3.one;
		[NonSerialized] internal Transform parentTr;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		float worldAngle { get { return (parentTr != null ? parentTr.worldAngle : 0) + localAngle; } }

		public Vector3 lossyScale
		{
			get
			{
				if (parentTr == null) return scale;
				Vector3 p = parentTr.lossyScale;
				return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
			}
		}

		static Vector3 Rotate(float degrees, Vector3 v)
		{
			double r = degrees * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			return position + Rotate(worldAngle, new Vector3(p.x * s.x, p.y * s.y, p.z * s.z));
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 v = Rotate(-worldAngle, p - position);
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		public Vector3 TransformDirection(Vector3 d) { return Rotate(worldAngle, d); }

		public Vector3 position
		{
			get { return parentTr == null ? localPos : parentTr.TransformPoint(localPos); }
			set { localPos = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Quaternion rotation
		{
			get { return Quaternion.AboutZ(worldAngle); }
			// Only the z angle of the quaternion is kept, so any x or y turn set here is dropped,
			// unlike Unity, which stores the full rotation.
			set { localAngle = value.zDegrees - (parentTr != null ? parentTr.worldAngle : 0); }
		}

		public Quaternion localRotation
		{
			get { return Quaternion.AboutZ(localAngle); }
			set { localAngle = value.zDegrees; }
		}

		/// <summary>Euler angles in 0..360, as Unity reports them; only z turns.</summary>
		public Vector3 localEulerAngles
		{
			get { float a = localAngle % 360; return new Vector3(0, 0, a < 0 ? a + 360 : a); }
			set { localAngle = value.z; }
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return parentTr; }
			set
			{
				Vector3 pos = position, lossy = lossyScale;
				float angle = worldAngle;
				if (parentTr != null) parentTr.children.Remove(this);
				parentTr = value;
				if (value != null) value.children.Add(this);
				position = pos;
				localAngle = angle - (value != null ? value.worldAngle : 0);
				Vector3 ps = value != null ? value.lossyScale : Vector3.one;
				scale = new Vector3(Div(lossy.x, ps.x), Div(lossy.y, ps.y), Div(lossy.z, ps.z));
			}
		}

		/// <summary>Parents without moving the local values (used when building and copying).</summary>
		internal void Attach(Transform p)
		{
			if (parentTr != null) parentTr.children.Remove(this);
			parentTr = p;
			if (p != null) p.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation, Transform relativeTo)
		{
			position = position + (relativeTo != null ? relativeTo.TransformDirection(translation) : translation);
		}
	}
}
