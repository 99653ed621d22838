// Stand-in for the Unity engine (not rebuilt here): the object model. GameObjects hold components
// and a transform; scripts get Unity's messages from Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		internal bool mIsDestroyed;
		private string mName;

		public virtual string name { get { return mName; } set { mName = value; } }

		/// <summary>
		/// A deep copy of a GameObject with its children and components; the copy wakes at once if
		/// active.
		/// </summary>
		public static Object Instantiate (Object inOriginal) {
			// A component passed here reaches Host as null, because only a GameObject survives the
			// cast; Unity instead clones the component's object and returns the copy's matching
			// component.
			return Host.Instantiate(inOriginal as GameObject);
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object inA, Object inB) {
			bool aNull = (object)inA == null || inA.mIsDestroyed;
			bool bNull = (object)inB == null || inB.mIsDestroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(inA, inB);
		}

		public static bool operator != (Object inA, Object inB) { return !(inA == inB); }
	}

	public class GameObject : Object {
		internal readonly List<Component> mComponents = new List<Component>();
		internal readonly bool mIsAsset;
		internal bool mActiveSelf = true;
		private readonly Transform mTransform;

		public int layer;

		public GameObject (string inName) {
			name = inName;
			mIsAsset = Host.sIsBuildingAsset;
			mTransform = new Transform();
			Attach(mTransform);
			if (!mIsAsset) {
				Host.sObjects.Add(this);
			}
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }

		public bool activeInHierarchy {
			get {
				if (mIsAsset || mIsDestroyed || !mActiveSelf) {
					return false;
				}
				Transform parent = mTransform.parent;
				return (object)parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive (bool inValue) {
			if (mActiveSelf == inValue) {
				return;
			}
			bool wasActive = activeInHierarchy;
			mActiveSelf = inValue;
			Host.ActiveChanged(this, wasActive);
		}

		public T GetComponent<T> () where T : Component {
			for (int i = 0; i < mComponents.Count; i++) {
				T c = mComponents[i] as T;
				if ((object)c != null) {
					return c;
				}
			}
			return null;
		}

		internal Component GetComponent (Type inType) {
			for (int i = 0; i < mComponents.Count; i++) {
				if (inType.IsInstanceOfType(mComponents[i])) {
					return mComponents[i];
				}
			}
			return null;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent (Type inType) {
			foreach (RequireComponent require in inType.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(require.mType) == null) {
					AddComponent(require.mType);
				}
			}
			Component component = (Component)Activator.CreateInstance(inType, true);
			Attach(component);
			Host.Wake(component);
			return component;
		}

		internal void Attach (Component inComponent) {
			inComponent.mGameObject = this;
			mComponents.Add(inComponent);
			if (!mIsAsset) {
				Host.Register(inComponent);
			}
		}

		/// <summary>
		/// Only active objects are found; "/A/B" is a path from a scene root, a plain name is looked
		/// for everywhere.
		/// </summary>
		public static GameObject Find (string inPath) {
			if (inPath.StartsWith("/")) {
				Transform t = Host.FindPath(null, inPath);
				return (object)t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			foreach (GameObject go in Host.sObjects) {
				if (go.name == inPath && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the named method on every script of this object.
		/// </summary>
		public void SendMessage (string inMethodName) {
			bool isReceived = false;
			foreach (Component c in mComponents.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && Host.Send(mb, inMethodName, null)) {
					isReceived = true;
				}
			}
			if (!isReceived) {
				Debug.LogError("SendMessage " + inMethodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

		public T GetComponent<T> () where T : Component { return mGameObject.GetComponent<T>(); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Behaviour : Component {
		private bool mEnabled = true;

		public bool enabled {
			get { return mEnabled; }
			set {
				if (mEnabled == value) {
					return;
				}
				mEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb != null) {
					Host.EnabledChanged(mb);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool mIsAwake;
		internal bool mIsStarted;
		internal bool mIsOnEnabled;

		public Coroutine StartCoroutine (IEnumerator inRoutine) {
			return Host.StartCoroutine(this, inRoutine);
		}

		public void StopAllCoroutines () {
			Host.StopCoroutines(this);
		}
	}

	public enum Space {
		World,
		Self
	}

	/// <summary>
	/// World position is the parent's plus the local one; rotation does not compose down the
	/// hierarchy.
	/// </summary>
	public class Transform : Component {
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return (object)mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = (object)mParent == null ? value : value - mParent.position; }
		}

		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		/// <summary>
		/// Setting it turns the object about z so that its up points that way.
		/// </summary>
		public Vector3 up {
			get { return localRotation * Vector3.up; }
			set { localRotation = Quaternion.Euler(0f, 0f, (float)(Math.Atan2(-value.x, value.y) * 180.0 / Math.PI)); }
		}

		public Transform parent {
			get { return mParent; }
			set {
				bool wasActive = gameObject.activeInHierarchy;
				Vector3 world = position;
				if ((object)mParent != null) {
					mParent.mChildren.Remove(this);
				}
				mParent = value;
				if ((object)value != null) {
					value.mChildren.Add(this);
				}
				position = world;
				Host.ActiveChanged(gameObject, wasActive);
			}
		}

		public Transform root { get { return (object)mParent == null ? this : mParent.root; } }
		public int childCount { get { return mChildren.Count; } }

		public Transform GetChild (int inIndex) { return mChildren[inIndex]; }

		/// <summary>
		/// "a/b" below this transform, inactive children included; "/Name" starts at the scene root
		/// object of that name.
		/// </summary>
		public Transform Find (string inPath) { return Host.FindPath(this, inPath); }
		public Transform FindChild (string inPath) { return Host.FindPath(this, inPath); }

		/// <summary>
		/// This moves along world axes, unlike Unity, where this overload moves along the object's
		/// own axes (Space.Self), which differs once the object is turned.
		/// </summary>
		public void Translate (float inX, float inY, float inZ) { position += new Vector3(inX, inY, inZ); }
		/// <summary>
		/// inSpace is ignored, so Space.Self also moves along world axes here, unlike Unity, where
		/// it moves along the object's own axes.
		/// </summary>
		public void Translate (float inX, float inY, float inZ, Space inSpace) { position += new Vector3(inX, inY, inZ); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		internal readonly Type mType;

		public RequireComponent (Type inType) { mType = inType; }
	}
}
