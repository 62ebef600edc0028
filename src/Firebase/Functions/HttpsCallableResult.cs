/*
 * Wraps the Java result of a callable function call and exposes only its data. Data calls getData
 * through the shared _members binding and wraps the returned local reference. The cb_getData and
 * n_GetData pair let Java reach a managed override of the property.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Firebase.Functions {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='HttpsCallableResult']"
	[global::Android.Runtime.Register ("com/google/firebase/functions/HttpsCallableResult", DoNotGenerateAcw=true)]
	public class HttpsCallableResult : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/firebase/functions/HttpsCallableResult", typeof (HttpsCallableResult));

		internal static new IntPtr class_ref {
			get {
				return HttpsCallableResult._members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return HttpsCallableResult._members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return HttpsCallableResult._members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected: instances are wrappers the runtime builds around existing Java handles.
		/// </summary>
		protected HttpsCallableResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate? cb_getData;
#pragma warning disable 0169
		static Delegate GetGetDataHandler ()
		{
			if (cb_getData == null)
				cb_getData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetData);
			return cb_getData;
		}

		static IntPtr n_GetData (IntPtr jnienv, IntPtr native__this)
		{
			global::Firebase.Functions.HttpsCallableResult __this = global::Java.Lang.Object.GetObject<global::Firebase.Functions.HttpsCallableResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The property value is handed back to Java as a new local reference, which the Java
			// caller owns.
			return JNIEnv.ToLocalJniHandle (__this.Data);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.firebase.functions']/class[@name='HttpsCallableResult']/method[@name='getData' and count(parameter)=0]"
		public unsafe virtual global::Java.Lang.Object? Data {
			[global::Android.Runtime.Register ("getData", "()Ljava/lang/Object;", "GetGetDataHandler")]
			get {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getData.()Ljava/lang/Object;", this, null);
				// Typed only as Java.Lang.Object, so callers convert it to the concrete Java type
				// they expect. A zero handle from Java gives null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
