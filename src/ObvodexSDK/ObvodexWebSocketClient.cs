/*
 * Implements a minimal WebSocket client over a TcpClient. Connect opens the TCP connection, starts
 * a reader thread and sends the HTTP upgrade request. The reader thread consumes the HTTP
 * response, checks it in HandleConnectResponse, then decodes frames. Outgoing text is split into
 * masked frames of at most MaxFramePayload bytes. Incoming text or binary fragments are joined and
 * raised as one string on the final fragment; pings get pongs and a close frame ends the
 * connection. The shared m_socketState steers both threads, and m_clientLock guards connect, close
 * and frame sends.
 */
using System.Net.Sockets;
using System.IO;
using System.Security;
using System.Text;
using System.Threading;
using System;
using Obvodex.OmniScript;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Concurrent;

namespace Obvodex.OmniScript
{
public class ObvodexWebSocketClient
{
	// Private Members
	private static int m_webSocketVersion = 13;

	private ClientIF m_client;
	private Object m_clientLock;
	/// <summary>
	/// Upper bound on payload bytes per outgoing frame; longer messages are fragmented. The
	/// constructor sets it to 1024.
	/// </summary>
	private ulong m_maxFramePayload;
	/// <summary>
	/// Base64 key sent in the handshake, kept so the server's accept value can be checked against
	/// it.
	/// </summary>
	private string m_handshakeKey;
	/// <summary>
	/// Set when a close frame goes out, so neither Close nor a received close sends a second one;
	/// Connect resets it.
	/// </summary>
	private bool m_closeSent;
	internal WebSocketState m_socketState;
	/// <summary>
	/// Fragments of the message being received, in arrival order, held until the final fragment
	/// arrives.
	/// </summary>
	private List<WebSocketFrame> m_receivedFrames;
	/// <summary>
	/// Byte-level masking step; the default XORs each byte with a mask byte, and another can be
	/// passed to the constructor.
	/// </summary>
	private MaskerIF m_masker;

	// Events
	public class WebSocketConnectSuccessArgs : EventArgs
	{
	}
	public event EventHandler<WebSocketConnectSuccessArgs> WebSocketConnect;

	public class WebSocketConnectFailureArgs : EventArgs
	{
		public string FailureMessage { get; set; }
	}
	public event EventHandler<WebSocketConnectFailureArgs> WebSocketConnectFailed;

	public class WebSocketMessageReceivedArgs : EventArgs
	{
		 public string Message { get; set; }
	}
	public event EventHandler<WebSocketMessageReceivedArgs> WebSocketMessageReceived;

	public class WebSocketClosedArgs : EventArgs
	{
	}
	public event EventHandler<WebSocketClosedArgs> WebSocketClosed;


	//
	// Constructor
	//

	public ObvodexWebSocketClient(MaskerIF _masker = null)
	{
		m_masker = _masker;
		if (m_masker == null)
		{
			m_masker = new Masker();
		}

		m_client = null;
		m_clientLock = new Object();
		MaxFramePayload = 1024ul;
		m_handshakeKey = "";
		m_socketState = WebSocketState.CLOSED;
		m_closeSent = false;
		m_receivedFrames = new List<WebSocketFrame>();
	}

	//
	// Public Properties
	//

	public ulong MaxFramePayload
	{
		get
		{
			return m_maxFramePayload;
		}

		set
		{
			m_maxFramePayload = value;
		}
	}

	internal ClientIF Client
	{
		get
		{
			return m_client;
		}

		set
		{
			m_client = value;
		}
	}

	public void CreateMask(ref byte[] _mask)
	{
		// Whatever array the caller passed is replaced with a fresh 4-byte random one.
		_mask = new byte[4];
		using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
		{
			rng.GetBytes(_mask);
		}
	}

	//
	// Private Methods
	//

