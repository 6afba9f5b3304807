/*
 * Supplies the shared fixture and HTTP client for the site tests. xUnit builds Site once for the
 * "site" collection and disposes it after the last test. The constructor deletes the database,
 * picks a free port and starts the server, then polls the public page until it answers. Browser
 * keeps a cookie jar per visitor and sends a page's hidden fields back with each post. Sql runs
 * statements through the sqlite3 tool for setup and checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// Starts the site through ./run on a free port with a fresh database, and stops it at the end.
public class Site : IDisposable
{
    /// <summary>
    /// Four folders up from the test binaries' directory, where run and App_Data are expected.
    /// </summary>
    static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
    public readonly string Url;
    readonly Process run;

    public Site()
    {
        File.Delete(Path.Combine(Root, "App_Data/Security.db"));
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Binding port 0 lets the system choose a free port; the listener is stopped so that run
        // can take it.
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = "http://127.0.0.1:" + port;
        ProcessStartInfo start = new ProcessStartInfo("bash", "run") { WorkingDirectory = Root, UseShellExecute = false };
        start.EnvironmentVariables["PORT"] = port.ToString();
        run = Process.Start(start);
        // The first try is immediate and each failure waits one second, so the server gets about
        // three minutes. Any exception counts as not up yet, including Read's assert failing on a
        // status other than OK.
        for (int i = 0; i < 180; i++, Thread.Sleep(1000))
            try { new Browser(this).Get("/001_part/src/Default.aspx"); return; } catch { }
        // Stops the started process before throwing, so no server is left running.
        Dispose();
        throw new Exception("the site did not answer");
    }

    // Runs SQL on the site's database and returns what sqlite3 prints.
    public static string Sql(string sql)
    {
        // The SQL is wrapped in double quotes on the command line, so it must use only single
        // quotes. sqlite3 prints one line per row with columns joined by "|", and Trim drops the
        // final newline.
        ProcessStartInfo start = new ProcessStartInfo("sqlite3", "App_Data/Security.db \"" + sql + "\"") { WorkingDirectory = Root, UseShellExecute = false, RedirectStandardOutput = true };
        using (Process sqlite = Process.Start(start))
            return sqlite.StandardOutput.ReadToEnd().Trim();
    }

    public void Dispose()
    {
        // Sends TERM, then waits up to 30 seconds for run to exit.
        Process.Start("kill", "-TERM " + run.Id).WaitForExit();
        run.WaitForExit(30000);
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

// A visitor with a session of its own, who gets pages and posts their forms back.
public class Browser
{
    public readonly CookieContainer Cookies = new CookieContainer();
    public string Location;
    readonly HttpClient client;
    readonly Site site;

    public Browser(Site site)
    {
        this.site = site;
        client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies });
    }

    public string Get(string path) => Read(client.GetAsync(site.Url + path));

    // Posts the page's hidden fields and the given names and values; a later pair wins.
    public string Post(string path, string page, params string[] fields)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        // Matches ASP.NET's hidden inputs with name, id and value in that order, such as the view
        // state. Values are copied as they appear in the HTML, without decoding.
        foreach (Match hidden in Regex.Matches(page, "type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            form[hidden.Groups[1].Value] = hidden.Groups[2].Value;
        // Fields come as name-value pairs, so an odd count throws on the missing value.
        for (int i = 0; i < fields.Length; i += 2)
            form[fields[i]] = fields[i + 1];
        return Read(client.PostAsync(site.Url + path, new FormUrlEncodedContent(form)));
    }

    string Read(System.Threading.Tasks.Task<HttpResponseMessage> request)
    {
        HttpResponseMessage response = request.Result;
        // HttpClient follows redirects, so this holds the path of the page actually served.
        Location = response.RequestMessage.RequestUri.AbsolutePath;
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return response.Content.ReadAsStringAsync().Result;
    }
}
