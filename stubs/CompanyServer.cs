// Stand-in for the company's web server: answers, on 127.0.0.1, the paths the game posts to, as a
// proxy is asked (absolute URL in the request line), from CompanyServer.txt beside it; icons are
// blank PNGs. Any other path gets 404.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class CompanyServer
{
    private readonly TcpListener listener;
    private readonly Dictionary<string, string> answers = new Dictionary<string, string>();

    public CompanyServer(int port)
    {
        string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CompanyServer.txt");
        foreach (string line in File.ReadAllLines(data).Where(l => l.Contains("=") && !l.StartsWith("#")))
            answers[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

    public void Stop() { listener.Stop(); }

    private void Serve()
    {
        try
        {
            while (true)
                using (TcpClient client = listener.AcceptTcpClient())
                    Answer(client.GetStream());
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    private void Answer(NetworkStream stream)
    {
        var reader = new StreamReader(stream, Encoding.ASCII);
        string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
        string header;
        int length = 0;
        while (!string.IsNullOrEmpty(header = reader.ReadLine()))
            if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(header.Substring(15).Trim());
        reader.ReadBlock(new char[length], 0, length);
        string path = request.Length > 1 ? new Uri(new Uri("http://localhost/"), request[1]).AbsolutePath : "/";
        string name = path.Substring(path.LastIndexOf('/') + 1);
        byte[] body;
        string status = "200 OK", type = "text/plain; charset=utf-8";
        string answer;
        if (path.StartsWith("/icons/")) { body = BlankPng(); type = "image/png"; }
        else if (answers.TryGetValue(name, out answer)) body = Encoding.UTF8.GetBytes(answer);
        else { status = "404 Not Found"; body = Encoding.UTF8.GetBytes("not found"); }
        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(head, 0, head.Length);
        stream.Write(body, 0, body.Length);
    }

    private static byte[] BlankPng()
    {
        using (var bitmap = new Bitmap(64, 64))
        using (var png = new MemoryStream())
        {
            bitmap.Save(png, ImageFormat.Png);
            return png.ToArray();
        }
    }
}
