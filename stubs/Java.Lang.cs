/*
 * Stand-in of Mono.Android's Java.Lang.Object, the Java exceptions, and the Java value types that
 * callers pass as call data and read from results. A wrapper holds a handle to its Java-side
 * object and is that object's managed peer until another wrapper takes its place.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang {
	[Register ("java/lang/Object", DoNotGenerateAcw=true)]
	public class Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));
		static readonly ConditionalWeakTable<object, Object> peers = new ();
		// Found once per Java-side type and wanted type: the search scans every type of the loaded assemblies.
		static readonly ConcurrentDictionary<(Type, Type), Type> wrappers = new ();

		public Object (IntPtr javaReference, JniHandleOwnership transfer)
		{
			var target = JNIEnv.Get (javaReference)!;
			Handle = transfer == JniHandleOwnership.TransferLocalRef ? javaReference : JNIEnv.NewRef (target);
			peers.AddOrUpdate (target, this);
		}

		public IntPtr Handle { get; }

		protected static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		public virtual JniPeerMembers JniPeerMembers => _members;

		protected virtual IntPtr ThresholdClass => class_ref;

		protected virtual Type ThresholdType => typeof (Object);

		/// <summary>
		/// Java's toString is imitated by JNIEnv.ToJavaString, which writes large doubles in plain
		/// digits (1e7 gives 10000000.0) where Java's Double.toString gives 1.0E7.
		/// </summary>
		public override string ToString () => JNIEnv.ToJavaString (JNIEnv.Get (Handle));

		public static T? GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : Object
			=> GetObject<T> (handle, transfer);

		public static T? GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : Object
		{
			if (handle == IntPtr.Zero)
				return null;
			var target = JNIEnv.Get (handle)!;
			if (peers.TryGetValue (target, out var peer) && peer is T existing) {
				if (transfer == JniHandleOwnership.TransferLocalRef)
					JNIEnv.DeleteLocalRef (handle);
				return existing;
			}
			var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			var wrapper = wrappers.GetOrAdd ((target.GetType (), typeof (T)), key => WrapperOf (key.Item1, key.Item2));
			return (T) Activator.CreateInstance (wrapper, flags, null, new object [] { handle, transfer }, null)!;
		}

		// The managed type registered for the object's Java class, or its nearest superclass, that fits wanted.
		static Type WrapperOf (Type type, Type wanted)
		{
			var stubs = typeof (Object).Assembly;
			var assemblies = AppDomain.CurrentDomain.GetAssemblies ()
				.Where (a => a == stubs || a.GetReferencedAssemblies ().Any (r => r.Name == stubs.GetName ().Name)).ToList ();
			for (Type? t = type; t != null; t = t.BaseType) {
				if (JNIEnv.ExactClassOf (t) is not string name)
					continue;
				var found = assemblies.SelectMany (a => a.GetTypes ())
					.FirstOrDefault (c => wanted.IsAssignableFrom (c) && c.GetCustomAttribute<RegisterAttribute> (false)?.Name == name);
				if (found != null)
					return found;
			}
			return wanted;
		}
	}

	public class Throwable : global::System.Exception {
		public Throwable (string? message) : base (message) {}
	}

	public class Exception : Throwable {
		public Exception (string? message) : base (message) {}
	}

	public class RuntimeException : Exception {
		public RuntimeException (string? message) : base (message) {}
	}

	public class IllegalStateException : RuntimeException {
		public IllegalStateException (string? message) : base (message) {}
	}

	public class IllegalArgumentException : RuntimeException {
		public IllegalArgumentException (string? message) : base (message) {}
	}

	public class NullPointerException : RuntimeException {
		public NullPointerException (string? message) : base (message) {}
	}

	/// <summary>
	/// In Java and Mono.Android this error derives from IncompatibleClassChangeError through
	/// LinkageError and Error; here it derives from Throwable directly.
	/// </summary>
	public class NoSuchMethodError : Throwable {
		public NoSuchMethodError (string? message) : base (message) {}
	}

	[Register ("java/lang/String", DoNotGenerateAcw=true)]
	public sealed class String : Object {
		String (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public String (string value) : base (JNIEnv.NewRef (value), JniHandleOwnership.TransferLocalRef) {}
	}

	[Register ("java/lang/Integer", DoNotGenerateAcw=true)]
	public sealed class Integer : Object {
		Integer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public Integer (int value) : base (JNIEnv.NewRef (value), JniHandleOwnership.TransferLocalRef) {}
		public int IntValue () => (int) JNIEnv.Get (Handle)!;
	}

	[Register ("java/lang/Long", DoNotGenerateAcw=true)]
	public sealed class Long : Object {
		Long (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public Long (long value) : base (JNIEnv.NewRef (value), JniHandleOwnership.TransferLocalRef) {}
		public long LongValue () => (long) JNIEnv.Get (Handle)!;
	}

	[Register ("java/lang/Double", DoNotGenerateAcw=true)]
	public sealed class Double : Object {
		Double (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public Double (double value) : base (JNIEnv.NewRef (value), JniHandleOwnership.TransferLocalRef) {}
		public double DoubleValue () => (double) JNIEnv.Get (Handle)!;
	}

	[Register ("java/lang/Boolean", DoNotGenerateAcw=true)]
	public sealed class Boolean : Object {
		Boolean (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public Boolean (bool value) : base (JNIEnv.NewRef (value), JniHandleOwnership.TransferLocalRef) {}
		public bool BooleanValue () => (bool) JNIEnv.Get (Handle)!;
	}
}

namespace Java.Util {
	[Register ("java/util/HashMap", DoNotGenerateAcw=true)]
	public sealed class HashMap : global::Java.Lang.Object {
		HashMap (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public HashMap () : base (JNIEnv.NewRef (new Dictionary<object, object?> ()), JniHandleOwnership.TransferLocalRef) {}

		Dictionary<object, object?> Map => (Dictionary<object, object?>) JNIEnv.Get (Handle)!;

		/// <summary>
		/// Put returns nothing here, where Mono.Android's HashMap.Put gives back the previous
		/// value; a null key also fails here with a NullReferenceException, where Java's HashMap
		/// accepts one.
		/// </summary>
		public void Put (global::Java.Lang.Object key, global::Java.Lang.Object? value) => Map [JNIEnv.Get (key.Handle)!] = JNIEnv.Get (value?.Handle ?? IntPtr.Zero);

		public global::Java.Lang.Object? Get (global::Java.Lang.Object key)
			=> JNIEnv.Wrap<global::Java.Lang.Object> (Map.GetValueOrDefault (JNIEnv.Get (key.Handle)!));
	}

	[Register ("java/util/ArrayList", DoNotGenerateAcw=true)]
	public sealed class ArrayList : global::Java.Lang.Object {
		ArrayList (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public ArrayList () : base (JNIEnv.NewRef (new List<object?> ()), JniHandleOwnership.TransferLocalRef) {}

		List<object?> List => (List<object?>) JNIEnv.Get (Handle)!;

		/// <summary>
		/// Mono.Android's ArrayList.Add returns a bool; this one returns nothing.
		/// </summary>
		public void Add (global::Java.Lang.Object? value) => List.Add (JNIEnv.Get (value?.Handle ?? IntPtr.Zero));

		public global::Java.Lang.Object? Get (int index) => JNIEnv.Wrap<global::Java.Lang.Object> (List [index]);

		public int Size () => List.Count;
	}
}
