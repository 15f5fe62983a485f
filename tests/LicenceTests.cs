/*
 * Tests the licence checks made by GameConnector, run against a loopback server, a silent listener
 * or no listener at all. Until pumps World.Frames in real time with short sleeps, so socket work
 * on other threads can land between frames. Boot starts the world with a comma-separated address,
 * port and third part, then fetches the connector. The tests assert on the state the connector
 * ends in: the session closed, FailCount, RetryCount, whether quitting was requested, and the
 * messages the server received. The last test drives an Oter timer directly, without booting.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using BelnoRo;
using LicenceServer;
using UnityEngine;
using Xunit;

public class LicenceTests
{
	// Runs frames in real time until the condition holds or the seconds pass.
	static bool Until(Func<bool> done, double seconds = 5)
	{
		Stopwatch w = Stopwatch.StartNew();
		while (!done() && w.Elapsed.TotalSeconds < seconds)
		{
			World.Frames(1);
			// The sleep leaves time for network callbacks between frames, so the loop waits on
			// real time as well as on frames.
			Thread.Sleep(5);
		}
		// The condition is checked once more after the loop, so a state reached in the last frame
		// still counts.
		return done();
	}

	static int FreePort()
	{
		// Binding port 0 lets the system choose an unused port. The listener is stopped at once,
		// so connections to that port are refused.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	static GameConnector Boot(int port)
	{
		World.Boot(null, "127.0.0.1," + port + ",content");
		return World.Get<GameConnector>("/GameConnector");
	}

	// The connection fails twice and the check ends, the session closed, without quitting.
	static void EndsWithoutServer(GameConnector gc)
	{
		bool retried = false;
		// retried latches true the first time RetryCount is 1, because |= keeps it set. The wait
		// passes only once a retry has been seen and the session is also gone.
		Assert.True(Until(() => (retried |= gc.RetryCount == 1) && gc.Session == null));
		Assert.False(Host.QuitRequested);
	}

	[Fact]
	public void RefusedDeviceCheckQuits()
	{
		RefusingServer server = new RefusingServer(0);
		server.Start();
		try
		{
			GameConnector gc = Boot(server.Port);
			Assert.True(Until(() => Host.QuitRequested));
			Assert.Equal(1, gc.FailCount);
			Assert.Null(gc.Session);
			// Three messages reach the server before the refusal. The last one, id 11, is checked
			// field by field and by its signature.
			Assert.Equal(3, server.Received.Count);
			Message m = server.Received.Last();
			Assert.Equal(11, m.Id);
			Assert.Equal(gc.Endpoint, m.Fields[0] + "," + m.Fields[1]);
			Assert.Equal((ushort)Environment.ProcessId, m.Fields[2]);
			// The expected signature starts with the id as two little-endian bytes. Each of the
			// first three fields follows: a string as its 16-bit length plus its UTF-8 bytes, a
			// number as its value alone in those two bytes. A ushort field of 300, for example,
			// adds 44 and 1.
			byte[] body = new byte[] { 11, 0 };
			foreach (object f in m.Fields.Take(3))
			{
				byte[] b = f is string ? Encoding.UTF8.GetBytes((string)f) : new byte[0];
				ushort n = f is string ? (ushort)b.Length : (ushort)f;
				body = body.Concat(new byte[] { (byte)n, (byte)(n >> 8) }).Concat(b).ToArray();
			}
			// The body is MD5-hashed with the UTF-8 bytes of the boot string's third part
			// appended, and written as lower-case hex.
			string sig = Convert.ToHexString(MD5.HashData(body.Concat(Encoding.UTF8.GetBytes("content")).ToArray())).ToLowerInvariant();
			Assert.Equal(sig, m.Fields[3]);
			Assert.Empty(Host.Errors);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void RefusedAuthenticationEndsTheTry()
	{
		int port = FreePort();
		// The first try runs with nothing listening. The server is started only afterwards, so the
		// later tries are started by hand with StartCAS and ContinueLogin.
		GameConnector gc = Boot(port);
		EndsWithoutServer(gc);
		RefusingServer server = new RefusingServer(port);
		server.Start();
		try
		{
			World.Send("/GameConnector", "StartCAS");
			// Each try sends three messages, all with id 14. The second try brings the total to
			// six and FailCount to 2, yet does not request quitting.
			Assert.True(Until(() => server.Received.Count == 3 && gc.Session == null));
			Assert.All(server.Received, m => Assert.Equal(14, m.Id));
			Assert.Equal(1, gc.FailCount);
			World.Send("/GameConnector", "ContinueLogin");
			Assert.True(Until(() => server.Received.Count == 6 && gc.Session == null));
			Assert.Equal(2, gc.FailCount);
			Assert.False(Host.QuitRequested);
			Assert.Empty(Host.Errors);
		}
		finally
		{
			server.Stop();
		}
	}

	[Fact]
	public void NoServerOrNoAnswerEndsWithoutQuitting()
	{
		EndsWithoutServer(Boot(FreePort()));
		Assert.Empty(Host.Errors);

		TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		try
		{
			// The connection is accepted but never read or written, so the connector has to give
			// up the open session on its own. The 2.5 to 5 second window bounds how long that
			// takes.
			silent.AcceptTcpClientAsync();
			GameConnector gc = Boot(((IPEndPoint)silent.LocalEndpoint).Port);
			bool open = false;
			Stopwatch w = Stopwatch.StartNew();
			// open latches once a session has existed, so the wait ends only after a session was
			// opened and then closed.
			Assert.True(Until(() => (open |= gc.Session != null) && gc.Session == null));
			Assert.InRange(w.Elapsed.TotalSeconds, 2.5, 5);
			Assert.False(Host.QuitRequested);
			Assert.Empty(Host.Errors);
		}
		finally
		{
			silent.Stop();
		}
	}

	[Fact]
	public void ActivityMessagesOpenTheDialogAndQuit()
	{
		Boot(FreePort());
		// The dialog's T2 line is expected after 3 without quitting, while 5 requests quit.
		World.Send("/GameConnector", "LycAMage", "3");
		Assert.True(World.Find("/BgUI/DialogGUI/Window/T2").activeInHierarchy);
		Assert.False(Host.QuitRequested);
		World.Send("/GameConnector", "LycAMage", "5");
		Assert.True(Host.QuitRequested);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OterAsWritten()
	{
		Oter t = new Oter();
		// While a run is pending, Start with false keeps the first text and Start with true
		// replaces it. sf is expected to turn true after the delay and to be cleared by Stop.
		// After one firing started with false, sf is expected to stay false through 300 ms.
		t.Start(false, 100, "a");
		t.Start(false, 100, "b");
		Assert.Equal("a", t.ot);
		t.Start(true, 100, "c");
		Assert.Equal("c", t.ot);
		Assert.True(SpinWait.SpinUntil(() => t.sf, 2000));
		t.Stop();
		Assert.False(t.sf);
		t.Start(false, 50, "d");
		Assert.True(SpinWait.SpinUntil(() => t.sf, 2000));
		t.sf = false;
		Thread.Sleep(300);
		Assert.False(t.sf);
	}
}