	private void SendOpeningHandshake(string _host, string _relUri, uint _port)
	{
		// Send http req
		string HandshakeHeader = "GET " + _relUri + " HTTP/1.1\r\n";

		// Host field
		HandshakeHeader += "Host: " + _host + ":" + _port + "\r\n";

		// Origin field
		HandshakeHeader += "Origin: " + _host + "\r\n";

		HandshakeHeader += "Upgrade: WebSocket\r\n";

		HandshakeHeader += "Connection: Upgrade\r\n";

		// 16 random bytes encode to the 24-character base64 key the handshake expects.
		byte[] handshakeHash = new byte[16];
		using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
		{
			rng.GetBytes(handshakeHash);
		}
		m_handshakeKey = Convert.ToBase64String(handshakeHash);

		HandshakeHeader += "Sec-WebSocket-Key: " + m_handshakeKey + "\r\n";

		HandshakeHeader += "Sec-WebSocket-Version: " + m_webSocketVersion + "\r\n";

		HandshakeHeader += "\r\n";

		byte[] message = Encoding.ASCII.GetBytes(HandshakeHeader);
		m_client.Send(ref message);
	}

	//
	// Public Methods
	//

	public void Connect(string _uri, uint _port)
	{
		lock (m_clientLock)
		{
			// Connect does nothing unless the state is CLOSED, so calling it while connecting or
			// connected has no effect.
			if (m_socketState == WebSocketState.CLOSED)
			{
				if (!_uri.Contains("ws://"))
				{
					WebSocketConnectFailureArgs failureArgs = new WebSocketConnectFailureArgs();
					failureArgs.FailureMessage = "Malformed uri";
					SendConnectFailure(failureArgs);
					return;
				}

				Uri webSocketUri = new Uri(_uri);

				// The state must be CONNECTING before the reader thread starts, because that
				// thread reads the HTTP response only in this state and exits on any state other
				// than CONNECTING or CONNECTED.
				m_socketState = WebSocketState.CONNECTING;
				m_closeSent = false;

				try
				{
					// Connect to server
					m_client = new ClientWrapper(new TcpClient(webSocketUri.Host, (int)_port));

					// Start listener
					Thread thread = new Thread(ReadSocket);
					// Threads default to foreground, and this one runs ReadSocket until a pass
					// starts in a state other than CONNECTING or CONNECTED.
					thread.Start();


					// Handshake
					SendOpeningHandshake(webSocketUri.Host, webSocketUri.AbsolutePath, _port);
				}
				catch (SocketException e)
				{
					// Only a TCP connect error resets the state before rethrowing; it is not
					// turned into a failure event.
					m_socketState = WebSocketState.CLOSED;
					throw e;
				}
			}
		}
	}

	public void SendText(string _message)
	{
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(_message);
		SendBytesInternal(ref bytes);
	}

