// Stand-in for the engine's physics: colliders, rigidbodies, raycasts (UnityEngine is not on this machine).
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// Nearest entry point along a world ray; a ray that starts inside misses, as in the engine.
		internal abstract bool Raycast(Ray ray, float maxDistance, out RaycastHit hit);
		// World axis-aligned bounds; false when there is nothing to collide with.
		internal abstract bool Bounds(out Vector3 min, out Vector3 max);

		internal static void Grow(ref Vector3 min, ref Vector3 max, Vector3 p) {
			min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
			max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// Tested in the box's own (rotated, scaled) space; the ray parameter stays the world distance.
		internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit) {
			hit = new RaycastHit();
			Matrix4x4 w2l = transform.worldToLocalMatrix;
			Vector3 o = w2l.MultiplyPoint3x4(ray.origin) - center, d = w2l.MultiplyVector(ray.direction);
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x * 0.5f, size.y * 0.5f, size.z * 0.5f };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for(int i = 0; i < 3; i++) {
				if(Mathf.Abs(ds[i]) < 1E-12f) {
					if(os[i] < -hs[i] || os[i] > hs[i]) return false;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				if(t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if(t1 > near) near = t1;
				if(t2 < far) far = t2;
			}
			if(near > far || near < 0f || near > maxDistance) return false;
			hit.collider = this;
			hit.distance = near;
			hit.point = ray.GetPoint(near);
			return true;
		}

		internal override bool Bounds(out Vector3 min, out Vector3 max) {
			Matrix4x4 l2w = transform.localToWorldMatrix;
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for(int i = 0; i < 8; i++) {
				Vector3 c = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				Grow(ref min, ref max, l2w.MultiplyPoint3x4(center + new Vector3(c.x * size.x, c.y * size.y, c.z * size.z)));
			}
			return true;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		// Triangles are hit from either side.
		internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit) {
			hit = new RaycastHit();
			// Unity's raycasts skip mesh back faces by default, so a ray from behind a triangle
			// can hit here where it would miss in Unity.
			if(sharedMesh == null || sharedMesh.triangles == null) return false;
			Matrix4x4 l2w = transform.localToWorldMatrix;
			Vector3[] v = sharedMesh.vertices;
			int[] tri = sharedMesh.triangles;
			float best = maxDistance;
			bool found = false;
			for(int i = 0; i + 2 < tri.Length; i += 3) {
				Vector3 a = l2w.MultiplyPoint3x4(v[tri[i]]), b = l2w.MultiplyPoint3x4(v[tri[i + 1]]), c = l2w.MultiplyPoint3x4(v[tri[i + 2]]);
				Vector3 e1 = b - a, e2 = c - a, p = Vector3.Cross(ray.direction, e2);
				float det = Vector3.Dot(e1, p);
				if(Mathf.Abs(det) < 1E-12f) continue;
				Vector3 s = ray.origin - a;
				float u = Vector3.Dot(s, p) / det;
				if(u < 0f || u > 1f) continue;
				Vector3 qv = Vector3.Cross(s, e1);
				float w = Vector3.Dot(ray.direction, qv) / det;
				if(w < 0f || u + w > 1f) continue;
				float t = Vector3.Dot(e2, qv) / det;
				if(t < 0f || t > best) continue;
				best = t;
				found = true;
				hit.collider = this;
				hit.distance = t;
				hit.point = ray.GetPoint(t);
			}
			return found;
		}

		internal override bool Bounds(out Vector3 min, out Vector3 max) {
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			if(sharedMesh == null || sharedMesh.vertices == null || sharedMesh.vertices.Length == 0) return false;
			Matrix4x4 l2w = transform.localToWorldMatrix;
			foreach(Vector3 p in sharedMesh.vertices) Grow(ref min, ref max, l2w.MultiplyPoint3x4(p));
			return true;
		}
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }

		internal Collision(Collider collider) { this.collider = collider; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public enum RigidbodyConstraints { None = 0 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		/// <summary>
		/// Stored but never read by Physics.Simulate, so no axis is ever frozen; in Unity,
		/// constraints freeze position or rotation axes.
		/// </summary>
		public RigidbodyConstraints constraints;
		/// <summary>
		/// Internal here, so game scripts cannot read or set it; Unity's Rigidbody exposes velocity
		/// publicly. This stub's simulation also has no mass, drag or rotation.
		/// </summary>
		internal Vector3 velocity;
	}

	public static class Physics
	{
		static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// Pairs touching at the end of the last step, so Enter fires once per contact.
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			bool found = false;
			foreach(Collider c in Engine.Live<Collider>()) {
				RaycastHit h;
				// A tie keeps the earlier collider.
				if(!c.enabled || !c.Raycast(ray, distance, out h) || (found && h.distance >= distance)) continue;
				hit = h;
				distance = h.distance;
				found = true;
			}
			return found;
		}

		// The nearest Rigidbody on the collider's object or its parents, or null for the static world.
		static Rigidbody Owner(Collider c) {
			for(Transform t = c.transform; t != null; t = t.parent) {
				Rigidbody rb = t.GetComponent<Rigidbody>();
				if(rb != null) return rb;
			}
			return null;
		}

		static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, float eps) {
			return amin.x <= bmax.x + eps && amax.x >= bmin.x - eps && amin.y <= bmax.y + eps && amax.y >= bmin.y - eps
				&& amin.z <= bmax.z + eps && amax.z >= bmin.z - eps;
		}

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : (i == 1 ? v.y : v.z); }

		internal static void Simulate(float dt) {
			List<Collider> cols = Engine.Live<Collider>().FindAll(c => c.enabled);
			List<Rigidbody> owners = cols.ConvertAll(Owner);
			var nowContacts = new HashSet<(Collider, Collider)>();
			var nowTriggers = new HashSet<(Collider, Collider)>();

			foreach(Rigidbody rb in Engine.Live<Rigidbody>()) {
				if(rb.isKinematic) continue;
				var mine = new List<Collider>();
				var oldMin = new List<Vector3>();
				var oldMax = new List<Vector3>();
				for(int i = 0; i < cols.Count; i++) {
					Vector3 mn, mx;
					if(owners[i] != rb || cols[i].isTrigger || !cols[i].Bounds(out mn, out mx)) continue;
					mine.Add(cols[i]);
					oldMin.Add(mn);
					oldMax.Add(mx);
				}

				rb.velocity += gravity * dt;
				rb.transform.position += rb.velocity * dt;

				// Each body collider against each solid static collider. The old and new bounds
				// together catch a fast fall through a thin floor.
				for(int m = 0; m < mine.Count; m++) {
					for(int s = 0; s < cols.Count; s++) {
						Collider sc = cols[s];
						Vector3 smin, smax, nmin, nmax;
						if(owners[s] != null || sc.isTrigger || !sc.Bounds(out smin, out smax)) continue;
						mine[m].Bounds(out nmin, out nmax);
						Vector3 swMin = oldMin[m], swMax = oldMax[m];
						Collider.Grow(ref swMin, ref swMax, nmin);
						Collider.Grow(ref swMin, ref swMax, nmax);
						// Contact is judged on world axis-aligned bounds, so a rotated box or a
						// mesh collides as its enclosing box; Unity tests the real shapes.
						if(!Overlap(swMin, swMax, smin, smax, 1E-04f)) continue;

						// Push out along the axis crossed in this step if any, else the least deep one.
						int axis = -1;
						float push = 0f;
						bool crossed = false;
						for(int i = 0; i < 3; i++) {
							float omin = Axis(oldMin[m], i), omax = Axis(oldMax[m], i), lo = Axis(smin, i), hi = Axis(smax, i);
							float down = lo - Axis(nmax, i), up = hi - Axis(nmin, i);
							bool wasOut = omax <= lo || omin >= hi;
							float p = wasOut ? (omax <= lo ? Mathf.Min(down, 0f) : Mathf.Max(up, 0f)) : (-down < up ? down : up);
							if(axis < 0 || (wasOut && !crossed) || (wasOut == crossed && Mathf.Abs(p) < Mathf.Abs(push))) {
								axis = i;
								push = p;
								crossed = wasOut;
							}
						}
						Vector3 shift = Vector3.zero, vel = rb.velocity;
						if(axis == 0) { shift.x = push; vel.x = 0f; }
						if(axis == 1) { shift.y = push; vel.y = 0f; }
						if(axis == 2) { shift.z = push; vel.z = 0f; }
						rb.transform.position += shift;
						rb.velocity = vel;

						var pair = (mine[m], sc);
						nowContacts.Add(pair);
						if(contacts.Contains(pair)) continue;
						// Only Enter messages are sent; Unity also sends OnCollisionStay and
						// OnCollisionExit, which never come from this stub.
						rb.gameObject.SendMessage("OnCollisionEnter", new Collision(sc), SendMessageOptions.DontRequireReceiver);
						sc.gameObject.SendMessage("OnCollisionEnter", new Collision(mine[m]), SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			// Kept contacts of bodies that did not move this step (resting, or kinematic now) end here.
			contacts = nowContacts;

			// Triggers: any pair with a trigger in it and a body on at least one side.
			for(int i = 0; i < cols.Count; i++) {
				for(int j = i + 1; j < cols.Count; j++) {
					Collider a = cols[i], b = cols[j];
					if(owners[i] == owners[j] || !(a.isTrigger || b.isTrigger)) continue;
					Vector3 amin, amax, bmin, bmax;
					if(!a.Bounds(out amin, out amax) || !b.Bounds(out bmin, out bmax) || !Overlap(amin, amax, bmin, bmax, 0f)) continue;
					nowTriggers.Add((a, b));
					if(triggers.Contains((a, b))) continue;
					// As with collisions, only OnTriggerEnter is sent; Unity's OnTriggerStay and
					// OnTriggerExit never fire here.
					a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
			}
			triggers = nowTriggers;
		}
	}
}
