// Stand-in for the Unity engine: a plain physics of spheres over the ground plane y = 0, written
// from what the game's scripts and the start call. It is no part of the game.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>Every collider is a sphere of this radius at its object's position.</summary>
	public class Collider : Component {
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider {
	}

	/// <summary>Moves through other colliders, never below the ground.</summary>
	public class CharacterController : Collider {
		public bool isGrounded { get; private set; }

		public void Move (Vector3 motion) {
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0f;
			if(isGrounded) p.y = 0f;
			transform.position = p;
		}
	}

	/// <summary>Mass 1; it falls, moves by its velocity and comes to rest on the ground.</summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;

		public void AddForce (Vector3 force) {
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders () {
			List<Collider> found = new List<Collider>();
			foreach(GameObject g in Engine.objects) {
				if(!g.activeInHierarchy) continue;
				foreach(Component c in g.components) if(c is Collider) found.Add((Collider)c);
			}
			return found;
		}

		/// <summary>The nearest collider on the ray, triggers included, skipping those that hold its start.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			Vector3 along = direction.normalized;
			foreach(Collider c in Colliders()) {
				Vector3 toCentre = c.transform.position - origin;
				float reach = Vector3.Dot(toCentre, along), miss = Vector3.Dot(toCentre, toCentre) - reach * reach;
				if(toCentre.magnitude < c.radius || reach < 0f || miss > c.radius * c.radius) continue;
				float distance = reach - MathF.Sqrt(c.radius * c.radius - miss);
				if(distance < nearest) {
					nearest = distance;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Moves rigidbodies, then sends OnTriggerEnter and OnCollisionEnter for new contacts.</summary>
		internal static void Step () {
			foreach(GameObject g in Engine.objects) {
				Rigidbody body = g.GetComponent<Rigidbody>();
				if(body == null || !g.activeInHierarchy) continue;
				if(body.useGravity) body.velocity.y -= 9.81f * Time.deltaTime;
				Vector3 p = g.transform.position + body.velocity * Time.deltaTime;
				if(p.y < 0f) {
					p.y = 0f;
					body.velocity = Vector3.zero;
				}
				g.transform.position = p;
			}
			List<Collider> all = Colliders();
			for(int i = 0; i < all.Count; i++) {
				for(int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if(a.gameObject == b.gameObject) continue;
					if(Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) {
						contacts.Remove((a, b));
					} else if(contacts.Add((a, b))) {
						if(a.isTrigger || b.isTrigger) {
							a.gameObject.SendMessage("OnTriggerEnter", b);
							b.gameObject.SendMessage("OnTriggerEnter", a);
						} else {
							if(a.rigidbody != null) a.gameObject.SendMessage("OnCollisionEnter");
							if(b.rigidbody != null) b.gameObject.SendMessage("OnCollisionEnter");
						}
					}
				}
			}
		}
	}
}
