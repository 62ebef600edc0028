/*
 * Calls the functions in emulator/functions through the binding. The emulator must be running:
 * FUNCTIONS_EMULATOR names its host:port, 127.0.0.1:5001 by default.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading.Tasks;
using Android.Runtime;
using Firebase;
using Firebase.Functions;
using Java.Util.Concurrent;
using Xunit;

namespace Firebase.Functions.Tests {
	/// <summary>
	/// The tests share one default app and one default Functions object whose emulator setting
	/// persists between tests; the Java-side registries are static, which is why the missing-app
	/// case loads a fresh copy of the assemblies.
	/// </summary>
	public class FunctionsTests {
		static readonly string Emulator = Environment.GetEnvironmentVariable ("FUNCTIONS_EMULATOR") ?? "127.0.0.1:5001";
		static readonly string Origin = "http://" + Emulator;
		static readonly FirebaseApp App;

		// The default app, made once for the whole run before any test starts.
		static FunctionsTests ()
		{
			// A second InitializeApp under the default name throws IllegalStateException on the
			// Java side, so this cannot run once per test.
			App = FirebaseApp.InitializeApp (new FirebaseOptions.Builder ().SetProjectId ("demo-test").Build ());
		}

		static FirebaseFunctions Functions ()
		{
			// Instance gives the same object each time (the Java side caches one per app and
			// region), so the emulator set here also holds for later tests.
			var functions = FirebaseFunctions.Instance!;
			functions.UseEmulator (Emulator.Split (':') [0], int.Parse (Emulator.Split (':') [1]));
			return functions;
		}

		/// <summary>
		/// Keys become Java strings so the JSON encoder writes them as property names; values go in
		/// as the Java objects given.
		/// </summary>
		static Java.Util.HashMap Map (params (string Key, Java.Lang.Object Value) [] entries)
		{
			var map = new Java.Util.HashMap ();
			foreach (var (key, value) in entries)
				map.Put (new Java.Lang.String (key), value);
			return map;
		}

		/// <summary>
		/// Relies on a JSON object result decoding to a dictionary that wraps as HashMap; gives the
		/// entry's Java toString, or null when the key is absent.
		/// </summary>
		static string? Field (Java.Lang.Object? data, string key) => ((Java.Util.HashMap) data!).Get (new Java.Lang.String (key))?.ToString ();

		[Fact]
		public async Task InstanceCallsFunctionOnEmulator ()
		{
			// Both give the same wrapper: the Java side keys instances by app and region, and
			// GetObject returns the peer already registered for that Java object.
			Assert.Same (FirebaseFunctions.Instance, FirebaseFunctions.GetInstance (App));
			var result = (HttpsCallableResult) (await Functions ().GetHttpsCallable ("echo")!.Call (Map (("text", new Java.Lang.String ("hello"))))!)!;
			Assert.Equal ("hello", Field (result.Data, "text"));
		}

		[Fact]
		public async Task CallWithoutDataGivesNullData ()
		{
			// Call() sends data null; a null result decodes to null, and wrapping null gives a
			// null Data.
			var result = (HttpsCallableResult) (await Functions ().GetHttpsCallable ("echo")!.Call ()!)!;
			Assert.Null (result.Data);
		}

		[Fact]
		public async Task RegionalInstanceCallsItsRegion ()
		{
			var functions = FirebaseFunctions.GetInstance (App, "europe-west1")!;
			// This regional instance is separate from the default one, so it needs its own
			// emulator setting, here given as a whole origin.
			functions.UseFunctionsEmulator (Origin);
			var result = (HttpsCallableResult) (await functions.GetHttpsCallable ("regional")!.Call (new Java.Lang.String ("x"))!)!;
			Assert.Equal ("europe-west1", Field (result.Data, "region"));
			Assert.Equal ("x", Field (result.Data, "data"));
		}

		[Fact]
		public async Task CustomDomainInstanceCallsThatDomain ()
		{
			var functions = FirebaseFunctions.GetInstance (Origin + "/demo-test/us-central1")!;
			var result = (HttpsCallableResult) (await functions.GetHttpsCallable ("echo")!.Call (new Java.Lang.Long (42))!)!;
			// 42 goes out as a plain JSON number and comes back fitting Int32, so it decodes to
			// int and wraps as Java.Lang.Integer, not Long.
			Assert.Equal (42, ((Java.Lang.Integer) result.Data!).IntValue ());
		}

		[Fact]
		public async Task CallableFromUrlCallsThatUrl ()
		{
			// A reference made from a URL posts to that URL as is; UrlOf and the emulator setting
			// are not consulted.
			var add = Functions ().GetHttpsCallableFromUrl (new Java.Net.URL (Origin + "/demo-test/us-central1/add"))!;
			var result = (HttpsCallableResult) (await add.Call (Map (("a", new Java.Lang.Integer (2)), ("b", new Java.Lang.Double (0.5))))!)!;
			// 2 + 0.5 comes back as 2.5, which fits neither Int32 nor Int64, so it decodes to a
			// double and its Java text is 2.5.
			Assert.Equal ("2.5", Field (result.Data, "sum"));
		}

		[Fact]
		public async Task FunctionErrorFailsTheTask ()
		{
			// The task is kept so its state can be read after awaiting it fails.
			var task = Functions ().GetHttpsCallable ("add")!.Call (new Java.Lang.String ("x"))!;
			var error = await Assert.ThrowsAsync<FirebaseFunctionsException> (async () => await task);
			Assert.Equal ("INVALID_ARGUMENT", error.Code);
			Assert.Equal ("a and b must be numbers", error.Message);
			Assert.False (task.IsSuccessful);
			// Exception is the inner exception of the faulted task, and awaiting rethrows that
			// same object, so both refer to one instance.
			Assert.Same (error, task.Exception);
		}

		[Fact]
		public async Task ShortTimeoutEndsSlowCall ()
		{
			// 500 times one millisecond of ticks gives a 500 ms deadline; when it elapses the Java
			// side cancels the request and reports DEADLINE_EXCEEDED.
			var slow = Functions ().GetHttpsCallable ("slow")!.WithTimeout (500, TimeUnit.Milliseconds)!;
			var error = await Assert.ThrowsAsync<FirebaseFunctionsException> (async () => await slow.Call ()!);
			Assert.Equal ("DEADLINE_EXCEEDED", error.Code);
		}

		[Fact]
		public void TimeoutIsSetOnTheReferenceAndWithTimeoutCopies ()
		{
			var echo = Functions ().GetHttpsCallable ("echo")!;
			// 70000 ms is the Java side's default timeout.
			Assert.Equal (70000, echo.Timeout);
			// 2 times one second's ticks divided by ticks per millisecond stores 2000.
			echo.SetTimeout (2, TimeUnit.Seconds);
			// WithTimeout builds a new reference with its own timeout, 1 minute giving 60000 ms,
			// and leaves echo at 2000.
			var copy = echo.WithTimeout (1, TimeUnit.Minutes)!;
			Assert.Equal (2000, echo.Timeout);
			Assert.Equal (60000, copy.Timeout);
		}

		[Fact]
		public void NullNameIsRejectedByJava ()
		{
			// The Java side's getHttpsCallable throws, and reflection invokes it without wrapping,
			// so the managed NullPointerException surfaces as is.
			Assert.Throws<Java.Lang.NullPointerException> (() => Functions ().GetHttpsCallable (null));
		}

		// A fresh load of the binding and its runtime, in which no app was initialized.
		class Fresh : AssemblyLoadContext {
			/// <summary>
			/// Passing true makes the context collectible.
			/// </summary>
			public Fresh () : base (true) {}
			protected override Assembly? Load (AssemblyName name)
			{
				var path = System.IO.Path.Combine (AppContext.BaseDirectory, name.Name + ".dll");
				// Only the stubs and the binding load anew, so their static state, such as the app
				// registry, starts empty; returning null leaves every other assembly to the
				// default context.
				return name.Name is "Stubs" or "Firebase.Functions" ? LoadFromAssemblyPath (path) : null;
			}
		}

		[Fact]
		public void InstanceWithoutDefaultAppThrows ()
		{
			var binding = new Fresh ().LoadFromAssemblyName (typeof (FirebaseFunctions).Assembly.GetName ());
			var instance = binding.GetType ("Firebase.Functions.FirebaseFunctions")!.GetProperty ("Instance")!;
			// Instance is read by reflection, so the IllegalStateException arrives wrapped; its
			// type is compared by name because the fresh context's exception type differs from the
			// one compiled into this test.
			var error = Assert.Throws<TargetInvocationException> (() => instance.GetValue (null));
			Assert.Equal ("Java.Lang.IllegalStateException", error.InnerException!.GetType ().FullName);
		}

		// Java reaches a managed override through the handler that the Register attribute names.
		class FixedResult : HttpsCallableResult {
			/// <summary>
			/// DoNotTransfer makes the base constructor take a new handle to the same Java-side
			/// object and leaves the caller's handle in place.
			/// </summary>
			public FixedResult (IntPtr handle) : base (handle, JniHandleOwnership.DoNotTransfer) {}
			public override Java.Lang.Object? Data => new Java.Lang.String ("from managed");
		}

		/// <summary>
		/// Reads the member's Register connector and calls the static non-public method of that
		/// name, whose result is taken as the delegate; a missing method makes this throw.
		/// </summary>
		static Delegate Handler (Type type, MemberInfo member)
		{
			var connector = member.GetCustomAttribute<RegisterAttribute> ()!.Connector!;
			return (Delegate) type.GetMethod (connector, BindingFlags.Static | BindingFlags.NonPublic)!.Invoke (null, null)!;
		}

		[Fact]
		public void JavaCallsManagedOverride ()
		{
			var result = new FixedResult (new Java.Lang.String ("peer").Handle);
			var handler = Handler (typeof (HttpsCallableResult), typeof (HttpsCallableResult).GetProperty ("Data")!.GetMethod!);
			// The handler is called as Java would call it, with an env pointer (zero here) and the
			// object's handle, and its result is read back as a handle.
			var returned = (IntPtr) handler.DynamicInvoke (IntPtr.Zero, result.Handle)!;
			// TransferLocalRef makes GetString drop the returned handle after reading it.
			Assert.Equal ("from managed", JNIEnv.GetString (returned, JniHandleOwnership.TransferLocalRef));
		}

		[Fact]
		public void EveryRegisteredMethodHasItsHandler ()
		{
			// Checks only public instance methods declared on these three types whose Register
			// attribute names a connector; Handler throws for any without a matching method.
			foreach (var type in new [] { typeof (FirebaseFunctions), typeof (HttpsCallableReference), typeof (HttpsCallableResult) }) {
				var members = type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
					.Where (m => m.GetCustomAttribute<RegisterAttribute> ()?.Connector != null);
				foreach (var member in members)
					Assert.NotNull (Handler (type, member));
			}
		}
	}
}
