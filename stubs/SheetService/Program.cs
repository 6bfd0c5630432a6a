// Replacement for the studio's spreadsheet web service, on loopback: GetData answers the rows of a sheet
// from data/<spreadsheet>/<sheet>.json; the folder wwwroot holds the home page and the screenshots.
WebApplication app = WebApplication.Create (args);
app.UseDefaultFiles ();
app.UseStaticFiles ();
app.MapGet ("/exec", (string ssid, string sheet, string pass, string action) => {
	if (pass != app.Configuration["Password"])
		return Results.Json ("Incorrect Password.");
	string path = Path.Combine (app.Environment.ContentRootPath, "data", ssid, sheet + ".json");
	return action == "GetData" && File.Exists (path) ? Results.Text (File.ReadAllText (path), "application/json") : Results.NotFound ();
});
app.Run ("http://127.0.0.1:5080");
