/*
 * Wraps a Java reference to one callable server function, obtained from
 * FirebaseFunctions.GetHttpsCallable or GetHttpsCallableFromUrl. Call sends either no data or one
 * Java object and returns a Play Services Task, whose outcome the caller awaits or listens on.
 * Timeout reads the current limit, SetTimeout sends a new one and returns nothing, and WithTimeout
 * returns a reference wrapper. Each method passes object arguments by their existing handle, keeps
 * them alive until the Java call ends, and takes ownership of returned local references. The cb_
 * and n_ pairs let Java reach managed overrides of each virtual member.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Firebase.Functions {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='HttpsCallableReference']"
	[global::Android.Runtime.Register ("com/google/firebase/functions/HttpsCallableReference", DoNotGenerateAcw=true)]
	public class HttpsCallableReference : global::Java.Lang.Object {
		/// <summary>
		/// One JNI binding for the Java class, shared by every member below. It caches the class
		/// handle and the method IDs found by "name.signature" strings.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/firebase/functions/HttpsCallableReference", typeof (HttpsCallableReference));

		internal static new IntPtr class_ref {
			get {
				return HttpsCallableReference._members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return HttpsCallableReference._members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return HttpsCallableReference._members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected, so instances are only wrappers the runtime builds around Java handles, such
		/// as those returned by FirebaseFunctions or WithTimeout.
		/// </summary>
		protected HttpsCallableReference (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached delegate for getTimeout, created on first request. It routes Java calls into a
		/// managed override of Timeout.
		/// </summary>
		static Delegate? cb_getTimeout;
#pragma warning disable 0169
		static Delegate GetGetTimeoutHandler ()
		{
			if (cb_getTimeout == null)
				cb_getTimeout = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetTimeout);
			return cb_getTimeout;
		}

		/// <summary>
		/// Returns the primitive long directly; unlike the object-returning handlers, it needs no
		/// reference conversion.
		/// </summary>
		static long n_GetTimeout (IntPtr jnienv, IntPtr native__this)
		{
			global::Firebase.Functions.HttpsCallableReference __this = global::Java.Lang.Object.GetObject<global::Firebase.Functions.HttpsCallableReference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Timeout;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='HttpsCallableReference']/method[@name='getTimeout' and count(parameter)=0]"
		public unsafe virtual long Timeout {
			// Register sits on the getter, because getTimeout maps to the property's get accessor.
			[global::Android.Runtime.Register ("getTimeout", "()J", "GetGetTimeoutHandler")]
			get {
				// Null arguments match the ()J signature: no parameters, and a Java long copied
				// straight into the C# long.
				return _members.InstanceMethods.InvokeVirtualInt64Method ("getTimeout.()J", this, null);
			}
		}

		static Delegate? cb_call;
#pragma warning disable 0169
		static Delegate GetCallHandler ()
		{
			if (cb_call == null)
				cb_call = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Call);
			return cb_call;
		}

		/// <summary>
		/// Reverse entry for the parameterless call. The returned Task is handed back to Java as a
		/// new local reference.
		/// </summary>
		static IntPtr n_Call (IntPtr jnienv, IntPtr native__this)
		{
			global::Firebase.Functions.HttpsCallableReference __this = global::Java.Lang.Object.GetObject<global::Firebase.Functions.HttpsCallableReference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Call ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='HttpsCallableReference']/method[@name='call' and count(parameter)=0]"
		[global::Android.Runtime.Register ("call", "()Lcom/google/android/gms/tasks/Task;", "GetCallHandler")]
		public unsafe virtual global::Android.Gms.Tasks.Task? Call ()
		{
			// A zero-argument call sends no payload. The returned Task is wrapped and owns its
			// local reference, or is null for a zero handle.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("call.()Lcom/google/android/gms/tasks/Task;", this, null);
			return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_call_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetCall_Ljava_lang_Object_Handler ()
		{
			if (cb_call_Ljava_lang_Object_ == null)
				cb_call_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Call_Ljava_lang_Object_);
			return cb_call_Ljava_lang_Object_;
		}

		static IntPtr n_Call_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_data)
		{
			global::Firebase.Functions.HttpsCallableReference __this = global::Java.Lang.Object.GetObject<global::Firebase.Functions.HttpsCallableReference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Unlike the handle for this, data is not forced non-null: Java may pass null, and
			// Call then receives null.
			global::Java.Lang.Object? data = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_data, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Call (data));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='HttpsCallableReference']/method[@name='call' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("call", "(Ljava/lang/Object;)Lcom/google/android/gms/tasks/Task;", "GetCall_Ljava_lang_Object_Handler")]
		public unsafe virtual global::Android.Gms.Tasks.Task? Call (global::Java.Lang.Object? data)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The payload must already be a Java object, so a C# value has to be wrapped as
				// Java.Lang.Object first. A null payload becomes IntPtr.Zero, a Java null.
				__args [0] = new JniArgumentValue (data == null ? IntPtr.Zero : data.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("call.(Ljava/lang/Object;)Lcom/google/android/gms/tasks/Task;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Gms.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the payload wrapper reachable until Java has finished with its handle.
				GC.KeepAlive (data);
			}
		}

		static Delegate? cb_setTimeout_JLjava_util_concurrent_TimeUnit_;
#pragma warning disable 0169
		static Delegate GetSetTimeout_JLjava_util_concurrent_TimeUnit_Handler ()
		{
			if (cb_setTimeout_JLjava_util_concurrent_TimeUnit_ == null)
				cb_setTimeout_JLjava_util_concurrent_TimeUnit_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_V) n_SetTimeout_JLjava_util_concurrent_TimeUnit_);
			return cb_setTimeout_JLjava_util_concurrent_TimeUnit_;
		}

		/// <summary>
		/// The timeout arrives as a jlong and the units as an object reference, which is wrapped
		/// without taking ownership.
		/// </summary>
		static void n_SetTimeout_JLjava_util_concurrent_TimeUnit_ (IntPtr jnienv, IntPtr native__this, long timeout, IntPtr native_units)
		{
			global::Firebase.Functions.HttpsCallableReference __this = global::Java.Lang.Object.GetObject<global::Firebase.Functions.HttpsCallableReference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Util.Concurrent.TimeUnit? units = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.TimeUnit> (native_units, JniHandleOwnership.DoNotTransfer);
			__this.SetTimeout (timeout, units);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='HttpsCallableReference']/method[@name='setTimeout' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.concurrent.TimeUnit']]"
		[global::Android.Runtime.Register ("setTimeout", "(JLjava/util/concurrent/TimeUnit;)V", "GetSetTimeout_JLjava_util_concurrent_TimeUnit_Handler")]
		public unsafe virtual void SetTimeout (long timeout, global::Java.Util.Concurrent.TimeUnit? units)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Example: SetTimeout(30, TimeUnit.Seconds) puts 30 in slot 0 as a jlong and the
				// TimeUnit object's handle in slot 1. The amount and its unit travel separately.
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (units == null ? IntPtr.Zero : units.Handle);
				// Returns nothing, so any effect stays in the Java object behind this wrapper.
				// WithTimeout, by contrast, hands back a reference.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setTimeout.(JLjava/util/concurrent/TimeUnit;)V", this, __args);
			} finally {
				GC.KeepAlive (units);
			}
		}

		static Delegate? cb_withTimeout_JLjava_util_concurrent_TimeUnit_;
#pragma warning disable 0169
		static Delegate GetWithTimeout_JLjava_util_concurrent_TimeUnit_Handler ()
		{
			if (cb_withTimeout_JLjava_util_concurrent_TimeUnit_ == null)
				cb_withTimeout_JLjava_util_concurrent_TimeUnit_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJL_L) n_WithTimeout_JLjava_util_concurrent_TimeUnit_);
			return cb_withTimeout_JLjava_util_concurrent_TimeUnit_;
		}

		/// <summary>
		/// Same inputs as the SetTimeout handler, but the resulting reference is returned to Java
		/// as a new local reference.
		/// </summary>
		static IntPtr n_WithTimeout_JLjava_util_concurrent_TimeUnit_ (IntPtr jnienv, IntPtr native__this, long timeout, IntPtr native_units)
		{
			global::Firebase.Functions.HttpsCallableReference __this = global::Java.Lang.Object.GetObject<global::Firebase.Functions.HttpsCallableReference> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Util.Concurrent.TimeUnit? units = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.TimeUnit> (native_units, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.WithTimeout (timeout, units));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='HttpsCallableReference']/method[@name='withTimeout' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.concurrent.TimeUnit']]"
		[global::Android.Runtime.Register ("withTimeout", "(JLjava/util/concurrent/TimeUnit;)Lcom/google/firebase/functions/HttpsCallableReference;", "GetWithTimeout_JLjava_util_concurrent_TimeUnit_Handler")]
		public unsafe virtual global::Firebase.Functions.HttpsCallableReference? WithTimeout (long timeout, global::Java.Util.Concurrent.TimeUnit? units)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (units == null ? IntPtr.Zero : units.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("withTimeout.(JLjava/util/concurrent/TimeUnit;)Lcom/google/firebase/functions/HttpsCallableReference;", this, __args);
				// The Java result is wrapped with ownership of its local reference, and callers
				// continue with the returned wrapper.
				return global::Java.Lang.Object.GetObject<global::Firebase.Functions.HttpsCallableReference> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the units wrapper alive until the Java call has used its handle.
				GC.KeepAlive (units);
			}
		}

	}
}
