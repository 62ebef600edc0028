// Calls echo and add on the Functions emulator: dotnet run --project examples -- <text> <a> <b>
using System;
using Firebase;
using Firebase.Functions;

// Points the Functions client at the emulator in FUNCTIONS_EMULATOR (host:port), calls echo with
// the first argument and add with the other two parsed as doubles, and prints each result's data.
// A last add call, given a string instead of a map, prints the code and message of the
// FirebaseFunctionsException if one is thrown.
var emulator = (Environment.GetEnvironmentVariable ("FUNCTIONS_EMULATOR") ?? "127.0.0.1:5001").Split (':');
FirebaseApp.InitializeApp (new FirebaseOptions.Builder ().SetProjectId ("demo-test").Build ());
var functions = FirebaseFunctions.Instance!;
functions.UseEmulator (emulator [0], int.Parse (emulator [1]));

var echo = (HttpsCallableResult) (await functions.GetHttpsCallable ("echo")!.Call (new Java.Lang.String (args [0]))!)!;
Console.WriteLine ($"echo: {echo.Data}");

var numbers = new Java.Util.HashMap ();
numbers.Put (new Java.Lang.String ("a"), new Java.Lang.Double (double.Parse (args [1])));
numbers.Put (new Java.Lang.String ("b"), new Java.Lang.Double (double.Parse (args [2])));
var sum = (HttpsCallableResult) (await functions.GetHttpsCallable ("add")!.Call (numbers)!)!;
Console.WriteLine ($"add: {sum.Data}");

try {
	await functions.GetHttpsCallable ("add")!.Call (new Java.Lang.String (args [1]))!;
} catch (FirebaseFunctionsException e) {
	Console.WriteLine ($"add without numbers: {e.Code}: {e.Message}");
}
