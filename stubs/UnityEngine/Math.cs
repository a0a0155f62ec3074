// Stand-in for the Unity engine, not the engine: the transform and the math, handed on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine {

	public enum Space { World, Self }

	public class Transform : Component {

		public Transform parent;
		public Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get => parent ? parent.position + parent.rotation * localPosition : localPosition;
			set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
		}

		public Quaternion rotation {
			get => parent ? parent.rotation * localRotation : localRotation;
			set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
		}

		public Vector3 eulerAngles {
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		public void Rotate (Vector3 axis, float angle, Space relativeTo) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			rotation = relativeTo == Space.World ? turn * rotation : rotation * turn;
		}
	}

	public record struct Vector3 (float x, float y, float z) {

		internal N.Vector3 n => new N.Vector3(x, y, z);

		public static implicit operator Vector3 (N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float magnitude => n.Length();
		public Vector3 normalized => magnitude > 1e-5f ? n / magnitude : zero;

		public void Normalize () {
			this = normalized;
		}

		public static Vector3 Cross (Vector3 a, Vector3 b) => N.Vector3.Cross(a.n, b.n);

		public static Vector3 operator + (Vector3 a, Vector3 b) => a.n + b.n;
		public static Vector3 operator - (Vector3 a, Vector3 b) => a.n - b.n;
		public static Vector3 operator - (Vector3 a) => -a.n;
		public static Vector3 operator * (Vector3 a, float d) => a.n * d;

		public override string ToString () => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion {

		internal N.Quaternion q;

		Quaternion (N.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		/// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
		public static Quaternion Euler (Vector3 euler) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(Rad(euler.y), Rad(euler.x), Rad(euler.z)));

		public static Quaternion AngleAxis (float angle, Vector3 axis) => new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized.n, Rad(angle)));

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));

		internal static Quaternion Inverse (Quaternion r) => new Quaternion(N.Quaternion.Inverse(r.q));

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator * (Quaternion r, Vector3 v) => N.Vector3.Transform(v.n, r.q);

		/// <summary>The angles that Euler turns back into this rotation, each within 0 to 360.</summary>
		internal Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
				// Facing straight up or down, the turns about y and z are one: all of it goes to y.
				bool straight = MathF.Abs(f.y) > 0.9999f;
				return new Vector3(Deg(MathF.Asin(Mathf.Clamp(-f.y, -1, 1))),
					Deg(straight ? MathF.Atan2(-r.z, r.x) : MathF.Atan2(f.x, f.z)),
					Deg(straight ? 0 : MathF.Atan2(r.y, u.y)));
			}
		}

		static float Rad (float degrees) => degrees * MathF.PI / 180;
		static float Deg (float radians) => (radians * 180 / MathF.PI + 360) % 360;
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		public static float Abs (float f) => MathF.Abs(f);
		public static float Clamp (float value, float min, float max) => MathF.Min(MathF.Max(value, min), max);
	}

	public static class Random {

		static readonly System.Random rng = new System.Random();

		/// <summary>A point on the sphere of radius 1, evenly spread.</summary>
		public static Vector3 onUnitSphere {
			get {
				float z = (float)rng.NextDouble() * 2 - 1, a = (float)rng.NextDouble() * 2 * MathF.PI, s = MathF.Sqrt(1 - z * z);
				return new Vector3(s * MathF.Cos(a), s * MathF.Sin(a), z);
			}
		}
	}

	public record struct Ray (Vector3 origin, Vector3 direction);

	public record struct Color (float r, float g, float b, float a) {
		public static Color white => new Color(1, 1, 1, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color Lerp (Color a, Color b, float t) => new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
	}

	public record struct Keyframe (float time, float value);

	/// <summary>A curve through its keyframes, linear between them and flat beyond the ends.</summary>
	public class AnimationCurve {

		readonly Keyframe[] keys;

		public AnimationCurve (params Keyframe[] keys) {
			this.keys = keys;
		}

		public float Evaluate (float time) {
			int i = 1;
			while (i < keys.Length - 1 && time > keys[i].time)
				i++;
			Keyframe a = keys[i - 1], b = keys[i];
			return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
		}
	}
}
