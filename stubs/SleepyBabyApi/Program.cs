// Replaces the app's web API (AppVariables.MobileWebApiUrl) on this machine: the catalogue,
// the remote settings and messages, and the like counts, served from data.json. The app
// reaches it through the proxy setting http_proxy=http://127.0.0.1:5080; the address is the
// "Urls" setting.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
var app = builder.Build();
var data = JsonNode.Parse(File.ReadAllText(Path.Combine(builder.Environment.ContentRootPath, "data.json")));
var catalogue = data["catalogue"].AsObject();
var likes = new ConcurrentDictionary<string, int>();
var unlikes = new ConcurrentDictionary<string, int>();

app.UseStaticFiles();

// The culture asked for where the data has it, else en-US; file and image paths become
// addresses on the host that was asked.
app.MapGet("/api/GetSleepySoundDetail", (string SelectedCulture, HttpRequest request) =>
{
    var items = (catalogue[SelectedCulture ?? ""] ?? catalogue["en-US"]).DeepClone().AsArray();
    foreach (var item in items)
    {
        var key = (string)item["FileKey"];
        item["FileUri"] = $"{request.Scheme}://{request.Host}/sounds/{key}.mp3";
        item["FileImage"] = $"{request.Scheme}://{request.Host}/images/{key}.png";
    }
    return Results.Text(items.ToJsonString(), "application/json");
});

app.MapGet("/api/GetSleepySoundSetting", (string MyKey) =>
    data["settings"][MyKey ?? ""] is JsonNode value ? Results.Text(value.ToJsonString(), "application/json") : Results.NotFound());

app.MapGet("/api/GetSleepySoundMessage", (string MyKey) =>
    Results.Text((data["messages"][MyKey ?? ""] ?? JsonValue.Create<string>(null))?.ToJsonString() ?? "null", "application/json"));

bool InCatalogue(string key) => catalogue["en-US"].AsArray().Any(item => (string)item["FileKey"] == key);

IResult Count(ConcurrentDictionary<string, int> counts, string key)
{
    if (!InCatalogue(key))
        return Results.Text("0");
    counts.AddOrUpdate(key, 1, (k, n) => n + 1);
    return Results.Text("1");
}

app.MapPost("/api/UpdateSleepySoundItemLiked", (string FileKey) => Count(likes, FileKey));
app.MapPost("/api/UpdateSleepySoundItemUnliked", (string FileKey) => Count(unlikes, FileKey));

app.Run();
