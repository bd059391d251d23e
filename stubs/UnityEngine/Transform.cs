// Stand-in for Unity's Transform: a hierarchy whose world position, rotation and scale are
// composed from the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPositionValue;
		internal Quaternion localRotationValue = Quaternion.identity;
		internal Vector3 localScaleValue = Vector3.one;
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }
		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position
		{
			get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
			set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
			set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

		internal Vector3 lossyScale { get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); } }

		internal Vector3 TransformPoint(Vector3 local)
		{
			Vector3 p = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, local);
			return parentValue == null ? p : parentValue.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 p = parentValue == null ? world : parentValue.InverseTransformPoint(world);
			p = Quaternion.Inverse(localRotationValue) * (p - localPositionValue);
			return new Vector3(Divide(p.x, localScaleValue.x), Divide(p.y, localScaleValue.y), Divide(p.z, localScaleValue.z));
		}

		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		public Transform parent
		{
			get { return parentValue; }
			set
			{
				if (value == parentValue)
					return;
				bool wasActive = gameObject.activeInHierarchy;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScaleValue = new Vector3(Divide(s.x, ps.x), Divide(s.y, ps.y), Divide(s.z, ps.z));
				Engine.ActiveChanged(gameObject, wasActive);
			}
		}

		internal void SetParentRaw(Transform value)
		{
			Detach();
			parentValue = value;
			if (value != null)
				value.children.Add(this);
		}

		internal void Detach()
		{
			if (parentValue != null)
				parentValue.children.Remove(this);
			parentValue = null;
		}

		internal GameObject Root() { return parentValue == null ? gameObject : parentValue.Root(); }

		/// <summary>
		/// Only direct children are matched by name. Unity's lookup also follows a path with
		/// slashes into grandchildren, which this stub never does.
		/// </summary>
		public Transform FindChild(string name)
		{
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(float x, float y, float z) { localRotationValue = localRotationValue * Quaternion.Euler(x, y, z); }

		/// <summary>Walks the children by index, as the engine does, so a child moved away
		/// while walking makes the next one skipped.</summary>
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++)
				yield return children[i];
		}
	}
}
