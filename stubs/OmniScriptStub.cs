// Stand-in for the Obvodex OmniScript service and the signature pads behind it, which are not on
// these machines. It answers Discovery's Enumerate on the multicast group, serves the service's
// WebSocket messages (framing by websocket-sharp), and plays each open pad's input from a stroke file.
// Usage: OmniScriptStub.exe HOSTNAME PORT PAD...  where PAD is uuid,vendorId,productId,manufacturer,product,strokeFile
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obvodex.OmniScript.DTO;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Obvodex.OmniScript.Stub
{
    public class OmniScriptStub : WebSocketBehavior
    {
        private static DeviceEnumeration pads = new DeviceEnumeration();
        private CancellationTokenSource playing = new CancellationTokenSource();

        public static void Main(string[] args)
        {
            pads.HostName = args[0];
            pads.Devices = new List<DeviceEndpoint>();
            for (int i = 2; i < args.Length; i++)
            {
                string[] f = args[i].Split(',');
                DeviceEndpoint pad = new DeviceEndpoint();
                pad.Uuid = f[0];
                pad.VendorId = f[1];
                pad.ProductId = f[2];
                pad.Manufacturer = f[3];
                pad.Product = f[4];
                pad.Path = f[5];
                pads.Devices.Add(pad);
            }
            WebSocketServer server = new WebSocketServer(IPAddress.Loopback, int.Parse(args[1]));
            server.AddWebSocketService<OmniScriptStub>("/");
            server.Start();
            AnswerEnumerate(server.Port);
        }

        private static void AnswerEnumerate(int socketPort)
        {
            // written by hand: Json.NET writes Instance's Decimal socketPort as 45809.0, which no uri takes
            JObject instance = new JObject(new JProperty("_class", "Instance"), new JProperty("hostName", pads.HostName),
                new JProperty("socketPort", socketPort), new JProperty("devices", new JArray(pads.Devices.ConvertAll(p => p.Uuid))));
            byte[] answer = Encoding.UTF8.GetBytes(instance.ToString(Formatting.None));
            IPEndPoint group = new IPEndPoint(IPAddress.Parse("239.255.153.240"), 45808);
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
            socket.Bind(new IPEndPoint(IPAddress.Any, group.Port));
            socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(group.Address, IPAddress.Any));
            byte[] data = new byte[65535];
            while (true)
            {
                string datagram = Encoding.UTF8.GetString(data, 0, socket.Receive(data));
                try
                {
                    if ((string)JObject.Parse(datagram)["_class"] == "Enumerate")
                    {
                        socket.SendTo(answer, group);
                    }
                }
                catch (JsonException)
                {
                }
            }
        }

        protected override void OnOpen()
        {
            ConnectionOpen open = new ConnectionOpen();
            open.ServerInfo = pads;
            Send(JsonConvert.SerializeObject(open));
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            JObject request = JObject.Parse(e.Data);
            string _class = (string)request["_class"];
            DeviceEndpoint pad = pads.Devices.Find(p => p.Uuid == (string)request["uuid"]);
            if (_class == "DeviceOpenRequest" && pad != null)
            {
                DeviceOpenResponse response = new DeviceOpenResponse();
                response.Cid = (string)request["cid"];
                response.Device = new ObvodexDevice();
                Send(JsonConvert.SerializeObject(response));
                CancellationToken closed = playing.Token;
                new Thread(() => Play(pad.Path, closed)).Start();
            }
            else if (_class == "DeviceCloseRequest")
            {
                ClosePad();
                DeviceCloseResponse response = new DeviceCloseResponse();
                response.Cid = (string)request["cid"];
                Send(JsonConvert.SerializeObject(response));
            }
        }

        protected override void OnClose(CloseEventArgs e)
        {
            ClosePad();
        }

        private void ClosePad()
        {
            playing.Cancel();
            playing = new CancellationTokenSource();
        }

        // Each line of a stroke file: the time in ms after the pad opened, then PenDown, PenMove or PenUp
        // with x and y in pad coordinates, or ButtonPress with id and label; lines starting with # are comments.
        private void Play(string strokeFile, CancellationToken closed)
        {
            Stopwatch clock = Stopwatch.StartNew();
            foreach (string line in File.ReadAllLines(strokeFile))
            {
                string[] f = line.Split(' ');
                if (line.StartsWith("#") || f.Length < 4)
                {
                    continue;
                }
                int time = int.Parse(f[0]);
                if (closed.WaitHandle.WaitOne((int)Math.Max(0, time - clock.ElapsedMilliseconds)))
                {
                    return;
                }
                JObject input = new JObject(new JProperty("_class", f[1]));
                if (f[1] == "ButtonPress")
                {
                    input.Add("id", int.Parse(f[2]));
                    input.Add("label", f[3]);
                }
                else
                {
                    input.Add("x", int.Parse(f[2]));
                    input.Add("y", int.Parse(f[3]));
                    input.Add("time", time);
                }
                Send(input.ToString(Formatting.None));
            }
        }
    }
}
