/*
 * Tests the update path against a loopback HTTP server: the back end's version answer, the file
 * name UpdaterHelper.GetFileName gets for a URL, and the download, extraction and copy into an
 * install folder. xUnit builds a new instance for each test, so each test gets its own LocalServer
 * and its own temp folder, made in the constructor and removed in Dispose. A test registers
 * handlers with Map before requesting a URL. The server's background thread looks up each
 * request's path, runs the handler and then closes the response.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using ITradeServiceClr = CppBllWrapper.ITradeServiceClr;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using SELREREX.Updater;
using SELREREX.Utility.Common;
using Xunit;

namespace SELREREX.Tests
{
    /// <summary>
    /// "Check for a version and update" (005) against an HTTP server on 127.0.0.1 that each test starts.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        private readonly LocalServer _server = new LocalServer();
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance gets its own folder
        /// and parallel tests don't collide.
        /// </summary>
        private readonly string _workDir = Path.Combine(Path.GetTempPath(), "SELREREX.Tests." + Guid.NewGuid().ToString("N"));

        public UpdaterTests()
        {
            Directory.CreateDirectory(_workDir);
        }

        public void Dispose()
        {
            _server.Dispose();
            if (Directory.Exists(_workDir))
            {
                // The recursive delete also removes the install folder and the downloaded zip left
                // by the download test.
                Directory.Delete(_workDir, true);
            }
        }

        [Fact]
        public void VersionCheckAsksForAnUpdateWhenTheLatestVersionIsNewerAndNotWhenTheSame()
        {
            // VersionHelper.CheckVersionUpdate(out): the back end answers Force and the zip's address.
            ITradeServiceClr bll = CppBllWrapper.CServiceFactory.CreateService();
            CppBllWrapper.UpdateInfo older, same;
            Assert.True(bll.CheckVersion("127.0.0.1", "1.0.0.0", out older).Succcess);
            Assert.True(bll.CheckVersion("127.0.0.1", ConfigurationManager.AppSettings["LatestVersion"], out same).Succcess);

            Assert.True(older.Force);
            Assert.Equal(ConfigurationManager.AppSettings["UpdateUrl"], older.updateUrl);
            Assert.False(same.Force);
            // An up-to-date answer carries an empty URL, not null.
            Assert.Equal("", same.updateUrl);
        }

        [Fact]
        public void FileNameIsTakenFromContentDisposition()
        {
            // An empty body is enough because GetFileName is expected to use only the headers; the
            // "?id=7" query doesn't affect routing because the server matches on AbsolutePath.
            _server.Map("/download.aspx", r => ServeFile(r, new byte[0], "TradePeak.zip"));

            Assert.Equal("TradePeak.zip", UpdaterHelper.GetFileName(_server.Url("/download.aspx?id=7")));
        }

        [Fact]
        public void FileNameIsTakenAfterARedirect()
        {
            // /latest answers 302 to a file URL that sends no Content-Disposition, so the name can
            // only come from the final URL's last segment; /moved answers 301 to a page that does
            // send the header, so the header's name wins over "download.aspx".
            _server.Map("/latest", r => Redirect(r, HttpStatusCode.Found, _server.Url("/files/TradePeak-2.0.zip")));
            _server.Map("/files/TradePeak-2.0.zip", r => ServeFile(r, new byte[0], null));
            _server.Map("/moved", r => Redirect(r, HttpStatusCode.MovedPermanently, _server.Url("/download.aspx?id=8")));
            _server.Map("/download.aspx", r => ServeFile(r, new byte[0], "TradePeak.zip"));

            Assert.Equal("TradePeak-2.0.zip", UpdaterHelper.GetFileName(_server.Url("/latest")));
            Assert.Equal("TradePeak.zip", UpdaterHelper.GetFileName(_server.Url("/moved")));
        }

        [Fact]
        public void ZipIsDownloadedAndExtractedIntoPlace()
        {
            string installDir = Path.Combine(_workDir, "install");
            // The old app.txt and contracts.txt are ones the zip replaces, and keep.txt is absent
            // from the zip, so the test can show overwrite, addition and survival of untouched
            // files.
            Directory.CreateDirectory(Path.Combine(installDir, "Data"));
            File.WriteAllText(Path.Combine(installDir, "app.txt"), "old");
            File.WriteAllText(Path.Combine(installDir, "Data", "contracts.txt"), "old");
            File.WriteAllText(Path.Combine(installDir, "keep.txt"), "kept");

            // The forward-slash entry names make extraction create the Data subfolder.
            byte[] zip = MakeZip(new Dictionary<string, string>
            {
                { "app.txt", "new" },
                { "Data/contracts.txt", "new" },
                { "Data/added.txt", "added" }
            });
            _server.Map("/download.aspx", r => ServeFile(r, zip, "TradePeak.zip"));

            // VersionHelper.StartUpdate fills the start-up folder and hands the info over in Base64; App decodes it.
            UpdateInfo sent = UpdaterHelper.CheckForUpdate(_server.Url("/download.aspx?id=9"));
            // The install folder is filled in after CheckForUpdate, then the whole object goes
            // through the Base64 round trip, so these fields must survive serialization.
            sent.AppStartupDirectory = installDir;
            sent.AppStartupFileName = Path.Combine(installDir, "SELREREX.TradePeak.exe");
            UpdateInfo updateInfo = Serializer.XMLDeserializeAndDecompressFromBase64<UpdateInfo>(Serializer.XMLSerializeAndCompressToBase64(sent));

            // UpdateWindow, on Loaded: the download to the temp folder.
            string tempPath = Path.Combine(_workDir, UpdaterHelper.GetFileName(updateInfo.DownloadURL));
            // The event lets the test thread block until DownloadFileCompleted fires, and the
            // 30-second bound stops a hung download from stalling the run.
            using (WebClient webClient = new WebClient())
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                // The handler stores the event args before Set, so reading them after WaitOne
                // returns sees the value.
                AsyncCompletedEventArgs completed = null;
                webClient.DownloadFileCompleted += (s, e) => { completed = e; done.Set(); };
                webClient.DownloadFileAsync(new Uri(updateInfo.DownloadURL), tempPath);
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));
                Assert.Null(completed.Error);
                Assert.False(completed.Cancelled);
            }

            // UpdateWindow.RunMainApplication: the steps before the restart.
            string fileName = Path.Combine(updateInfo.AppStartupDirectory, UpdaterHelper.GetFileName(updateInfo.DownloadURL));
            string filePath = Path.Combine(updateInfo.AppStartupDirectory, "Update");
            // Overwrite is on, so an earlier zip with the same name is replaced.
            File.Copy(tempPath, fileName, true);
            // A leftover Update folder is cleared first because ExtractToDirectory throws if a
            // target file already exists.
            FileHelper.DeleteDirectory(filePath);
            ZipFile.ExtractToDirectory(fileName, filePath);
            // The assertions below show this copy overwrites app.txt and Data/contracts.txt, adds
            // Data/added.txt and leaves keep.txt alone.
            FileHelper.DirectoryCopy(filePath, updateInfo.AppStartupDirectory, true);
            FileHelper.DeleteDirectory(filePath);

            // The name comes from Content-Disposition, "TradePeak.zip", not from the
            // "download.aspx" path.
            Assert.Equal(Path.Combine(installDir, "TradePeak.zip"), fileName);
            Assert.Equal(zip, File.ReadAllBytes(fileName));
            Assert.Equal("new", File.ReadAllText(Path.Combine(installDir, "app.txt")));
            Assert.Equal("new", File.ReadAllText(Path.Combine(installDir, "Data", "contracts.txt")));
            Assert.Equal("added", File.ReadAllText(Path.Combine(installDir, "Data", "added.txt")));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(installDir, "keep.txt")));
            Assert.False(Directory.Exists(filePath));
        }

        /// <summary>
        /// The archive leaves the stream open and is disposed before ToArray, because the zip's
        /// central directory is only written on dispose.
        /// </summary>
        private static byte[] MakeZip(Dictionary<string, string> entries)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive archive = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    foreach (var entry in entries)
                    {
                        // Each entry's stream is closed before the next CreateEntry, since Create
                        // mode allows only one open entry at a time.
                        using (StreamWriter writer = new StreamWriter(archive.CreateEntry(entry.Key).Open()))
                        {
                            writer.Write(entry.Value);
                        }
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// With a null name the header is left out, which makes the client fall back to the URL;
        /// HEAD requests get the length but no body.
        /// </summary>
        private static void ServeFile(HttpListenerContext context, byte[] body, string contentDispositionName)
        {
            context.Response.ContentType = "application/octet-stream";
            if (contentDispositionName != null)
            {
                context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + contentDispositionName + "\"");
            }
            context.Response.ContentLength64 = body.Length;
            if (context.Request.HttpMethod != "HEAD")
            {
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
        }

        /// <summary>
        /// The empty body with the Location header lets the client follow the redirect.
        /// </summary>
        private static void Redirect(HttpListenerContext context, HttpStatusCode status, string location)
        {
            context.Response.StatusCode = (int)status;
            context.Response.RedirectLocation = location;
            context.Response.ContentLength64 = 0;
        }

        /// <summary>
        /// An HTTP server on 127.0.0.1 and a free port, answering each path with its handler.
        /// </summary>
        private sealed class LocalServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            /// <summary>
            /// Keyed by AbsolutePath, so query strings are ignored. Map replaces an earlier handler
            /// for the same path. The lock is needed because the listener thread reads this
            /// dictionary while the test adds to it.
            /// </summary>
            private readonly Dictionary<string, Action<HttpListenerContext>> _handlers = new Dictionary<string, Action<HttpListenerContext>>();
            private readonly string _prefix;

            public LocalServer()
            {
                // Port 0 lets the OS pick a free port; the probe is stopped so HttpListener can
                // bind that same port.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();

                _prefix = string.Format("http://127.0.0.1:{0}", port);
                _listener.Prefixes.Add(_prefix + "/");
                _listener.Start();
                // As a background thread it doesn't keep the test process alive.
                new Thread(Listen) { IsBackground = true }.Start();
            }

            public string Url(string pathAndQuery)
            {
                return _prefix + pathAndQuery;
            }

            public void Map(string path, Action<HttpListenerContext> handler)
            {
                lock (_handlers)
                {
                    _handlers[path] = handler;
                }
            }

            private void Listen()
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        // GetContext blocks until a request arrives; once Dispose closes the
                        // listener it throws, and the return ends the thread.
                        context = _listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    Action<HttpListenerContext> handler;
                    lock (_handlers)
                    {
                        _handlers.TryGetValue(context.Request.Url.AbsolutePath, out handler);
                    }
                    try
                    {
                        if (handler == null)
                        {
                            context.Response.StatusCode = (int)HttpStatusCode.NotFound;
                        }
                        else
                        {
                            handler(context);
                        }
                    }
                    finally
                    {
                        // Closing in finally sends the response even if the handler throws;
                        // unmapped paths go out as 404.
                        context.Response.Close();
                    }
                }
            }

            public void Dispose()
            {
                // Closing stops the listener and unblocks the pending GetContext in Listen.
                _listener.Close();
            }
        }
    }
}