	private void SendBytesInternal(ref byte[] _message)
	{
		int numNeededFrames = 0;
		// The frame count is the ceiling of length over MaxFramePayload; e.g. 2500 bytes at 1024
		// per frame gives 2 plus 1 for the remainder, so frames of 1024, 1024 and 452. An empty
		// message still yields one empty frame.
		if ((ulong)_message.Length <= MaxFramePayload)
		{
			numNeededFrames = 1;
		}
		else
		{
			numNeededFrames = (int)((ulong)_message.Length / MaxFramePayload);
			if ((ulong)_message.Length % MaxFramePayload != 0)
			{
				++numNeededFrames;
			}
		}

		// Sending data
		ulong messageOffset = 0;
		for (int i = 0; i < numNeededFrames; ++i)
		{
			byte[] mask = null;
			CreateMask(ref mask);

			ulong bytesThisFrame = 0;
			// The last frame takes whatever remains, which equals MaxFramePayload only when the
			// length divides evenly.
			if (i == numNeededFrames - 1)
			{
				bytesThisFrame = (ulong)_message.Length - messageOffset;
			}
			else
			{
				bytesThisFrame = MaxFramePayload;
			}

			byte[] frameBytes = null;
			int maskPos = 0;
			int bytesToSkip = 0;
			// The header size follows the length encoding. Under 126, the 7-bit length is followed
			// by the 4-byte mask. Up to 65535, marker 126 is followed by a 16-bit length. Anything
			// longer uses marker 127 and a 64-bit length. bytesToSkip is where the payload starts
			// and maskPos where the mask goes.
			if (bytesThisFrame < 126)
			{
				maskPos = 2;
				bytesToSkip = 6;
				frameBytes = new byte[bytesThisFrame + 6];

				// Length
				frameBytes[1] = (byte)(0x80 | (byte)bytesThisFrame);
			}
			else if (bytesThisFrame <= UInt16.MaxValue)
			{
				maskPos = 4;
				bytesToSkip = 8;
				frameBytes = new byte[bytesThisFrame + 8];

				// Length
				frameBytes[1] = 0xFE;
				// The 16-bit length follows the 0xFE byte (mask bit plus marker 126) in network
				// byte order; e.g. 1024 is written as 0x04 0x00.
				UInt16 payLoadSize = (UInt16)bytesThisFrame;
				byte[] lengthBytes = BitConverter.GetBytes(payLoadSize);
				if (BitConverter.IsLittleEndian)
				{
					Array.Reverse(lengthBytes);
				}
				frameBytes[2] = lengthBytes[0];
				frameBytes[3] = lengthBytes[1];
			}
			else
			{
				maskPos = 10;
				bytesToSkip = 14;
				frameBytes = new byte[bytesThisFrame + 14];

				// Length
				frameBytes[1] = 0xFF;
				// bytesThisFrame is a ulong, so GetBytes yields all 8 length bytes, written most
				// significant first after the 0xFF byte (mask bit plus marker 127).
				byte[] lengthBytes = BitConverter.GetBytes(bytesThisFrame);
				if (BitConverter.IsLittleEndian)
				{
					Array.Reverse(lengthBytes);
				}
				frameBytes[2] = lengthBytes[0];
				frameBytes[3] = lengthBytes[1];
				frameBytes[4] = lengthBytes[2];
				frameBytes[5] = lengthBytes[3];
				frameBytes[6] = lengthBytes[4];
				frameBytes[7] = lengthBytes[5];
				frameBytes[8] = lengthBytes[6];
				frameBytes[9] = lengthBytes[7];
			}

			// The FIN bit goes only on the last frame.
			if (i == numNeededFrames - 1)
			{
				frameBytes[0] |= 0x80;
			}

			// Only the first frame carries opcode 1 (text), and the rest keep opcode 0 as
			// continuations; e.g. three frames start with bytes 0x01, 0x00 and 0x80.
			if (i == 0)
			{
				frameBytes[0] |= 0x01;
			}
			else
			{
				frameBytes[0] &= 0xFE;
			}

			ulong sourceMessagePos = messageOffset;
			int maskInc = 0;
			// The reversed mask bytes both mask the payload and go into the header, so the
			// receiver unmasks with the same values.
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(mask);
			}
			// Payload byte k of this frame is XORed with mask[k % 4], restarting at mask[0] for
			// each frame, while sourceMessagePos keeps advancing through the whole message.
			for (int j = bytesToSkip; j < frameBytes.Length; ++j)
			{
				frameBytes[j] = m_masker.ApplyMask(_message[sourceMessagePos], mask[maskInc % 4]);
				++sourceMessagePos;
				++maskInc;
			}

			frameBytes[maskPos] = mask[0];
			frameBytes[maskPos + 1] = mask[1];
			frameBytes[maskPos + 2] = mask[2];
			frameBytes[maskPos + 3] = mask[3];

			messageOffset += bytesThisFrame;

			// A frame is written only while CONNECTED and is dropped without error otherwise; the
			// lock keeps a concurrent Close from interleaving with the write.
			lock (m_clientLock)
			{
				if (m_socketState == WebSocketState.CONNECTED)
				{
					m_client.Send(ref frameBytes);
				}
			}
		}
	}

