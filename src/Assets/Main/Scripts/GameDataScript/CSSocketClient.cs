/*
 * Keeps one TCP connection to the game server and turns its results into main-thread events.
 * ConnectTo starts an asynchronous connect, and a background thread reads lines; both pass their
 * work to Update through the locked m_Pending queue. Post drops work from a client that Close has
 * cleared or replaced, so callbacks of an old connection are discarded. SendData writes from the
 * caller's thread and reports failures through the same queue. Fail closes the connection before
 * OnError is raised.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

//TCP client of the game server: one message a line, "<method> <json>\n", both ways.
//Socket work runs in the background; events are raised on the main thread from Update.
public class CSSocketClient : MonoBehaviour {
	
	public enum CSSocketErrorCode {
		NETWORK_NOT_AVAILABLE,
		CONNECTED_REFUSED,
		SOCKET_BROKEN,
		OTHER_ERROR
	}
	
	public enum CSSocketOS {
		ANDROID,
		IOS
	}
	
	public delegate void ErrorHandler(CSSocketErrorCode code, string message);
	public delegate void ConnectedHandler();
	public delegate void ReceiveDataHandler(string methodName, object paramObj);
	
	public event ErrorHandler OnError;
	public event ConnectedHandler OnConnected;
	public event ReceiveDataHandler OnReceiveData;
	
	//game server address
	public string m_Host = "127.0.0.1";
	public int m_Port = 5000;
	
	public static CSSocketClient Instance;
	
	private TcpClient m_Client;
	private NetworkStream m_Stream;
	private bool m_Connected = false;
	//what the background threads hand to Update
	private Queue<Action> m_Pending = new Queue<Action>();
	
	void Awake() {
		Instance = this;
	}
	
	void OnDestroy() {
		Close();
	}
	
	void Update() {
		// The lock is released before each action runs, so an action can call Close or SendData,
		// which take the lock themselves.
		while(true) {
			Action action;
			lock(m_Pending) {
				if(m_Pending.Count == 0)
					return;
				action = m_Pending.Dequeue();
			}
			action();
		}
	}
	
	public bool Connected() {
		return m_Connected;
	}
	
	public void ConnectTo() {
		// Closing first makes later callbacks of the previous client fail Post's identity check.
		Close();
		TcpClient client = new TcpClient();
		m_Client = client;
		// The continuation runs off the main thread, so it changes shared state only through Post.
		client.ConnectAsync(m_Host, m_Port).ContinueWith(task => {
			if(task.Exception != null) {
				SocketException se = task.Exception.GetBaseException() as SocketException;
				CSSocketErrorCode code = CSSocketErrorCode.OTHER_ERROR;
				// A refused connection maps to CONNECTED_REFUSED; unreachable, down, not-found and
				// timed-out errors map to NETWORK_NOT_AVAILABLE; anything else stays OTHER_ERROR.
				if(se != null && se.SocketErrorCode == SocketError.ConnectionRefused)
					code = CSSocketErrorCode.CONNECTED_REFUSED;
				else if(se != null && (se.SocketErrorCode == SocketError.NetworkUnreachable || se.SocketErrorCode == SocketError.HostUnreachable
				                       || se.SocketErrorCode == SocketError.NetworkDown || se.SocketErrorCode == SocketError.HostNotFound
				                       || se.SocketErrorCode == SocketError.TimedOut))
					code = CSSocketErrorCode.NETWORK_NOT_AVAILABLE;
				Post(client, () => Fail(code, task.Exception.GetBaseException().Message));
				return;
			}
			// The stream and the connected flag are set on the main thread, just before
			// OnConnected.
			Post(client, () => {
				m_Stream = client.GetStream();
				m_Connected = true;
				if(OnConnected != null)
					OnConnected();
			});
			// The connect action is posted before the reader starts, so in the queue OnConnected
			// runs ahead of any received line.
			Thread reader = new Thread(() => Read(client));
			reader.IsBackground = true;
			reader.Start();
		});
	}
	
	public void SendData(string method, string json) {
		if(!m_Connected) {
			Post(m_Client, () => Raise(CSSocketErrorCode.SOCKET_BROKEN, "not connected"));
			return;
		}
		try {
			// Each message is one line: the method, a space, the JSON, then a newline.
			byte[] bytes = Encoding.UTF8.GetBytes(method + " " + json + "\n");
			m_Stream.Write(bytes, 0, bytes.Length);
		}
		catch(Exception e) {
			Post(m_Client, () => Fail(CSSocketErrorCode.SOCKET_BROKEN, e.Message));
		}
	}
	
	public void Close() {
		lock(m_Pending) {
			// The queue and the client are cleared together under the lock, so nothing already
			// queued for the old connection runs afterwards.
			m_Pending.Clear();
			if(m_Client != null)
				m_Client.Close();
			m_Client = null;
		}
		m_Stream = null;
		m_Connected = false;
	}
	
	//background: queue every line received until the socket ends
	private void Read(TcpClient client) {
		string error = "connection closed by server";
		try {
			StreamReader reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
			string line;
			while((line = reader.ReadLine()) != null) {
				// A fresh variable for each line, because the lambda would otherwise capture the
				// shared line variable after it has changed.
				string received = line;
				Post(client, () => Receive(received));
			}
		}
		catch(Exception e) {
			error = e.Message;
		}
		// Reached after both a normal end of stream and an exception, so either is reported as
		// SOCKET_BROKEN unless the client was replaced.
		Post(client, () => Fail(CSSocketErrorCode.SOCKET_BROKEN, error));
	}
	
	//queue an action unless its connection has been closed or replaced meanwhile
	private void Post(TcpClient client, Action action) {
		lock(m_Pending) {
			if(client == m_Client)
				m_Pending.Enqueue(action);
		}
	}
	
	private void Receive(string line) {
		// For example, "getFS {...}" gives method getFS and the decoded object; "ping" gives
		// method ping and an empty Hashtable, as does a null decode result.
		int space = line.IndexOf(' ');
		string method = (space < 0) ? line : line.Substring(0, space);
		object param = (space < 0) ? null : MiniJSON.jsonDecode(line.Substring(space + 1));
		if(param == null)
			param = new Hashtable();
		if(OnReceiveData != null)
			OnReceiveData(method, param);
	}
	
	private void Fail(CSSocketErrorCode code, string message) {
		Close();
		Raise(code, message);
	}
	
	private void Raise(CSSocketErrorCode code, string message) {
		if(OnError != null)
			OnError(code, message);
	}
}
