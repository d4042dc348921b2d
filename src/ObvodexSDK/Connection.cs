/*
 * Wraps a WebSocket client so callers exchange objects instead of text. Send serializes any object
 * to JSON with settings that also read non-public members. Each incoming message is parsed for its
 * "_class" field, and a DTO of that name is created by reflection and populated from the same
 * JSON. That DTO goes to every registered listener, as do marker objects for the socket's open and
 * close events. The constructor only wires events and settings, so Connect must be called before
 * anything is sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Obvodex.OmniScript
{
	public class Connection
	{

		private ObvodexWebSocketClient socket;
		private byte[] receive = new byte[262140];
		private System.ArraySegment<byte> receiveSegment;
		private List<IListener> listeners = new List<IListener>();
		private Uri uri;
		private JsonSerializerSettings settings = new JsonSerializerSettings();

		public Connection(Uri uri)
		{
			this.uri = uri;

			socket = new ObvodexWebSocketClient();
			socket.WebSocketConnect += SocketConnected;
			socket.WebSocketConnectFailed += SocketConnectFailed;
			socket.WebSocketClosed += SocketClosed;
			socket.WebSocketMessageReceived += OnMessage;
			receiveSegment = new System.ArraySegment<byte>(receive);


			// NonPublic is required to allow deserialization of properties with private setters
			Newtonsoft.Json.Serialization.DefaultContractResolver contractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver();
			contractResolver.DefaultMembersSearchFlags |= System.Reflection.BindingFlags.NonPublic;
			settings.ContractResolver = contractResolver;

		}

		public void Connect()
		{
			socket.Connect("ws://" + uri.Host, (uint)uri.Port);
		}

		private void SocketConnected(object sender, EventArgs e) {
			NotifyListeners(new WebSocketConnectionOpen());
		}

		private void SocketConnectFailed(object sender, EventArgs e) {
			// The exception is thrown inside the socket's failure event, so it surfaces on
			// whichever thread raised that event: the caller of Connect or the socket's reader
			// thread.
			throw new IOException("Unable to connect to: " + uri);
		}

		private void SocketClosed(object sender, EventArgs e) {
			NotifyListeners(new WebSocketConnectionClosed());
		}

		public void Close()
		{
			socket.Close();
		}

		public void Send(object obj)
		{
			string json = JsonConvert.SerializeObject(obj, settings);
			socket.SendText(json);

		}

		public void RegisterListener(IListener l) {
			listeners.Add(l);
		}

		public void UnregisterListener(IListener l) {
			listeners.Remove(l);
		}

		private void OnMessage(object sender, EventArgs e)
		{
			ObvodexWebSocketClient.WebSocketMessageReceivedArgs args = (ObvodexWebSocketClient.WebSocketMessageReceivedArgs)e;
			OnMessageInternal(args.Message);
		}

		private void OnMessageInternal(string json) {
			if (json != null && json.Length > 0) {
				// Parsed once only to read the "_class" field; the cast requires the top-level
				// JSON to be an object.
				JObject o = (JObject)JsonConvert.DeserializeObject(json);
				String _class = o.GetValue("_class").ToString();
				// The type name is the DTO namespace plus the _class value, e.g. {"_class":"Foo"}
				// creates Obvodex.OmniScript.DTO.Foo through its parameterless constructor.
				System.Runtime.Remoting.ObjectHandle obj = Activator.CreateInstance("ObvodexDTO", "Obvodex.OmniScript.DTO." + _class);
				// PopulateObject here uses default serializer settings, not the non-public-member
				// settings that Send uses.
				JsonConvert.PopulateObject(json, obj.Unwrap());
				NotifyListeners(obj.Unwrap());
			}
		}

		private void NotifyListeners(Object obj) {
			// Listeners run synchronously, in registration order, on the thread that raised the
			// event; registering or unregistering inside a callback changes the list
			// mid-enumeration, which throws.
			foreach (IListener l in listeners) {
				l.ProcessObject(obj);
			}
		}
	}
}