	/// <summary>
	/// This is the reader thread's body, and each pass acts on the current state. CONNECTING reads
	/// the HTTP response, CONNECTED reads one frame, and any other state ends the thread.
	/// </summary>
	private void ReadSocket()
	{
		while (true)
		{
			if (m_socketState == WebSocketState.CONNECTING)
			{
				// First read http resp header
				List<byte> headerBytes = new List<byte>();
				byte[] termination = new byte[4];
				bool doneReading = false;
				// Bytes are read one at a time until the last four are CR LF CR LF, so nothing
				// past the header is consumed and the first frame stays in the stream.
				while (!doneReading)
				{
					byte[] readBytes = new byte[1];
					int bytesRead = 0;
					while (bytesRead <= 0)
					{
						bytesRead = m_client.Read(ref readBytes, 0, 1);
					}

					headerBytes.Add(readBytes[0]);
					if (headerBytes.Count() >= 4)
					{

						termination[0] = headerBytes.ElementAt(headerBytes.Count() - 4);
						termination[1] = headerBytes.ElementAt(headerBytes.Count() - 3);
						termination[2] = headerBytes.ElementAt(headerBytes.Count() - 2);
						termination[3] = headerBytes.ElementAt(headerBytes.Count() - 1);
						string s = Encoding.ASCII.GetString(termination);

						if (s.Equals("\r\n\r\n"))
						{
							break;
						}
					}
				}

				// HandleConnectResponse sets the state to CONNECTED or CLOSED, which decides the
				// next pass.
				HandleConnectResponse(headerBytes.ToArray());
			}
			else if (m_socketState == WebSocketState.CONNECTED)
			{
				//
				// Data frames
				//

				byte[] networkBytes = new byte[2];
				int tempPos = 0;

				int val;
				// This loop ends when both header bytes have arrived or the state becomes CLOSED;
				// a short read leaves tempPos below 2, and the frame is skipped.
				while (tempPos != networkBytes.Length && m_socketState != WebSocketState.CLOSED)
				{
					val = m_client.Read(ref networkBytes, tempPos, networkBytes.Length - tempPos);
					if (val > 0)
					{
						tempPos += val;
					}
				}

				//
				// Decode frame
				//
				byte[] extraBytes = null;
				if (tempPos == networkBytes.Length)
				{
					// Byte 0 holds FIN (0x80) and the opcode in its low 4 bits. Byte 1 holds the
					// mask bit and a 7-bit length, where 126 or 127 means a 2- or 8-byte length
					// follows.
					bool isMasked = ((networkBytes[1] & 0x80) == 0x80);
					bool isFinFrame = ((networkBytes[0] & 0x80) == 0x80);
					int opCode = networkBytes[0] & 0x0F;
					int maskOffset = 0;
					int payloadLength = 0;
					if (isMasked)
					{
						maskOffset = 4;
					}

					int maskedLength = networkBytes[1] & 0x7F;
					if (maskedLength < 126)
					{
						extraBytes = new byte[maskOffset];
					}
					if (maskedLength == 126)
					{
						extraBytes = new byte[2 + maskOffset];
					}
					else if (maskedLength == 127)
					{
						extraBytes = new byte[8 + maskOffset];
					}

					// For an unmasked short frame extraBytes is empty and the 7-bit value is the
					// length itself; e.g. a second byte of 0x05 gives a 5-byte payload.
					if (extraBytes.Length != 0)
					{
						tempPos = 0;
						while (tempPos != extraBytes.Length && m_socketState != WebSocketState.CLOSED)
						{
							val = m_client.Read(ref extraBytes, tempPos, extraBytes.Length - tempPos);
							if (val > 0)
							{
								tempPos += val;
							}
						}

						// Determine exact length of payload
						if (maskedLength == 126)
						{
							// Big-endian 16-bit length; e.g. bytes 0x01 0x00 give 256.
							payloadLength = (extraBytes[0] << 8) + extraBytes[1];
						}
						else if (maskedLength == 127)
						{
							// E.g. the eight bytes 00 00 00 00 00 01 00 00 give 65536.
							payloadLength = (extraBytes[0] << 24);
							payloadLength += (extraBytes[1] << 16);
							payloadLength += (extraBytes[2] << 8);
							payloadLength += extraBytes[3];
							payloadLength += (extraBytes[4] << 24);
							payloadLength += (extraBytes[5] << 16);
							payloadLength += (extraBytes[6] << 8);
							payloadLength += (extraBytes[7]);
						}
					}
					else
					{
						payloadLength = maskedLength;
					}

					tempPos = 0;
					// Exactly payloadLength bytes are read, stopping early only if the state
					// becomes CLOSED; a zero length reads nothing.
					byte[] payloadData = new byte[payloadLength];
					while (tempPos != payloadLength && m_socketState != WebSocketState.CLOSED)
					{
						int bytesRead = m_client.Read(ref payloadData, tempPos, payloadData.Length - tempPos);
						if (bytesRead > 0)
						{
							tempPos += bytesRead;
						}
					}

					// Frames are handled on this reader thread, so message events, pongs and close
					// handling all run here.
					HandleWebSocketFrame(isFinFrame, opCode, ref payloadData);
				}
			}
			else
			{
				break;
			}
		}
	}

