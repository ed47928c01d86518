// A plain stand-in of Unity's Transform and math types, written from this project's scripts: not
// Unity's code. A rotation is kept as Euler angles (degrees, applied z, then x, then y, as Unity
// does), and a child's angles add to its parent's.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }

		public Transform parent {
			get => parentTransform;
			set => SetParent (value, true);
		}

		public void SetParent (Transform value, bool worldPositionStays)
		{
			Vector3 position = this.position, angles = eulerAngles;
			parentTransform?.children.Remove (this);
			parentTransform = value;
			value?.children.Add (this);
			if (worldPositionStays) {
				this.position = position;
				eulerAngles = angles;
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + Rotate (parent.eulerAngles, localPosition);
			set => localPosition = parent == null ? value : Unrotate (parent.eulerAngles, value - parent.position);
		}

		public Vector3 eulerAngles {
			// Angles are neither wrapped nor normalised: a spin of 775 degrees reads 775. Unity's
			// eulerAngles always returns values from 0 to 360.
			get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
			set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
		}

		public Quaternion rotation {
			get => new Quaternion { eulerAngles = eulerAngles };
			set => eulerAngles = value.eulerAngles;
		}

		public Vector3 forward => Rotate (eulerAngles, Vector3.forward);
		public Vector3 right => Rotate (eulerAngles, new Vector3 (1, 0, 0));
		public Vector3 up => Rotate (eulerAngles, Vector3.up);

		public int childCount => children.Count;

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void Rotate (float x, float y, float z)
		{
			// This only adds to the Euler angles. Unity's Rotate composes a rotation about the
			// local axes, which gives a different result once more than one axis turns.
			localEulerAngles += new Vector3 (x, y, z);
		}

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude == 0)
				return;
			float flat = (float)Math.Sqrt (d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3 (-Degrees (Math.Atan2 (d.y, flat)), Degrees (Math.Atan2 (d.x, d.z)), 0);
		}

		static float Degrees (double radians)
		{
			return (float)(radians * 180 / Math.PI);
		}

		static Vector3 Turn (Vector3 v, float angle, int axis)
		{
			double a = angle * Math.PI / 180, c = Math.Cos (a), s = Math.Sin (a);
			switch (axis) {
			case 0:
				return new Vector3 (v.x, (float)(v.y * c - v.z * s), (float)(v.y * s + v.z * c));
			case 1:
				return new Vector3 ((float)(v.x * c + v.z * s), v.y, (float)(-v.x * s + v.z * c));
			default:
				return new Vector3 ((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
			}
		}

		static Vector3 Rotate (Vector3 angles, Vector3 v)
		{
			return Turn (Turn (Turn (v, angles.z, 2), angles.x, 0), angles.y, 1);
		}

		static Vector3 Unrotate (Vector3 angles, Vector3 v)
		{
			return Turn (Turn (Turn (v, -angles.y, 1), -angles.x, 0), -angles.z, 2);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);

		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals (object other) => other is Vector3 v && this == v;
		public override int GetHashCode () => (x, y, z).GetHashCode ();
		public override string ToString () => string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float distance = d.magnitude;
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			return current + d / distance * maxDistanceDelta;
		}
	}

	/// <summary>A rotation, kept as its Euler angles.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion ();
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform => collider.transform;
	}
}
