/*
 * Stand-in of the Android runtime's JNI layer (Mono.Android). No JVM runs here: the "Java side" is
 * managed objects in a handle table, and a handle names one of them, zero being Java null. Java
 * classes are the managed types in the class table below, and a "name.signature" id is resolved
 * on them by matching each public method's JNI descriptor.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Java.Interop;

namespace Android.Runtime {
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute {
		public RegisterAttribute (string name) { Name = name; }
		public RegisterAttribute (string name, string signature, string connector) : this (name)
		{
			Signature = signature;
			Connector = connector;
		}
		public string Name { get; }
		public string? Signature { get; }
		public string? Connector { get; }
		public bool DoNotGenerateAcw { get; set; }
	}

	/// <summary>
	/// Mono.Android's enum also has TransferGlobalRef; this stub has only these two values.
	/// </summary>
	public enum JniHandleOwnership {
		DoNotTransfer = 0,
		TransferLocalRef = 1,
	}

	public static class JNINativeWrapper {
		// No native frame to guard: the handler runs as it is.
		public static Delegate CreateDelegate (Delegate dlg) => dlg;
	}

	public class XAPeerMembers : JniPeerMembers {
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType) : base (jniPeerTypeName, managedPeerType) {}
	}

	public static class JNIEnv {
		static readonly ConcurrentDictionary<IntPtr, object> references = new ();
		static long last;

		// Java class name of each Java-side type; a type not listed takes its base type's class.
		static readonly Dictionary<Type, string> classes = new () {
			{ typeof (object), "java/lang/Object" },
			{ typeof (string), "java/lang/String" },
			{ typeof (int), "java/lang/Integer" },
			{ typeof (long), "java/lang/Long" },
			{ typeof (double), "java/lang/Double" },
			{ typeof (bool), "java/lang/Boolean" },
			{ typeof (Dictionary<object, object?>), "java/util/HashMap" },
			{ typeof (List<object?>), "java/util/ArrayList" },
			{ typeof (Uri), "java/net/URL" },
			{ typeof (TimeSpan), "java/util/concurrent/TimeUnit" },
			{ typeof (global::System.Threading.Tasks.Task<object?>), "com/google/android/gms/tasks/Task" },
			{ typeof (global::JavaSide.FirebaseApp), "com/google/firebase/FirebaseApp" },
			{ typeof (global::JavaSide.FirebaseFunctions), "com/google/firebase/functions/FirebaseFunctions" },
			{ typeof (global::JavaSide.HttpsCallableReference), "com/google/firebase/functions/HttpsCallableReference" },
			{ typeof (global::JavaSide.HttpsCallableResult), "com/google/firebase/functions/HttpsCallableResult" },
		};

		public static IntPtr NewString (string? text) => NewRef (text);

		public static string? GetString (IntPtr handle, JniHandleOwnership transfer)
		{
			var text = (string?) Get (handle);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (handle);
			return text;
		}

		public static void DeleteLocalRef (IntPtr handle) => references.TryRemove (handle, out _);

		public static IntPtr ToLocalJniHandle (global::Java.Lang.Object? value) => value == null ? IntPtr.Zero : NewRef (Get (value.Handle));

		internal static IntPtr NewRef (object? target)
		{
			if (target == null)
				return IntPtr.Zero;
			var handle = new IntPtr (global::System.Threading.Interlocked.Increment (ref last));
			references [handle] = target;
			return handle;
		}

		internal static object? Get (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			return references.TryGetValue (handle, out var target) ? target : throw new ArgumentException ($"Invalid JNI handle 0x{handle:x}");
		}

		internal static T? Wrap<T> (object? target) where T : global::Java.Lang.Object
			=> global::Java.Lang.Object.GetObject<T> (NewRef (target), JniHandleOwnership.TransferLocalRef);

		internal static IntPtr FindClass (string name) => NewRef (classes.First (c => c.Value == name).Key);

		internal static string? ExactClassOf (Type type) => classes.TryGetValue (type, out var name) ? name : null;

		static string ClassOf (Type type)
		{
			for (Type? t = type; t != null; t = t.BaseType)
				if (ExactClassOf (t) is string name)
					return name;
			return "java/lang/Object";
		}

		static string Descriptor (Type type)
		{
			if (type == typeof (void)) return "V";
			if (type == typeof (int)) return "I";
			if (type == typeof (long)) return "J";
			return "L" + ClassOf (type) + ";";
		}

		static string Descriptor (MethodInfo method)
			=> "(" + string.Concat (method.GetParameters ().Select (p => Descriptor (p.ParameterType))) + ")" + Descriptor (method.ReturnType);

		// Calls the Java method that id names on the class of members: statically when self is null.
		internal static unsafe object? Invoke (JniPeerMembers members, global::Java.Lang.Object? self, string id, JniArgumentValue* args)
		{
			var type = (Type) Get (members.JniPeerType.PeerReference.Handle)!;
			int dot = id.IndexOf ('.');
			string name = id.Substring (0, dot), signature = id.Substring (dot + 1);
			var flags = BindingFlags.Public | (self == null ? BindingFlags.Static : BindingFlags.Instance);
			var method = type.GetMethods (flags).FirstOrDefault (m => m.Name == name && Descriptor (m) == signature)
				?? throw new global::Java.Lang.NoSuchMethodError (id);
			var parameters = method.GetParameters ();
			var values = new object? [parameters.Length];
			for (int i = 0; i < values.Length; i++) {
				var t = parameters [i].ParameterType;
				values [i] = t == typeof (int) ? args [i].i : t == typeof (long) ? args [i].j : Get (args [i].l);
			}
			var target = self == null ? null : Get (self.Handle);
			return method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, values, null);
		}

		// The text that the Java object's toString gives.
		internal static string ToJavaString (object? value) => value switch {
			null => "null",
			bool b => b ? "true" : "false",
			double d => d % 1 == 0 ? d.ToString ("0.0", CultureInfo.InvariantCulture) : d.ToString (CultureInfo.InvariantCulture),
			IDictionary<object, object?> map => "{" + string.Join (", ", map.Select (e => ToJavaString (e.Key) + "=" + ToJavaString (e.Value))) + "}",
			IList<object?> list => "[" + string.Join (", ", list.Select (ToJavaString)) + "]",
			_ => Convert.ToString (value, CultureInfo.InvariantCulture) ?? "",
		};
	}
}