	/// <summary>
	/// Parses the HTTP upgrade response and decides whether the connection succeeded. Success needs
	/// status 101, "Upgrade: websocket" and "Connection: upgrade" (names and values compared
	/// case-insensitively), and a valid Sec-WebSocket-Accept.
	/// </summary>
	private void HandleConnectResponse(byte[] _readData)
	{
		Hashtable responseHash = new Hashtable();
		string resp = Encoding.ASCII.GetString(_readData);
		string curLine = "";
		int pos = 0;
		bool PotentialHashDone = false;
		bool success = false;
		bool connectionResp = false;
		bool respOkay = false;
		string responseCode = "";
		string receivedServerKey = "";
		while (!PotentialHashDone)
		{

			// The loop ends at the first CR LF CR LF, which ReadSocket guarantees ends the input,
			// so pos+3 stays in range; the pass that sees its first CR still closes the last
			// header line.
			PotentialHashDone = 
				resp[pos + 0] == '\r' &&
				resp[pos + 1] == '\n' &&
				resp[pos + 2] == '\r' &&
				resp[pos + 3] == '\n';


			if (resp[pos] == '\r' && resp[pos + 1] == '\n')
			{
				if (responseCode.Equals(""))
				{
					responseCode = curLine;
				}
				else
				{
					if (curLine.Contains(": "))
					{
						string key = curLine.Substring(0, curLine.IndexOf(": "));
						// The value length is the line length minus the key and the 2-character
						// separator; e.g. "Upgrade: websocket" gives key "Upgrade" and value
						// "websocket".
						string val = curLine.Substring(curLine.IndexOf(": ") + 2, curLine.Length - key.Length - 2);
						if (string.Equals(key, "upgrade", StringComparison.CurrentCultureIgnoreCase) && string.Equals(val, "websocket", StringComparison.CurrentCultureIgnoreCase))
						{
							success = true;
						}
						else if (string.Equals(key, "connection", StringComparison.CurrentCultureIgnoreCase) && string.Equals(val, "upgrade", StringComparison.CurrentCultureIgnoreCase))
						{
							connectionResp = true;
						}
						else if (string.Equals(key, "sec-websocket-accept", StringComparison.CurrentCultureIgnoreCase))
						{
							receivedServerKey = val;
						}
						// Hashtable.Add throws if the same header name appears twice.
						responseHash.Add(key, val);
					}
				}
				curLine = "";
			}
			else if (resp[pos] != '\r' && resp[pos] != '\n')
			{
				curLine += resp[pos];
			}

			++pos;
		}

		// The status code is the second space-separated field; e.g. "HTTP/1.1 101 Switching
		// Protocols" gives "101".
		string[] responseFields = responseCode.Split(' ');

		//
		// Verify Connection
		//
		bool validServerKey = ServerKeyValid(receivedServerKey);

		if (connectionResp && success && UInt32.Parse(responseFields[1]) == 101 && validServerKey)
		{
			m_socketState = WebSocketState.CONNECTED;
			WebSocketConnectSuccessArgs args = new WebSocketConnectSuccessArgs();
			SendConnectSuccess(args);
		}
		else
		{
			WebSocketConnectFailureArgs args = new WebSocketConnectFailureArgs();
			if (!connectionResp)
			{
				args.FailureMessage = "Missing or invalid HTTP connection header";
			}
			else if (!success)
			{
				args.FailureMessage = "Missing or invalid HTTP upgrade header";
			}
			else if (!validServerKey)
			{
				args.FailureMessage = "Invalid server key";
			}

			// The state becomes CLOSED before the failure event, so ReadSocket's next pass ends
			// the reader thread.
			m_socketState = WebSocketState.CLOSED;
			m_client.Close();
			SendConnectFailure(args);
		}
	}

