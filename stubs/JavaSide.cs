/*
 * Working replacement of the Java-side classes behind the binding: com/google/firebase/FirebaseApp
 * and com/google/firebase/functions/FirebaseFunctions, HttpsCallableReference and
 * HttpsCallableResult. They are reached through the runtime stand-in's handles and
 * "name.signature" dispatch, so their public members keep the Java names and signatures. A call is
 * a real HTTP POST of the callable protocol to the function's URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using Firebase.Functions;
using Java.Lang;

namespace JavaSide {
	public sealed class FirebaseApp {
		internal const string DefaultName = "[DEFAULT]";
		static readonly Dictionary<string, FirebaseApp> apps = new ();

		FirebaseApp (string? projectId) { ProjectId = projectId; }

		internal string? ProjectId { get; }

		public static FirebaseApp initializeApp (string? projectId, string name)
		{
			lock (apps) {
				if (apps.ContainsKey (name))
					throw new IllegalStateException ($"FirebaseApp {name} already exists");
				return apps [name] = new FirebaseApp (projectId);
			}
		}

		public static FirebaseApp getInstance ()
		{
			lock (apps)
				return apps.GetValueOrDefault (DefaultName) ?? throw new IllegalStateException ("Default FirebaseApp is not initialized in this process");
		}

		public static FirebaseApp getInstance (string name)
		{
			lock (apps)
				return apps.GetValueOrDefault (name) ?? throw new IllegalStateException ($"FirebaseApp {name} doesn't exist");
		}
	}

	public sealed class FirebaseFunctions {
		const string DefaultRegion = "us-central1";
		static readonly Dictionary<(FirebaseApp, string), FirebaseFunctions> instances = new ();

		readonly FirebaseApp app;
		readonly string region = DefaultRegion;
		readonly string? customDomain;
		string? emulatorOrigin;

		FirebaseFunctions (FirebaseApp app, string regionOrCustomDomain)
		{
			this.app = app;
			if (regionOrCustomDomain.StartsWith ("http://") || regionOrCustomDomain.StartsWith ("https://"))
				customDomain = regionOrCustomDomain;
			else
				region = regionOrCustomDomain;
		}

		public static FirebaseFunctions getInstance () => getInstance (FirebaseApp.getInstance (), DefaultRegion);

		public static FirebaseFunctions getInstance (FirebaseApp? app) => getInstance (app, DefaultRegion);

		public static FirebaseFunctions getInstance (string? regionOrCustomDomain) => getInstance (FirebaseApp.getInstance (), regionOrCustomDomain);

		public static FirebaseFunctions getInstance (FirebaseApp? app, string? regionOrCustomDomain)
		{
			if (app == null)
				throw new NullPointerException ("app must not be null");
			if (regionOrCustomDomain == null)
				throw new NullPointerException ("regionOrCustomDomain must not be null");
			lock (instances) {
				if (!instances.TryGetValue ((app, regionOrCustomDomain), out var functions))
					instances [(app, regionOrCustomDomain)] = functions = new FirebaseFunctions (app, regionOrCustomDomain);
				return functions;
			}
		}

		public HttpsCallableReference getHttpsCallable (string? name)
			=> new HttpsCallableReference (this, name ?? throw new NullPointerException ("name must not be null"), null);

		public HttpsCallableReference getHttpsCallableFromUrl (Uri? url)
			=> new HttpsCallableReference (this, null, url ?? throw new NullPointerException ("url must not be null"));

		public void useEmulator (string? host, int port) => emulatorOrigin = $"http://{host}:{port}";

		public void useFunctionsEmulator (string? origin) => emulatorOrigin = origin;

		// Read at call time, so an emulator set after the reference was made still counts.
		internal Uri UrlOf (string name)
		{
			if (emulatorOrigin != null)
				return new Uri ($"{emulatorOrigin}/{app.ProjectId}/{region}/{name}");
			if (customDomain != null)
				return new Uri ($"{customDomain}/{name}");
			return new Uri ($"https://{region}-{app.ProjectId}.cloudfunctions.net/{name}");
		}
	}

	public sealed class HttpsCallableReference {
		static readonly HttpClient http = new () { Timeout = Timeout.InfiniteTimeSpan };

		readonly FirebaseFunctions functions;
		readonly string? name;
		readonly Uri? url;
		long timeout = 70000;

		internal HttpsCallableReference (FirebaseFunctions functions, string? name, Uri? url)
		{
			this.functions = functions;
			this.name = name;
			this.url = url;
		}

		public long getTimeout () => timeout;

		public void setTimeout (long timeout, TimeSpan units) => this.timeout = timeout * units.Ticks / TimeSpan.TicksPerMillisecond;

		public HttpsCallableReference withTimeout (long timeout, TimeSpan units)
		{
			var other = new HttpsCallableReference (functions, name, url);
			other.setTimeout (timeout, units);
			return other;
		}

		public global::System.Threading.Tasks.Task<object?> call () => call (null);

		public global::System.Threading.Tasks.Task<object?> call (object? data)
		{
			// The request carries only the JSON body, whereas the Firebase SDK also sends the
			// signed-in user's ID token, the FCM token and the App Check token as headers when
			// they are available.
			var body = new StringContent (Encode (new Dictionary<object, object?> { { "data", data } }), Encoding.UTF8, "application/json");
			var target = url ?? functions.UrlOf (name!);
			return global::System.Threading.Tasks.Task.Run (() => Send (target, body, timeout));
		}

		static async global::System.Threading.Tasks.Task<object?> Send (Uri target, HttpContent body, long timeout)
		{
			using var deadline = new CancellationTokenSource (TimeSpan.FromMilliseconds (timeout));
			HttpResponseMessage reply;
			string text;
			try {
				reply = await http.PostAsync (target, body, deadline.Token);
				text = await reply.Content.ReadAsStringAsync (deadline.Token);
			} catch (OperationCanceledException) {
				throw new FirebaseFunctionsException ("DEADLINE_EXCEEDED", "DEADLINE_EXCEEDED");
			} catch (HttpRequestException e) {
				throw new FirebaseFunctionsException ("UNAVAILABLE", e.Message);
			}
			JsonElement answer = default;
			try {
				answer = JsonDocument.Parse (text).RootElement;
			} catch (JsonException) {
			}
			if (answer.ValueKind == JsonValueKind.Object && answer.TryGetProperty ("error", out var error)) {
				string? status = error.TryGetProperty ("status", out var s) ? s.GetString () : null;
				string? message = error.TryGetProperty ("message", out var m) ? m.GetString () : null;
				throw new FirebaseFunctionsException (status ?? "INTERNAL", message ?? status ?? "INTERNAL");
			}
			if (!reply.IsSuccessStatusCode)
				throw new FirebaseFunctionsException (StatusOf ((int) reply.StatusCode), reply.ReasonPhrase);
			if (answer.ValueKind != JsonValueKind.Object || !answer.TryGetProperty ("result", out var result))
				throw new FirebaseFunctionsException ("INTERNAL", "Response is missing data field.");
			return new HttpsCallableResult (Decode (result));
		}

		/// <summary>
		/// The SDK maps further statuses to their own codes, such as 409 to ABORTED, 429 to
		/// RESOURCE_EXHAUSTED, 501 to UNIMPLEMENTED and 504 to DEADLINE_EXCEEDED, and any unlisted
		/// status to UNKNOWN; here those fall to the default arm, so 504 gives INTERNAL.
		/// </summary>
		static string StatusOf (int code) => code switch {
			400 => "INVALID_ARGUMENT",
			401 => "UNAUTHENTICATED",
			403 => "PERMISSION_DENIED",
			404 => "NOT_FOUND",
			503 => "UNAVAILABLE",
			_ => code < 500 ? "UNKNOWN" : "INTERNAL",
		};

		static string Encode (object? value)
		{
			using var stream = new System.IO.MemoryStream ();
			using (var writer = new Utf8JsonWriter (stream))
				Write (writer, value);
			return Encoding.UTF8.GetString (stream.ToArray ());
		}

		static void Write (Utf8JsonWriter writer, object? value)
		{
			switch (value) {
			case null: writer.WriteNullValue (); break;
			case string s: writer.WriteStringValue (s); break;
			case bool b: writer.WriteBooleanValue (b); break;
			case int i: writer.WriteNumberValue (i); break;
			// A long goes out as a plain JSON number here, while the Firebase SDK's serializer
			// wraps it as a protobuf Int64Value object that holds the value as a string.
			case long l: writer.WriteNumberValue (l); break;
			case double d: writer.WriteNumberValue (d); break;
			case IDictionary<object, object?> map:
				writer.WriteStartObject ();
				foreach (var entry in map) {
					writer.WritePropertyName (Convert.ToString (entry.Key, System.Globalization.CultureInfo.InvariantCulture)!);
					Write (writer, entry.Value);
				}
				writer.WriteEndObject ();
				break;
			case IList<object?> list:
				writer.WriteStartArray ();
				foreach (var item in list)
					Write (writer, item);
				writer.WriteEndArray ();
				break;
			default:
				throw new IllegalArgumentException ($"Object cannot be encoded in JSON: {value}");
			}
		}

		static object? Decode (JsonElement value) => value.ValueKind switch {
			JsonValueKind.String => value.GetString (),
			JsonValueKind.Number => value.TryGetInt32 (out var i) ? i : value.TryGetInt64 (out var l) ? (object) l : value.GetDouble (),
			JsonValueKind.True => true,
			JsonValueKind.False => false,
			JsonValueKind.Object => value.EnumerateObject ().ToDictionary (p => (object) p.Name, p => Decode (p.Value)),
			JsonValueKind.Array => value.EnumerateArray ().Select (Decode).ToList (),
			_ => null,
		};
	}

	public sealed class HttpsCallableResult {
		readonly object? data;

		internal HttpsCallableResult (object? data) { this.data = data; }

		public object? getData () => data;
	}
}
