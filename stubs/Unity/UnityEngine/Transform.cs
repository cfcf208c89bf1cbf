// Stand-in for UnityEngine.Transform: parent and children, positions (world = parent's world + local),
// rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 local = Vector3.zero;
		Vector3 scale = Vector3.one;
		Quaternion localRot = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				Quaternion worldRot = rotation;
				bool wasActive = gameObject.activeInHierarchy;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
					gameObject.keep = false;
				}
				position = world;
				rotation = worldRot;
				if (wasActive != gameObject.activeInHierarchy && !gameObject.inactiveAsset && !Engine.building)
					Engine.ActivationChanged(gameObject, !wasActive);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 position
		{
			// World position is the parent's world position plus the local offset, ignoring the
			// parent's rotation and scale, unlike Unity, which applies both.
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public void Translate(Vector3 translation) { local = local + localRot * translation; }
		public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }
		public void Rotate(Vector3 axis, float angle)
		{
			localRot = localRot * Quaternion.AxisAngle(axis, angle);
		}

		// Turns the transform's forward axis toward the point, keeping up as near the world's up as it can.
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude < 1e-10f) return;
			Quaternion yaw = Quaternion.FromToRotation(Vector3.forward, new Vector3(dir.x, 0, dir.z).sqrMagnitude < 1e-10f ? Vector3.forward : new Vector3(dir.x, 0, dir.z));
			rotation = Quaternion.FromToRotation(yaw * Vector3.forward, dir) * yaw;
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.gameObject.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		internal string Path { get { return parentTransform == null ? gameObject.name : parentTransform.Path + "/" + gameObject.name; } }
	}
}