	private void SendConnectSuccess(WebSocketConnectSuccessArgs _args)
	{
		if (WebSocketConnect != null)
		{
			WebSocketConnect(this, _args);
		}
	}

	private void SendConnectFailure(WebSocketConnectFailureArgs _args)
	{
		if (WebSocketConnectFailed != null)
		{
			WebSocketConnectFailed(this, _args);
		}
	}

	private void SendMessageReceived(ref WebSocketMessageReceivedArgs _args)
	{
		if (WebSocketMessageReceived != null)
		{
			WebSocketMessageReceived(this, _args);
		}
	}

	private void SendConnectionClosed(ref WebSocketClosedArgs _args)
	{
		if (WebSocketClosed != null)
		{
			WebSocketClosed(this, _args);
		}
	}

	/// <summary>
	/// The expected value is base64(SHA-1(key plus the fixed GUID the WebSocket handshake
	/// defines)); the comparison is exact and case-sensitive.
	/// </summary>
	private bool ServerKeyValid(string _receivedKey)
	{
		string constructedKeyAccept = m_handshakeKey + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
		SHA1 hasher = SHA1.Create();
		byte[] hashOutput = hasher.ComputeHash(Encoding.ASCII.GetBytes(constructedKeyAccept));
		string keyTest = Convert.ToBase64String(hashOutput);
		return keyTest.Equals(_receivedKey);
	}

	/// <summary>
	/// Dispatches on the opcode: 9 is ping, 8 is close, 1 is text, 2 is binary and 0 is
	/// continuation. A continuation with no message started, and any other opcode such as pong
	/// (10), is ignored.
	/// </summary>
	internal void HandleWebSocketFrame(bool _isFinFrame, int _opCode, ref byte[] _payload)
	{
		if (_opCode == 9)
		{
			// Ping
			SendPong(ref _payload);
		}
		else if (_opCode == 8)
		{
			// Closed
			m_socketState = WebSocketState.CLOSED;
			// A close frame is sent back only if this side has not sent one. The TCP connection is
			// then closed and the closed event raised; the state was set to CLOSED first so the
			// reader loop ends.
			if (!m_closeSent)
			{
				SendCloseFrame();
			}
			m_client.Close();
			WebSocketClosedArgs args = new WebSocketClosedArgs();
			SendConnectionClosed(ref args);
		}
			// UTF-8
		else if (_opCode == 1 || (_opCode == 2) || (_opCode == 0 && m_receivedFrames.Count != 0))
		{
			WebSocketFrame receivedFrame = new WebSocketFrame();
			receivedFrame.OpCode = (byte)_opCode;
			// Binary payloads are decoded as UTF-8 too, each fragment on its own, and the message
			// is the concatenation of these per-fragment strings.
			receivedFrame.Payload = Encoding.UTF8.GetString(_payload);
			m_receivedFrames.Add(receivedFrame);
			
			if (_isFinFrame)
			{
				// Process Received
				WebSocketMessageReceivedArgs args = new WebSocketMessageReceivedArgs();
				args.Message = "";
				foreach (WebSocketFrame curWSFrame in m_receivedFrames)
				{
					args.Message += curWSFrame.Payload;
				}

				// The fragment list is cleared before the event, so the next message starts from
				// an empty list even if a handler calls back in.
				m_receivedFrames.Clear();
				SendMessageReceived(ref args);
			}
		}
	}

