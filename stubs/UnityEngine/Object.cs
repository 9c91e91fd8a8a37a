// Stand-in for the Unity engine (3.x-era API): the base of every engine object (name, destruction, copying).
// A destroyed object equals null and converts to false; Destroy acts at the end of the frame (or after a delay in game time).
using System;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value ?? ""; } }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = Dead(a), bn = Dead(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// a shallow copy, for Instantiate (the engine fixes up its own fields afterwards)
		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		// removes the object at the end of this frame; a GameObject goes with its children, a component alone
		public static void Destroy(Object obj) { Engine.QueueDestroy(obj, 0f); }
		// removes the object once t more seconds of game time have passed (checked at the end of each frame)
		public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj, t); }

		// a copy of the GameObject (with children and components) at that place; for a component, the copy's component
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Copy(original, position, rotation);
		}
	}
}
