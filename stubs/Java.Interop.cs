/*
 * Stand-in of Java.Interop's peer members: each binding class's _members resolves its Java class
 * through the runtime stand-in (JNIEnv) and invokes methods there by their "name.signature" id.
 */
using System;
using System.Runtime.InteropServices;
using Android.Runtime;

namespace Java.Interop {
	public readonly struct JniObjectReference {
		public JniObjectReference (IntPtr handle) { Handle = handle; }
		public IntPtr Handle { get; }
	}

	/// <summary>
	/// Java.Interop's JniArgumentValue also overlays bool, sbyte, char, short, float and double and
	/// has constructors for them; this stub packs only int, long and handles, so no other primitive
	/// argument can be passed.
	/// </summary>
	[StructLayout (LayoutKind.Explicit)]
	public struct JniArgumentValue {
		[FieldOffset (0)] internal int i;
		[FieldOffset (0)] internal long j;
		[FieldOffset (0)] internal IntPtr l;

		public JniArgumentValue (int value) : this () { i = value; }
		public JniArgumentValue (long value) : this () { j = value; }
		public JniArgumentValue (IntPtr value) : this () { l = value; }
	}

	public sealed class JniType {
		internal JniType (string name) { PeerReference = new JniObjectReference (JNIEnv.FindClass (name)); }
		public JniObjectReference PeerReference { get; }
	}

	public class JniPeerMembers {
		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerType = new JniType (jniPeerTypeName);
			ManagedPeerType = managedPeerType;
			StaticMethods = new JniStaticMethods (this);
			InstanceMethods = new JniInstanceMethods (this);
		}

		public JniType JniPeerType { get; }
		public Type ManagedPeerType { get; }
		public JniStaticMethods StaticMethods { get; }
		public JniInstanceMethods InstanceMethods { get; }

		public sealed class JniStaticMethods {
			readonly JniPeerMembers members;
			internal JniStaticMethods (JniPeerMembers members) { this.members = members; }

			public unsafe JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters)
				=> new JniObjectReference (JNIEnv.NewRef (JNIEnv.Invoke (members, null, encodedMember, parameters)));
		}

		public sealed class JniInstanceMethods {
			readonly JniPeerMembers members;
			internal JniInstanceMethods (JniPeerMembers members) { this.members = members; }

			public unsafe JniObjectReference InvokeVirtualObjectMethod (string encodedMember, global::Java.Lang.Object self, JniArgumentValue* parameters)
				=> new JniObjectReference (JNIEnv.NewRef (JNIEnv.Invoke (members, self, encodedMember, parameters)));

			public unsafe void InvokeVirtualVoidMethod (string encodedMember, global::Java.Lang.Object self, JniArgumentValue* parameters)
				=> JNIEnv.Invoke (members, self, encodedMember, parameters);

			public unsafe long InvokeVirtualInt64Method (string encodedMember, global::Java.Lang.Object self, JniArgumentValue* parameters)
				=> (long) JNIEnv.Invoke (members, self, encodedMember, parameters)!;
		}
	}
}
