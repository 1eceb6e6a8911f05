/*
 * Calls the game's static helpers and extension methods directly: an HTTP fetch, the physics and
 * transform helpers, and level data recording. Serve has to be called before a fetch, since it
 * points the process-wide default web proxy at a local listener that answers with a fixed status
 * and body.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The calls the game offers to other code.
public class OtherCodeTests : HostTest
{
    // Answers each request on 127.0.0.1 with the given status and body; the test's proxy setting
    // sends the game's requests here, so nothing leaves this machine.
    private static int Serve(string status, string body)
    {
        // Port 0 lets the system pick any free port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(() =>
        {
            // Four connections are answered, then the task ends and further requests are not
            // accepted.
            for (var i = 0; i < 4; i++)
            {
                using var client = listener.AcceptTcpClient();
                var stream = client.GetStream();
                // The request is read once and dropped; only the reply matters.
                stream.Read(new byte[4096], 0, 4096);
                // Content-Length uses body.Length in characters, which equals the byte count for
                // this ASCII body.
                var reply = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                stream.Write(reply, 0, reply.Length);
            }
        });
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        return port;
    }

    [Fact]
    public void GetHtmlFromUriReadsTheFirst80CharactersOfASuccessOnly()
    {
        var page = "<html itemscope itemtype=\"http://schema.org/WebPage\">" + new string('x', 200);
        var port = Serve("200 OK", page);
        // Of a 200 reply, only the first 80 characters are returned.
        Assert.Equal(page.Substring(0, 80), Common.GetHtmlFromUri("http://127.0.0.1:" + port + "/"));
        Assert.True(Common.IsInternetConnection());
        Serve("404 Not Found", page);
        // A 404 gives an empty string. The invalid host still reaches the listener through the
        // proxy.
        Assert.Equal("", Common.GetHtmlFromUri("http://example.invalid/"));
        Assert.False(Common.IsInternetConnection());
    }

    [Fact]
    public void HelpersMoveBodiesAndCopyTransforms()
    {
        var body = new GameObject("Body").AddComponent<Rigidbody2D>();
        body.transform.position = new Vector3(3, 0, 0);
        Assert.Equal(new Vector2(3, 0), body.transform.position.ConvertToVector2());
        body.AddExplosionForce(100, Vector3.zero, 6);
        Engine.Frames(2);
        // An explosion at the origin pushes a body at (3, 0) along +x only.
        Assert.True(body.velocity.x > 0 && Mathf.Abs(body.velocity.y) < 1e-4f);
        var copy = new GameObject("Copy").transform.ConvertToTransform(body.transform);
        Assert.Equal(body.transform.position, copy.position);
    }

    [Fact]
    public void LevelDataRecordsAndRecreatesObjects()
    {
        var prefab = new GameObject("Crate");
        prefab.transform.position = new Vector3(1, 2, 0);
        var data = ScriptableObject.CreateInstance<AssetLevelData>();
        // A new asset has no object list until the first Add.
        Assert.Null(data.GetAllObjects());
        data.Add(LevelObject.Create(prefab, prefab.transform));
        data.GetAllObjects()[0].CreateInstance();
        Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("Crate(Clone)").transform.position);
    }
}
