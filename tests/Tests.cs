/*
 * Drives the example program end to end with xUnit. ProgramWindow runs the program's Main on a
 * background STA thread, takes the first open form, and reads or clicks its controls by name
 * through Form.Invoke, polling with Until for up to ten seconds. WithService shares one Service
 * fixture, which starts OmniScriptStub.exe under mono with one pad and waits until multicast
 * discovery finds it, so its tests can connect, open the pad and watch the replayed strokes on the
 * canvas. WithoutService covers the window with no service, handshake failures against a raw TCP
 * listener, and round trips through a Connection to an in-process echo server. Parallel runs are
 * turned off for the assembly, which keeps two tests from sharing the fixed ports or
 * Application.OpenForms[0] at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ExampleApp;
using Obvodex.OmniScript.DTO;
using WebSocketSharp;
using WebSocketSharp.Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obvodex.OmniScript.Tests
{
    // The example program as the start command runs it: its Main, on a thread of its own.
    public class ProgramWindow : IDisposable
    {
        /// <summary>
        /// The first form in Application.OpenForms; it belongs to the UI thread, so read or change
        /// it only through On.
        /// </summary>
        public Form Form;

        public ProgramWindow()
        {
            // EntryPoint is the program's parameterless Main, so it is invoked with no arguments;
            // it blocks in Application.Run until the form closes, hence its own thread.
            Thread ui = new Thread(() => typeof(ExampleForm).Assembly.EntryPoint.Invoke(null, null));
            // Windows Forms needs a single-threaded apartment, and Main's STAThread attribute has
            // no effect on a thread started this way.
            ui.SetApartmentState(ApartmentState.STA);
            // Background, so a test that fails before Dispose does not keep the test process
            // alive.
            ui.IsBackground = true;
            ui.Start();
            // The thread starts asynchronously, so the form is polled for; index 0 relies on
            // Dispose having waited for the previous test's form to close.
            Until(() => Application.OpenForms.Count > 0);
            Form = Application.OpenForms[0];
            // Load draws the canvas last
            Until(() => On(() => ((PictureBox)Form.Controls["deviceCanvas"]).Image != null));
        }

        /// <summary>
        /// Calls done every 50 ms on the calling thread and fails the test with "timed out" after
        /// 10 seconds; UI state inside done must therefore go through On.
        /// </summary>
        public static void Until(Func<bool> done)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.ElapsedMilliseconds < 10000, "timed out");
                Thread.Sleep(50);
            }
        }

        public T On<T>(Func<T> f)
        {
            // Form.Invoke runs f on the UI thread and blocks until it returns a boxed result,
            // which the cast unboxes; callers with nothing to return pass a lambda returning 0.
            return (T)Form.Invoke(f);
        }

        public string Text(string control)
        {
            return On(() => Form.Controls[control].Text);
        }

        public void ClickUntil(string button, string label, string text)
        {
            // The click's effect may show up later, so the label is polled for the expected text
            // rather than read once.
            On(() => { ((Button)Form.Controls[button]).PerformClick(); return 0; });
            Until(() => Text(label) == text);
        }

        public Color Pixel(int x, int y)
        {
            // GetPixel indexes the canvas bitmap itself, so x and y are image pixels.
            return On(() => ((Bitmap)((PictureBox)Form.Controls["deviceCanvas"]).Image).GetPixel(x, y));
        }

        // drawn on: neither blank (transparent) nor cleared (white)
        public bool Inked(int x, int y)
        {
            Color pixel = Pixel(x, y);
            // Alpha above 100 excludes transparent pixels and red below 100 excludes white: opaque
            // black (255, 0, 0, 0) counts, white (255, 255, 255, 255) does not.
            return pixel.A > 100 && pixel.R < 100;
        }

        public void Dispose()
        {
            // The same button both connects and disconnects, so clicking it on a window that is
            // not connected would connect it; the check keeps Dispose from doing that.
            if (Text("serverConnectionLabel") == "Connected")
            {
                ClickUntil("serverConnectButton", "serverConnectionLabel", "Disconnected");
            }
            On(() => { Form.Close(); return 0; });
            // Waiting until no form is open keeps the next ProgramWindow from taking this form as
            // OpenForms[0].
            Until(() => Application.OpenForms.Count == 0);
        }
    }

    // The stand-in from stubs/ in a process of its own, found by Discovery before the tests begin.
    public class Service : IDisposable
    {
        public static List<Instance> Discover()
        {
            // The same group and port that OmniScriptStub joins and sends its Instance answer to.
            return Discovery.Discover(IPAddress.Parse("239.255.153.240"), 45808, 1000, 5);
        }

        /// <summary>
        /// A field initializer, so the process starts before the constructor waits for it; the
        /// stroke file path is relative to the working directory, the test output folder, and 45809
        /// is the port DiscoveryKeepsOnlyInstanceAnswers expects back.
        /// </summary>
        private Process process = Process.Start(new ProcessStartInfo("mono", "OmniScriptStub.exe localhost 45809 \"pad-1,1b5e,0001,Obvodex,Signature Pad,../../../../stubs/strokes.txt\"")
        {
            UseShellExecute = false,
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
        });

        public Service()
        {
            // Ready once the process answers discovery with at least one Instance; Until fails the
            // fixture after ten seconds.
            ProgramWindow.Until(() => Discover().Count > 0);
        }

        public void Dispose()
        {
            // Killed, because the stub's Main never leaves its receive loop; WaitForExit lets its
            // ports be freed before later tests run.
            process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>
    /// Each test opens its own window, while all of them share one Service process.
    /// </summary>
    public class WithService : IClassFixture<Service>
    {
        [Fact]
        public void StartOpensTheWindow()
        {
            using (ProgramWindow w = new ProgramWindow())
            {
                Assert.Equal("Obvodex OmniScript - C# API Example", w.On(() => w.Form.Text));
                Assert.True(w.On(() => w.Form.Visible));
            }
        }

        [Fact]
        public void FindServersListsTheService()
        {
            using (ProgramWindow w = new ProgramWindow())
            {
                // Expects the host name and device count from the single Instance answered.
                Assert.Equal("localhost (1 devices)", w.Text("serverSelector"));
                Assert.Equal(1, w.On(() => ((ComboBox)w.Form.Controls["serverSelector"]).Items.Count));
                Assert.True(w.On(() => w.Form.Controls["serverConnectButton"].Enabled));
            }
        }

        [Fact]
        public void DiscoveryKeepsOnlyInstanceAnswers()
        {
            // Discovery hears its own Enumerate too; only the stand-in's Instance stays.
            Instance instance = Assert.Single(Service.Discover());
            Assert.Equal("localhost", instance.HostName);
            // The m suffix because SocketPort is a decimal, which the stub writes as a plain JSON
            // integer.
            Assert.Equal(45809m, instance.SocketPort);
            Assert.Equal(new[] { "pad-1" }, instance.Devices);
        }

        [Fact]
        public void ConnectFillsTheDeviceList()
        {
            using (ProgramWindow w = new ProgramWindow())
            {
                w.ClickUntil("serverConnectButton", "serverConnectionLabel", "Connected");
                // Expects the pad's manufacturer and product, the fourth and fifth fields of its
                // argument, joined by a space.
                ProgramWindow.Until(() => w.Text("deviceSelector") == "Obvodex Signature Pad");
                Assert.True(w.On(() => w.Form.Controls["deviceConnectButton"].Enabled));
            }
        }

        [Fact]
        public void OpenTheDevice()
        {
            using (ProgramWindow w = Opened())
            {
                Assert.Equal("Disconnect", w.Text("deviceConnectButton"));
            }
        }

        /// <summary>
        /// With both axes doubled, canvas pixel (240, 108) is pad point (120, 54), on the stroke
        /// named below; Until waits for the timed replay to reach it.
        /// </summary>
        [Fact]
        public void PenStrokesAreDrawnScaledByTwo()
        {
            using (ProgramWindow w = Opened())
            {
                // the sample's third stroke runs along y = 54 on the pad
                ProgramWindow.Until(() => w.Inked(240, 108));
            }
        }

        [Fact]
        public void ButtonPressClearsTheCanvas()
        {
            using (ProgramWindow w = Opened())
            {
                ProgramWindow.Until(() => w.Inked(240, 108));
                // Inking first shows the replay has passed the stroke; the later opaque white is
                // then the cleared canvas, since untouched pixels are transparent.
                ProgramWindow.Until(() => w.Pixel(240, 108) == Color.FromArgb(255, 255, 255, 255));
            }
        }

        [Fact]
        public void CloseTheDevice()
        {
            using (ProgramWindow w = Opened())
            {
                w.ClickUntil("deviceConnectButton", "deviceConnectionLabel", "Disconnected");
                // The device button's text flips back once the device is closed.
                Assert.Equal("Connect", w.Text("deviceConnectButton"));
            }
        }

        [Fact]
        public void DisconnectResetsAndConnectingAgainWorks()
        {
            using (ProgramWindow w = Opened())
            {
                w.ClickUntil("serverConnectButton", "serverConnectionLabel", "Disconnected");
                // Disconnecting the server is expected to close the device as well and empty the
                // device list.
                Assert.Equal("Disconnected", w.Text("deviceConnectionLabel"));
                Assert.Equal(0, w.On(() => ((ComboBox)w.Form.Controls["deviceSelector"]).Items.Count));
                w.ClickUntil("serverConnectButton", "serverConnectionLabel", "Connected");
                ProgramWindow.Until(() => w.Text("deviceSelector") == "Obvodex Signature Pad");
            }
        }

        /// <summary>
        /// Connects, waits until a device is listed so there is one to open, then opens it; the
        /// caller's using disposes the window, which also disconnects it.
        /// </summary>
        private static ProgramWindow Opened()
        {
            ProgramWindow w = new ProgramWindow();
            w.ClickUntil("serverConnectButton", "serverConnectionLabel", "Connected");
            ProgramWindow.Until(() => w.Text("deviceSelector") != "");
            w.ClickUntil("deviceConnectButton", "deviceConnectionLabel", "Connected");
            return w;
        }
    }

    /// <summary>
    /// NoServerLeavesConnectDisabled expects nothing to answer discovery, so it relies on the
    /// Service process having been killed after WithService.
    /// </summary>
    public class WithoutService
    {
        [Fact]
        public void NoServerLeavesConnectDisabled()
        {
            using (ProgramWindow w = new ProgramWindow())
            {
                Assert.Equal(0, w.On(() => ((ComboBox)w.Form.Controls["serverSelector"]).Items.Count));
                Assert.False(w.On(() => w.Form.Controls["serverConnectButton"].Enabled));
            }
        }

        [Theory]
        [InlineData("http://localhost", "", "Malformed uri")]
        [InlineData("ws://localhost", "Upgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: d3Jvbmc=\r\n", "Invalid server key")]
        [InlineData("ws://localhost", "Connection: Upgrade\r\nSec-WebSocket-Accept: d3Jvbmc=\r\n", "Missing or invalid HTTP upgrade header")]
        public void HandshakeFailsWithItsMessage(string uri, string headers, string message)
        {
            // A raw TCP listener lets the test write any handshake response; 45811 stays apart
            // from the echo server's 45810 and the service's 45809.
            TcpListener server = new TcpListener(IPAddress.Loopback, 45811);
            server.Start();
            ObvodexWebSocketClient client = new ObvodexWebSocketClient();
            string failure = null;
            client.WebSocketConnectFailed += (s, e) => failure = e.FailureMessage;
            // With empty headers nothing is accepted or awaited, so the failure message must
            // already be set when Connect returns.
            client.Connect(uri, 45811);
            if (headers != "")
            {
                using (TcpClient peer = server.AcceptTcpClient())
                {
                    // A 101 status, the case's headers, then the blank line ending the response;
                    // the Accept value is fixed rather than derived from the client's key, and the
                    // third case also leaves out Upgrade, so it is expected to fail on that header
                    // instead.
                    byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\n" + headers + "\r\n");
                    peer.GetStream().Write(answer, 0, answer.Length);
                    ProgramWindow.Until(() => failure != null);
                }
            }
            server.Stop();
            Assert.Equal(message, failure);
        }

        /// <summary>
        /// Sends every text message back unchanged, so what a Connection sends returns to its own
        /// listener.
        /// </summary>
        public class Echo : WebSocketBehavior
        {
            protected override void OnMessage(MessageEventArgs e)
            {
                Send(e.Data);
            }
        }

        /// <summary>
        /// Collects every object the Connection passes its listener; the lock lets the test thread
        /// read while ProcessObject adds.
        /// </summary>
        public class Received : List<object>, IListener
        {
            public void ProcessObject(object o)
            {
                lock (this) Add(o);
            }

            public T Get<T>()
            {
                // Waits up to ten seconds for an object of type T and returns the earliest one;
                // objects of other types stay in the list unread.
                ProgramWindow.Until(() => { lock (this) return this.OfType<T>().Any(); });
                lock (this) return this.OfType<T>().First();
            }
        }

        // Runs test against a Connection open to an echo server, then closes both.
        private static void Echoed(Action<Connection, Received, WebSocketServer> test)
        {
            WebSocketServer server = new WebSocketServer(IPAddress.Loopback, 45810);
            server.AddWebSocketService<Echo>("/");
            server.Start();
            Connection connection = new Connection(new Uri("ws://localhost:45810/"));
            Received received = new Received();
            // Registered before Connect so the WebSocketConnectionOpen notice is not missed.
            connection.RegisterListener(received);
            connection.Connect();
            try
            {
                // The test runs only after the open notice, and the close notice is awaited before
                // the server stops.
                received.Get<WebSocketConnectionOpen>();
                test(connection, received, server);
                connection.Close();
                received.Get<WebSocketConnectionClosed>();
            }
            finally
            {
                // Stopped even when the test throws, freeing port 45810 for the next test.
                server.Stop();
            }
        }

        [Theory]
        [InlineData(500)]
        [InlineData(3000)]
        public void LongMessagesArriveWhole(int length)
        {
            // 500 bytes take one frame with the extended length; 3000 are over MaxFramePayload and take several.
            Echoed((connection, received, server) =>
            {
                PushBitmapRequest sent = new PushBitmapRequest();
                sent.Data = new string('x', length);
                connection.Send(sent);
                // The echoed text comes back as a PushBitmapRequest, so equal Data shows the long
                // payload survived framing in both directions.
                Assert.Equal(sent.Data, received.Get<PushBitmapRequest>().Data);
            });
        }

        [Fact]
        public void PingIsAnsweredWithAPong()
        {
            Echoed((connection, received, server) =>
            {
                // Broadping pings every session and reports, per session, whether a pong came
                // back; Single also requires exactly one session, this Connection's.
                Assert.True(server.WebSocketServices["/"].Sessions.Broadping().Values.Single());
                // A later echo shows the connection still works after answering the ping.
                connection.Send(new Enumerate());
                received.Get<Enumerate>();
            });
        }
    }
}
