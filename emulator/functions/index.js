// The callable functions that the tests and the example call on the emulator.
const { onCall, HttpsError } = require("firebase-functions/v2/https");

exports.echo = onCall((request) => request.data);

exports.add = onCall((request) => {
	const { a, b } = request.data || {};
	if (typeof a !== "number" || typeof b !== "number")
		throw new HttpsError("invalid-argument", "a and b must be numbers");
	return { sum: a + b };
});

exports.regional = onCall({ region: "europe-west1" }, (request) => ({ region: "europe-west1", data: request.data }));

// Takes three seconds, longer than the short timeout a test sets.
exports.slow = onCall(async () => {
	await new Promise((resolve) => setTimeout(resolve, 3000));
	return "done";
});
