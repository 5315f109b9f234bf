// Stand-in for the game's app server, an ad service (www.apphost.example): serves the files under www/
// by each request's path on 127.0.0.1, answering as the proxy that http_proxy names (a proxied request
// line carries the absolute URL). Start: dotnet run --project stubs/AppHost [PORT] (none or 0 picks one).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class AppHost
{
    static readonly string root = Path.Combine(AppContext.BaseDirectory, "www");
    static TcpListener listener;

    public static void Main(string[] args)
    {
        Console.WriteLine("app host on 127.0.0.1:" + Start(args.Length > 0 ? int.Parse(args[0]) : 0));
        Thread.Sleep(Timeout.Infinite);
    }

    // Listens on the loopback port (0 picks a free one) and returns it.
    public static int Start(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() =>
        {
            try { while (true) { TcpClient client = listener.AcceptTcpClient(); new Thread(() => { using (client) Serve(client.GetStream()); }).Start(); } }
            catch (SocketException) { } // stopped
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    public static void Stop() => listener.Stop();

    // One request a connection: "GET http://host/path HTTP/1.1" or "GET /path HTTP/1.1".
    static void Serve(NetworkStream stream)
    {
        var reader = new StreamReader(stream, Encoding.ASCII);
        string[] request = (reader.ReadLine() ?? "").Split(' ');
        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
        string target = request.Length < 2 ? "/" : request[1];
        string path = Uri.TryCreate(target, UriKind.Absolute, out Uri uri) ? uri.AbsolutePath : target;
        string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(path).TrimStart('/')));
        bool found = file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file);
        byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
        Console.WriteLine(request[0] + " " + path + (found ? " 200" : " 404"));
        byte[] head = Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") +
            "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(head);
        stream.Write(body);
    }
}
