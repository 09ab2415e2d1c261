/*
 * Tests that Descargar.DescargarCont fetches a URL and both returns the body and writes it to
 * archivo.json in the app data directory. A one-shot HTTP server on a loopback TcpListener serves
 * a fixed JSON body for the single request.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using XMediaLocal;
using Xunit;

namespace AppName.Tests
{
    public class XMediaLocalTests : AppSession
    {
        public XMediaLocalTests(ApiFixture api) : base(api) { }

        [Fact]
        public void DescargarSavesWhatTheUrlServesAsArchivoJson()
        {
            // Port 0 lets the OS choose a free port, which is read back from LocalEndpoint to
            // build the URL.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var body = "{\"lista\":[\"uno\",\"dos\"]}";
            var serve = Task.Run(() =>
            {
                using var client = listener.AcceptTcpClient();
                var stream = client.GetStream();
                // The server reads at least 16 bytes of the request before it answers.
                stream.ReadAtLeast(new byte[16], 16, false);
                // Content-Length uses the string length, which equals the byte count only because
                // the body is pure ASCII.
                var answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                stream.Write(answer, 0, answer.Length);
            });
            var text = new Descargar().DescargarCont("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/lista.json").Result;
            // Waiting on the server task makes any server error show up in this test.
            serve.Wait();
            listener.Stop();
            Assert.Equal(body, text);
            Assert.Equal(body, File.ReadAllText(Path.Combine(FileSystem.AppDataDirectory, "archivo.json")));
        }
    }
}
