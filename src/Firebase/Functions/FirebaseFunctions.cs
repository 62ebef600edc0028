/*
 * Wraps the Java FirebaseFunctions class so managed code can get an instance, turn a function name
 * or URL into an HttpsCallableReference, and point calls at an emulator. Each managed call
 * converts its arguments to JNI values and invokes the Java method through the shared _members
 * binding, keyed by a "name.signature" string. Afterwards it deletes the local references it
 * created, or keeps argument wrappers alive until the call returns. Returned Java objects are
 * wrapped with TransferLocalRef, so the wrapper takes over the local reference. The static cb_
 * delegates and n_ methods form the reverse path, letting Java calls reach managed overrides of
 * the virtual methods.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Firebase.Functions {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='FirebaseFunctions']"
	[global::Android.Runtime.Register ("com/google/firebase/functions/FirebaseFunctions", DoNotGenerateAcw=true)]
	public class FirebaseFunctions : global::Java.Lang.Object {
		/// <summary>
		/// Single JNI binding for the Java class, shared by every member below. It resolves the
		/// class handle and caches the method IDs looked up by the "name.signature" strings, so
		/// only the first call to a method pays for the lookup.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/firebase/functions/FirebaseFunctions", typeof (FirebaseFunctions));

		/// <summary>
		/// Hides the base class_ref with this type's Java class handle. It is read from the same
		/// _members object, so both always refer to one class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return FirebaseFunctions._members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this type's _members makes base-class machinery bind against FirebaseFunctions
		/// rather than against Java.Lang.Object.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type where these
		/// bindings stop. The runtime uses them to tell this type from a managed subclass when it
		/// dispatches calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return FirebaseFunctions._members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return FirebaseFunctions._members.ManagedPeerType; }
		}

		/// <summary>
		/// Only constructor, and it is protected: the runtime builds wrappers around an existing
		/// Java handle, and transfer says whether the wrapper takes over that reference. Managed
		/// code gets instances from Instance or GetInstance.
		/// </summary>
		protected FirebaseFunctions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='FirebaseFunctions']/method[@name='getInstance' and count(parameter)=0]"
		public static unsafe global::Firebase.Functions.FirebaseFunctions? Instance {
			[global::Android.Runtime.Register ("getInstance", "()Lcom/google/firebase/functions/FirebaseFunctions;", "")]
			get {
				// A null argument pointer selects the zero-parameter Java getInstance. GetObject
				// turns a zero handle into null, which is why the property is nullable; otherwise
				// it wraps the result and takes ownership of the local reference.
				return global::Java.Lang.Object.GetObject<global::Firebase.Functions.FirebaseFunctions> (_members.StaticMethods.InvokeObjectMethod ("getInstance.()Lcom/google/firebase/functions/FirebaseFunctions;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached marshaling delegate for getHttpsCallable. It is built on first request by the
		/// handler method named in the Register attribute below, and lets Java invoke a managed
		/// override of GetHttpsCallable.
		/// </summary>
		static Delegate? cb_getHttpsCallable_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetHttpsCallable_Ljava_lang_String_Handler ()
		{
			// Lazy creation: the delegate wraps n_GetHttpsCallable_Ljava_lang_String_ once, and
			// later requests return the same instance.
			if (cb_getHttpsCallable_Ljava_lang_String_ == null)
				cb_getHttpsCallable_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetHttpsCallable_Ljava_lang_String_);
			return cb_getHttpsCallable_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point from Java. The references it receives belong to the Java caller, hence
		/// DoNotTransfer. The result goes back through ToLocalJniHandle as a new local reference
		/// that Java then owns.
		/// </summary>
		static IntPtr n_GetHttpsCallable_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
		{
			global::Firebase.Functions.FirebaseFunctions __this = global::Java.Lang.Object.GetObject<global::Firebase.Functions.FirebaseFunctions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetHttpsCallable (name));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='FirebaseFunctions']/method[@name='getHttpsCallable' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getHttpsCallable", "(Ljava/lang/String;)Lcom/google/firebase/functions/HttpsCallableReference;", "GetGetHttpsCallable_Ljava_lang_String_Handler")]
		public unsafe virtual global::Firebase.Functions.HttpsCallableReference? GetHttpsCallable (string? name)
		{
			// The Java string is a local reference created here, so the finally block deletes it
			// even when the Java call throws. Otherwise each call would leak one slot of the
			// limited local reference table.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// stackalloc keeps the one-element argument array off the managed heap. It lives
				// only until this method returns, which is enough because the Java call is
				// synchronous.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// A virtual invoke honors any override of getHttpsCallable. The key string must
				// match the Java signature exactly, or the method lookup fails.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getHttpsCallable.(Ljava/lang/String;)Lcom/google/firebase/functions/HttpsCallableReference;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Firebase.Functions.HttpsCallableReference> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		static Delegate? cb_getHttpsCallableFromUrl_Ljava_net_URL_;
#pragma warning disable 0169
		static Delegate GetGetHttpsCallableFromUrl_Ljava_net_URL_Handler ()
		{
			if (cb_getHttpsCallableFromUrl_Ljava_net_URL_ == null)
				cb_getHttpsCallableFromUrl_Ljava_net_URL_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetHttpsCallableFromUrl_Ljava_net_URL_);
			return cb_getHttpsCallableFromUrl_Ljava_net_URL_;
		}

		/// <summary>
		/// Same reverse-call pattern as getHttpsCallable, but the argument is a URL object rather
		/// than a string.
		/// </summary>
		static IntPtr n_GetHttpsCallableFromUrl_Ljava_net_URL_ (IntPtr jnienv, IntPtr native__this, IntPtr native_url)
		{
			global::Firebase.Functions.FirebaseFunctions __this = global::Java.Lang.Object.GetObject<global::Firebase.Functions.FirebaseFunctions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The URL arrives as a Java object reference and is wrapped without taking ownership,
			// since the Java caller still holds it.
			global::Java.Net.URL? url = global::Java.Lang.Object.GetObject<global::Java.Net.URL> (native_url, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetHttpsCallableFromUrl (url));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='FirebaseFunctions']/method[@name='getHttpsCallableFromUrl' and count(parameter)=1 and parameter[1][@type='java.net.URL']]"
		[global::Android.Runtime.Register ("getHttpsCallableFromUrl", "(Ljava/net/URL;)Lcom/google/firebase/functions/HttpsCallableReference;", "GetGetHttpsCallableFromUrl_Ljava_net_URL_Handler")]
		public unsafe virtual global::Firebase.Functions.HttpsCallableReference? GetHttpsCallableFromUrl (global::Java.Net.URL? url)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Objects are passed by their existing handle, with IntPtr.Zero for a Java null.
				// No new reference is created, so nothing needs deleting afterwards.
				__args [0] = new JniArgumentValue (url == null ? IntPtr.Zero : url.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getHttpsCallableFromUrl.(Ljava/net/URL;)Lcom/google/firebase/functions/HttpsCallableReference;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Firebase.Functions.HttpsCallableReference> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the raw handle was passed, so KeepAlive holds the URL wrapper reachable
				// until the Java call ends. Without it the wrapper could be collected and its
				// handle released mid-call.
				GC.KeepAlive (url);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='FirebaseFunctions']/method[@name='getInstance' and count(parameter)=1 and parameter[1][@type='com.google.firebase.FirebaseApp']]"
		[global::Android.Runtime.Register ("getInstance", "(Lcom/google/firebase/FirebaseApp;)Lcom/google/firebase/functions/FirebaseFunctions;", "")]
		public static unsafe global::Firebase.Functions.FirebaseFunctions? GetInstance (global::Firebase.FirebaseApp? app)
		{
			// Static invoke with no this: it selects the instance for a given FirebaseApp, and a
			// null app reaches Java as a null reference.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (app == null ? IntPtr.Zero : app.Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Lcom/google/firebase/FirebaseApp;)Lcom/google/firebase/functions/FirebaseFunctions;", __args);
				return global::Java.Lang.Object.GetObject<global::Firebase.Functions.FirebaseFunctions> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the app wrapper alive for the same reason as the URL above.
				GC.KeepAlive (app);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='FirebaseFunctions']/method[@name='getInstance' and count(parameter)=2 and parameter[1][@type='com.google.firebase.FirebaseApp'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getInstance", "(Lcom/google/firebase/FirebaseApp;Ljava/lang/String;)Lcom/google/firebase/functions/FirebaseFunctions;", "")]
		public static unsafe global::Firebase.Functions.FirebaseFunctions? GetInstance (global::Firebase.FirebaseApp? app, string? region)
		{
			// Uses both cleanup styles. The region string is a new local reference and gets
			// deleted; app is only kept alive, because its handle belongs to its wrapper.
			IntPtr native_region = JNIEnv.NewString (region);
			try {
				// Slot order must follow the Java signature: slot 0 holds the app handle and slot
				// 1 the region string.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (app == null ? IntPtr.Zero : app.Handle);
				__args [1] = new JniArgumentValue (native_region);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Lcom/google/firebase/FirebaseApp;Ljava/lang/String;)Lcom/google/firebase/functions/FirebaseFunctions;", __args);
				return global::Java.Lang.Object.GetObject<global::Firebase.Functions.FirebaseFunctions> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_region);
				GC.KeepAlive (app);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='FirebaseFunctions']/method[@name='getInstance' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getInstance", "(Ljava/lang/String;)Lcom/google/firebase/functions/FirebaseFunctions;", "")]
		public static unsafe global::Firebase.Functions.FirebaseFunctions? GetInstance (string? regionOrCustomDomain)
		{
			// The one-string overload passes a region or custom domain. Only the new string
			// reference needs deleting, because no object wrapper is involved.
			IntPtr native_regionOrCustomDomain = JNIEnv.NewString (regionOrCustomDomain);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_regionOrCustomDomain);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Ljava/lang/String;)Lcom/google/firebase/functions/FirebaseFunctions;", __args);
				return global::Java.Lang.Object.GetObject<global::Firebase.Functions.FirebaseFunctions> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_regionOrCustomDomain);
			}
		}

		/// <summary>
		/// Reverse-call delegate for useEmulator. Its delegate type carries an int after the string
		/// reference, for the port.
		/// </summary>
		static Delegate? cb_useEmulator_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetUseEmulator_Ljava_lang_String_IHandler ()
		{
			if (cb_useEmulator_Ljava_lang_String_I == null)
				cb_useEmulator_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_UseEmulator_Ljava_lang_String_I);
			return cb_useEmulator_Ljava_lang_String_I;
		}

		/// <summary>
		/// The port arrives as a plain int and passes through unchanged; only the host string needs
		/// converting.
		/// </summary>
		static void n_UseEmulator_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_host, int port)
		{
			global::Firebase.Functions.FirebaseFunctions __this = global::Java.Lang.Object.GetObject<global::Firebase.Functions.FirebaseFunctions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? host = JNIEnv.GetString (native_host, JniHandleOwnership.DoNotTransfer)!;
			__this.UseEmulator (host, port);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='FirebaseFunctions']/method[@name='useEmulator' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("useEmulator", "(Ljava/lang/String;I)V", "GetUseEmulator_Ljava_lang_String_IHandler")]
		public unsafe virtual void UseEmulator (string? host, int port)
		{
			// The host becomes a Java string and the port a jint. For example, UseEmulator(host,
			// 5001) fills slot 0 with the string's handle and slot 1 with 5001.
			IntPtr native_host = JNIEnv.NewString (host);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_host);
				__args [1] = new JniArgumentValue (port);
				// Returns nothing. This wrapper keeps no instance state, so whatever the Java
				// method records stays in the Java object.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("useEmulator.(Ljava/lang/String;I)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_host);
			}
		}

		static Delegate? cb_useFunctionsEmulator_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetUseFunctionsEmulator_Ljava_lang_String_Handler ()
		{
			if (cb_useFunctionsEmulator_Ljava_lang_String_ == null)
				cb_useFunctionsEmulator_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UseFunctionsEmulator_Ljava_lang_String_);
			return cb_useFunctionsEmulator_Ljava_lang_String_;
		}

		/// <summary>
		/// Handler for the single-origin variant, which takes one string instead of a host and a
		/// port.
		/// </summary>
		static void n_UseFunctionsEmulator_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_origin)
		{
			global::Firebase.Functions.FirebaseFunctions __this = global::Java.Lang.Object.GetObject<global::Firebase.Functions.FirebaseFunctions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? origin = JNIEnv.GetString (native_origin, JniHandleOwnership.DoNotTransfer)!;
			__this.UseFunctionsEmulator (origin);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='FirebaseFunctions']/method[@name='useFunctionsEmulator' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("useFunctionsEmulator", "(Ljava/lang/String;)V", "GetUseFunctionsEmulator_Ljava_lang_String_Handler")]
		public unsafe virtual void UseFunctionsEmulator (string? origin)
		{
			// The origin string's local reference is deleted in finally, like every other string
			// argument in this class.
			IntPtr native_origin = JNIEnv.NewString (origin);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_origin);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("useFunctionsEmulator.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_origin);
			}
		}

	}
}
