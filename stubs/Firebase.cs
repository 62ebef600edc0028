/*
 * Stand-in of the managed wrappers around the Java classes that the binding names beside its own:
 * com/google/firebase/FirebaseApp, java/net/URL, java/util/concurrent/TimeUnit and the Play
 * Services Task, with FirebaseOptions and the Functions client's exception. Each wrapper reaches
 * its Java-side object (stubs/JavaSide.cs) through its handle.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;

namespace Firebase {
	public sealed class FirebaseOptions {
		FirebaseOptions (string? projectId) { ProjectId = projectId; }

		public string? ProjectId { get; }

		public sealed class Builder {
			string? projectId;

			public Builder SetProjectId (string projectId)
			{
				this.projectId = projectId;
				return this;
			}

			public FirebaseOptions Build () => new FirebaseOptions (projectId);
		}
	}

	[Register ("com/google/firebase/FirebaseApp", DoNotGenerateAcw=true)]
	public sealed class FirebaseApp : global::Java.Lang.Object {
		FirebaseApp (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public static FirebaseApp InitializeApp (FirebaseOptions options) => InitializeApp (options, global::JavaSide.FirebaseApp.DefaultName);

		public static FirebaseApp InitializeApp (FirebaseOptions options, string name)
			=> JNIEnv.Wrap<FirebaseApp> (global::JavaSide.FirebaseApp.initializeApp (options.ProjectId, name))!;

		public static FirebaseApp Instance => JNIEnv.Wrap<FirebaseApp> (global::JavaSide.FirebaseApp.getInstance ())!;

		public static FirebaseApp GetInstance (string name) => JNIEnv.Wrap<FirebaseApp> (global::JavaSide.FirebaseApp.getInstance (name))!;
	}
}

namespace Firebase.Functions {
	// Thrown on the Java side as well: Code is the call's status, e.g. INVALID_ARGUMENT.
	public sealed class FirebaseFunctionsException : global::Java.Lang.Exception {
		public FirebaseFunctionsException (string code, string? message) : base (message) { Code = code; }

		public string Code { get; }
	}
}

namespace Java.Net {
	[Register ("java/net/URL", DoNotGenerateAcw=true)]
	public sealed class URL : global::Java.Lang.Object {
		URL (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public URL (string spec) : base (JNIEnv.NewRef (new Uri (spec)), JniHandleOwnership.TransferLocalRef) {}
	}
}

namespace Java.Util.Concurrent {
	// A unit is the TimeSpan of one of it on the Java side.
	[Register ("java/util/concurrent/TimeUnit", DoNotGenerateAcw=true)]
	public sealed class TimeUnit : global::Java.Lang.Object {
		TimeUnit (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public static TimeUnit Milliseconds => JNIEnv.Wrap<TimeUnit> (TimeSpan.FromMilliseconds (1))!;
		public static TimeUnit Seconds => JNIEnv.Wrap<TimeUnit> (TimeSpan.FromSeconds (1))!;
		public static TimeUnit Minutes => JNIEnv.Wrap<TimeUnit> (TimeSpan.FromMinutes (1))!;
	}
}

namespace Android.Gms.Tasks {
	[Register ("com/google/android/gms/tasks/Task", DoNotGenerateAcw=true)]
	public sealed class Task : global::Java.Lang.Object {
		Task (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		global::System.Threading.Tasks.Task<object?> Target => (global::System.Threading.Tasks.Task<object?>) JNIEnv.Get (Handle)!;

		public bool IsComplete => Target.IsCompleted;

		public bool IsSuccessful => Target.IsCompletedSuccessfully;

		public global::Java.Lang.Object? Result => IsSuccessful ? JNIEnv.Wrap<global::Java.Lang.Object> (Target.Result) : throw new global::Java.Lang.IllegalStateException ("Task has no result");

		public global::Java.Lang.Exception? Exception => Target.Exception?.InnerException as global::Java.Lang.Exception;

		// Awaiting gives the result, or throws the task's exception.
		public TaskAwaiter<global::Java.Lang.Object?> GetAwaiter ()
			=> Target.ContinueWith (t => JNIEnv.Wrap<global::Java.Lang.Object> (t.GetAwaiter ().GetResult ())).GetAwaiter ();
	}
}
