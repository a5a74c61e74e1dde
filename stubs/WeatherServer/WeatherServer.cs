// Stand-in for the weather web service: a small HTTP server that answers /data/2.5/weather?lat&lon&appid&mode=xml
// with the current weather, in the service's XML, of the nearest place in places.json. Requests come through it as
// a proxy (http_proxy) or directly. A wrong appid gets an error answer.
// Run: dotnet run --project stubs/WeatherServer [port] [appid]  (defaults 8090 and local-weather-key)
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

public class WeatherServer
{
    public class Place
    {
        public string name { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
        public double kelvin { get; set; }
        public int number { get; set; }
        public string weather { get; set; }
        public string clouds { get; set; }
        public int windDegrees { get; set; }
        public double windSpeed { get; set; }
    }

    public const string DefaultAppId = "local-weather-key";

    readonly HttpListener listener = new HttpListener();
    readonly Place[] places;
    readonly string appId;

    public WeatherServer(int port, string appId)
    {
        this.appId = appId;
        places = JsonSerializer.Deserialize<Place[]>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "places.json")));
        listener.Prefixes.Add("http://+:" + port + "/");
    }

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
        WeatherServer server = new WeatherServer(port, args.Length > 1 ? args[1] : DefaultAppId);
        server.Start();
        Console.WriteLine("Weather server on port " + port + "; press Enter to stop.");
        Console.ReadLine();
        server.listener.Stop();
    }

    public void Start()
    {
        listener.Start();
        listener.BeginGetContext(OnRequest, null);
    }

    public void Stop() => listener.Close();

    void OnRequest(IAsyncResult result)
    {
        HttpListenerContext context;
        try { context = listener.EndGetContext(result); listener.BeginGetContext(OnRequest, null); }
        catch (Exception) { return; }
        var query = System.Web.HttpUtility.ParseQueryString(context.Request.Url.Query);
        int status = 200;
        string body;
        if (!context.Request.Url.AbsolutePath.EndsWith("/data/2.5/weather")) { status = 404; body = "<ClientError><cod>404</cod><message>Error: not found</message></ClientError>"; }
        else if (query["appid"] != appId) { status = 401; body = "<ClientError><cod>401</cod><message>Error: invalid API key</message></ClientError>"; }
        else if (!double.TryParse(query["lat"], NumberStyles.Float, CultureInfo.InvariantCulture, out double lat) || !double.TryParse(query["lon"], NumberStyles.Float, CultureInfo.InvariantCulture, out double lon))
        { status = 400; body = "<ClientError><cod>400</cod><message>Error: wrong latitude or longitude</message></ClientError>"; }
        else body = Xml(places.OrderBy(p => (p.lat - lat) * (p.lat - lat) + (p.lon - lon) * (p.lon - lon)).First());
        byte[] bytes = Encoding.UTF8.GetBytes(body);
        context.Response.StatusCode = status;
        context.Response.KeepAlive = false;
        context.Response.ContentType = "application/xml";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    /// <summary>
    /// The answer carries only the city name and coordinates, temperature, wind speed and
    /// direction, the clouds name and the weather number and text. The real service's XML holds
    /// further elements and attributes, such as country, sun times, humidity, pressure, cloud
    /// percentage, weather icon and last update, which are absent here.
    /// </summary>
    static string Xml(Place p) => string.Format(CultureInfo.InvariantCulture,
        "<current><city name=\"{0}\"><coord lon=\"{1}\" lat=\"{2}\"/></city><temperature value=\"{3}\" unit=\"kelvin\"/>" +
        "<wind><speed value=\"{4}\"/><direction value=\"{5}\"/></wind><clouds name=\"{6}\"/><weather number=\"{7}\" value=\"{8}\"/></current>",
        p.name, p.lon, p.lat, p.kelvin, p.windSpeed, p.windDegrees, p.clouds, p.number, p.weather);
}