	/// <summary>
	/// Echoes the ping payload in a masked pong frame, with 0x8A being FIN plus opcode 10. The
	/// header uses the 7-bit length form, with the mask at bytes 2 to 5 and the payload from byte
	/// 6.
	/// </summary>
	private void SendPong(ref byte[] _payload)
	{
		byte[] toSend = null;

		if (_payload.Length < 126)
		{
			toSend = new byte[_payload.Length + 6];
			toSend[1] = (byte)(0x80 | (byte)_payload.Length);
		}

		toSend[0] = 0x8A;
		// Client frames are masked
		byte[] mask = null;
		CreateMask(ref mask);
		Array.Copy(mask, 0, toSend, 2, 4);
		for (int i = 0; i < _payload.Length; ++i)
		{
			toSend[i + 6] = m_masker.ApplyMask(_payload[i], mask[i % 4]);
		}

		m_client.Send(ref toSend);
	}

	/// <summary>
	/// Sends an empty masked close frame: 0x88 is FIN plus opcode 8 and 0x80 is the mask bit with
	/// length 0, followed by the 4 mask bytes. m_closeSent is set first, so at most one close goes
	/// out per connection.
	/// </summary>
	private void SendCloseFrame()
	{
		// Closing socket
		m_closeSent = true;
		byte[] frame = new byte[6];
		frame[0] = 0x88;
		frame[1] = 0x80;
		byte[] mask = null;
		CreateMask(ref mask);
		if (BitConverter.IsLittleEndian)
		{
			Array.Reverse(mask);
		}
		frame[2] = mask[0];
		frame[3] = mask[1];
		frame[4] = mask[2];
		frame[5] = mask[3];
		m_client.Send(ref frame);
	}

	public void Close()
	{
		lock (m_clientLock)
		{
			// Close only sends a close frame and moves to CLOSING without closing the TCP
			// connection itself. The reader thread leaves its loop once a pass starts in a state
			// other than CONNECTING or CONNECTED.
			if (!m_closeSent && m_socketState == WebSocketState.CONNECTED)
			{
				m_socketState = WebSocketState.CLOSING;
				SendCloseFrame();
			}
		}
	}

	/// <summary>
	/// Connection lifecycle shared between the caller's thread and the reader thread.
	/// </summary>
	internal enum WebSocketState
		{
			CLOSED = 1,
			CONNECTING = 2,
			CONNECTED = 3,
			CLOSING = 4
		};

	/// <summary>
	/// One received fragment: its opcode and its payload already decoded to a string.
	/// </summary>
	private class WebSocketFrame
	{
		private byte m_opCode;
		private string m_payloadData;

		public WebSocketFrame()
		{
		}

		public byte OpCode
		{
			get
			{
				return m_opCode;
			}

			set
			{
				m_opCode = value;
			}
		}

		public string Payload
		{
			get
			{
				return m_payloadData;
			}

			set
			{
				m_payloadData = value;
			}
		}
	}

	/// <summary>
	/// Transport seam over the TCP connection; Read returns the number of bytes placed at offset.
	/// </summary>
	internal interface ClientIF
	{
		void Send(ref byte[] _message);
		int Read(ref byte[] _buffer, int offset, int length);
		void Close();
	}

	/// <summary>
	/// Each call fetches the TcpClient's stream, and Read returns what NetworkStream.Read returns,
	/// 0 once the peer has closed.
	/// </summary>
	internal class ClientWrapper : ClientIF
	{
		private TcpClient m_client;

		public ClientWrapper(TcpClient _client)
		{
			m_client = _client;
		}

		public void Send(ref byte[] _message)
		{
			NetworkStream stream = m_client.GetStream();
			stream.Write(_message, 0, _message.Length);
		}
		public int Read(ref byte[] _buffer, int offset, int length)
		{
			NetworkStream stream = m_client.GetStream();
			return stream.Read(_buffer, offset, length);
		}

		public void Close()
		{
			m_client.Close();
		}
	}

	/// <summary>
	/// Masking hook that combines one payload byte with one mask byte.
	/// </summary>
	public interface MaskerIF
	{
		byte ApplyMask(byte _val, byte _mask);
	}

	/// <summary>
	/// XOR is its own inverse, so the same call both masks and unmasks.
	/// </summary>
	internal class Masker : MaskerIF
	{
		public byte ApplyMask(byte _val, byte _mask)
		{
			return (byte)(_val ^ _mask);
		}
	}
}
}
