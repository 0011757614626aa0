/*
 * Runs the deployment client end to end against an HttpListener on a free loopback port, whose
 * background thread serves whatever bytes _served holds for each request path. Release builds the
 * manifest and publishes each file's content, and each test then checks the client's verdicts, the
 * files it writes into a fresh application folder and the events it raises. The serving thread
 * reads _served at request time, so a test can alter or remove entries after Release to simulate
 * tampered or missing downloads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using BRADEDEX.Deployment;
using Xunit;

namespace GaldeZo.Tests
{
    /// <summary>
    /// The deployment client against a release server on 127.0.0.1 that serves the files in its
    /// dictionary and answers 404 to anything else. The client's paths use backslashes: the tests
    /// run with MONO_IOMAP=all, as the README says.
    /// </summary>
    public class DeploymentTests : IDisposable
    {
        /// <summary>
        /// Keys are absolute request paths such as /GaldeZo/2.0/GaldeZo.exe; the test thread fills
        /// it and the serving thread reads it.
        /// </summary>
        readonly Dictionary<string, byte[]> _served = new Dictionary<string, byte[]>();
        readonly HttpListener _server = new HttpListener();
        readonly string _url;
        readonly string _app = Ui.NewDir();

        public DeploymentTests()
        {
            // Port 0 lets the system pick a free port, and the probe is stopped at once so the
            // HttpListener prefix can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server.Prefixes.Add(_url + "/");
            _server.Start();
            // As a background thread, a GetContext call still blocked here does not keep the test
            // process alive.
            new Thread(Serve) { IsBackground = true }.Start();
            Directory.CreateDirectory(_app);
        }

        void Serve()
        {
            while (_server.IsListening)
            {
                HttpListenerContext context;
                // Closing the listener in Dispose makes the blocked GetContext throw, and either
                // of these exceptions ends the loop.
                try { context = _server.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                byte[] body;
                if (_served.TryGetValue(context.Request.Url.AbsolutePath, out body))
                {
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                else
                    context.Response.StatusCode = 404;
                // Close sends the response, an empty 404 included, before the loop waits for the
                // next request.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _server.Close();
        }

        static string Md5(string text)
        {
            return BitConverter.ToString(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(text))).Replace("-", "");
        }

        /// <summary>Publishes release 2.0 with the given files: name, location and new content in turn.</summary>
        void Release(params string[] files)
        {
            // DownloadLink points at this server, and the file keys below show the client is
            // expected to fetch each file as /GaldeZo/2.0/name.
            StringBuilder xml = new StringBuilder("<DownloadInfo><FileVersion>0.1</FileVersion><ProductName>GaldeZo</ProductName><ReleaseVersion>2.0</ReleaseVersion><DownloadLink>" + _url + "</DownloadLink>");
            for (int i = 0; i < files.Length; i += 3)
            {
                // Size is the content's length, 3 for "new", and Md5 is uppercase hex without
                // dashes, the same form FileHasher.GetMD5Hash returns.
                xml.Append("<RequiredFiles><Name>" + files[i] + "</Name><Location>" + files[i + 1] + "</Location><Restart>false</Restart><Size>" + files[i + 2].Length + "</Size><Md5>" + Md5(files[i + 2]) + "</Md5></RequiredFiles>");
                _served["/GaldeZo/2.0/" + files[i]] = Encoding.ASCII.GetBytes(files[i + 2]);
            }
            // Calling Release again replaces the manifest and adds or overwrites file entries.
            _served["/GaldeZo/deployment.xml"] = Encoding.UTF8.GetBytes(xml.Append("</DownloadInfo>").ToString());
        }

        DeploymentClient Client()
        {
            return new DeploymentClient("GaldeZo", _url, _app);
        }

        [Fact]
        public void CheckUpdates_ComparesEachFilesMd5WithDeploymentXml()
        {
            // With nothing published the server answers 404, which the client must report as
            // FILE_NOT_FOUND.
            Assert.Equal(DeploymentClient.returnvalues.FILE_NOT_FOUND, Client().Check_Updates());

            File.WriteAllText(Path.Combine(_app, "GaldeZo.exe"), "old");
            Release("GaldeZo.exe", "\\", "new");
            Assert.Equal(DeploymentClient.returnvalues.UPDATE_AVAILABLE, Client().Check_Updates());

            File.WriteAllText(Path.Combine(_app, "GaldeZo.exe"), "new");
            Assert.Equal(DeploymentClient.returnvalues.NO_UPDATE_AVAILABLE, Client().Check_Updates());
        }

        [Fact]
        public void UpdateAsync_InstallsChangedFilesAndSkipsOnesOutsideTheApplication()
        {
            File.WriteAllText(Path.Combine(_app, "same.dll"), "same");
            // Covers a changed file, an unchanged one that must not be downloaded, one in a
            // subfolder that must be created, and one whose location climbs out of the application
            // folder and must not be written.
            Release("GaldeZo.exe", "\\", "new exe", "same.dll", "\\", "same", "help.chm", "\\doc\\", "help", "evil.dll", "\\..\\", "evil");
            DeploymentClient client = Client();
            List<string> events = new List<string>();
            client.StartUpdate += (sender, e) => events.Add("start " + string.Join(",", e.Files));
            client.StartDownloadFile += (sender, e) => events.Add("download " + e.FileName);
            client.DownloadStateChanged += (sender, e) => events.Add(e.PercentDone + "%");
            ManualResetEvent complete = new ManualResetEvent(false);
            client.UpdateComplete += (sender, e) => complete.Set();

            client.UpdateAsync(false);
            Assert.True(complete.WaitOne(30000));

            Assert.Equal("new exe", File.ReadAllText(Path.Combine(_app, "GaldeZo.exe")));
            Assert.Equal("help", File.ReadAllText(Path.Combine(_app, "doc", "help.chm")));
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(_app), "evil.dll")));
            // Consecutive duplicate events are collapsed because progress can repeat; only the
            // changed, in-folder files may start and download, each reaching 100%.
            Assert.Equal(new[] { "start GaldeZo.exe,help.chm", "download GaldeZo.exe", "100%", "download help.chm", "100%" }, events.Where((e, i) => i == 0 || e != events[i - 1]));
        }

        [Fact]
        public void UpdateAsync_ReportsAnAlteredOrFailedDownloadAndAMissingManifestAsAConnectionError()
        {
            File.WriteAllText(Path.Combine(_app, "GaldeZo.exe"), "old");
            Release("GaldeZo.exe", "\\", "new", "help.chm", "\\", "help");
            // Bytes that no longer match the manifest's MD5 simulate a tampered download, and the
            // removed entry a failed one.
            _served["/GaldeZo/2.0/GaldeZo.exe"] = Encoding.ASCII.GetBytes("altered");
            _served.Remove("/GaldeZo/2.0/help.chm");
            DeploymentClient client = Client();
            ManualResetEvent complete = new ManualResetEvent(false);
            AutoResetEvent error = new AutoResetEvent(false);
            client.UpdateComplete += (sender, e) => complete.Set();
            client.ConnectionError += (sender, e) => error.Set();

            client.UpdateAsync(false);
            // Index 1 means ConnectionError fired rather than UpdateComplete, and the old file
            // must be left as it was.
            Assert.Equal(1, WaitHandle.WaitAny(new WaitHandle[] { complete, error }, 30000));
            Assert.Equal("old", File.ReadAllText(Path.Combine(_app, "GaldeZo.exe")));

            // Without a manifest the next update fails at its first request and must also raise
            // ConnectionError; the AutoResetEvent was reset by the previous wait, so this is a
            // fresh signal.
            _served.Remove("/GaldeZo/deployment.xml");
            client.UpdateAsync(false);
            Assert.Equal(1, WaitHandle.WaitAny(new WaitHandle[] { complete, error }, 30000));
        }

        [Fact]
        public void Update_OfItselfKeepsTheOldFileWithAnUnderscoreAndAddsNewOnes()
        {
            File.WriteAllText(Path.Combine(_app, "GaldeZo.exe"), "old");
            Release("GaldeZo.exe", "\\", "new", "GaldeZo.ja.dll", "\\", "added");

            // The test expects the replaced file kept with a trailing underscore and a file absent
            // before to be added.
            Client().Update(true);

            Assert.Equal("new", File.ReadAllText(Path.Combine(_app, "GaldeZo.exe")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(_app, "GaldeZo.exe_")));
            Assert.Equal("added", File.ReadAllText(Path.Combine(_app, "GaldeZo.ja.dll")));
        }
    }
}
