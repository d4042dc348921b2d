/*
 * Finds service instances by UDP multicast. It joins the given group on the given port and sends
 * one {"_class":"Enumerate"} datagram to it. It then collects replies until maxCount instances are
 * found or timeout milliseconds pass. Each reply is parsed as JSON, and only those whose "_class"
 * is "Instance" are deserialized and kept; every other message is skipped.
 */
using System;
using System.Collections.Generic;
using Obvodex.OmniScript.DTO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Obvodex.OmniScript
{
	public class Discovery
	{
		public static List<Instance> Discover(IPAddress address, int port, int timeout, int maxCount)
		{
			List<Instance> instances = new List<Instance>();
			byte[] enumerate = Encoding.UTF8.GetBytes("{\"_class\":\"Enumerate\"}");
			byte[] data = new byte[65535];

			Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			EndPoint multicastEndpoint = new IPEndPoint(address, port);
			EndPoint remoteEndpoint = new IPEndPoint(IPAddress.Any, port);

			// ReuseAddress lets several listeners bind the same port at once.
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);

			socket.Bind(remoteEndpoint);

			socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(address, IPAddress.Any));


			// The 100 ms receive timeout returns control so the loop can recheck the deadline;
			// e.g. with timeout 1000 the loop can run up to about 100 ms past it.
			socket.ReceiveTimeout = 100;
			socket.SendTo(enumerate, 0, enumerate.Length, SocketFlags.None, multicastEndpoint);
			int start = Environment.TickCount;

			// Subtracting TickCount values gives the right elapsed time even across its
			// wraparound, since the default context is unchecked.
			while (instances.Count < maxCount && Environment.TickCount - start < timeout)
				try
				{
					int receivedBytes = socket.ReceiveFrom(data, ref remoteEndpoint);
					string str = Encoding.UTF8.GetString(data, 0, receivedBytes);
					JObject o = (JObject)JsonConvert.DeserializeObject(str);
					string _class = o.GetValue("_class").ToString();
					if (_class == "Instance")
					{
						Instance i = JsonConvert.DeserializeObject<Instance>(str);
						instances.Add(i);
					}
				} catch (SocketException e) {
					// Only a receive timeout is swallowed; any other socket error propagates and
					// ends discovery.
					if (e.SocketErrorCode != SocketError.TimedOut) {
						throw e;
					}
				}
			return instances;
		}
	}
}
