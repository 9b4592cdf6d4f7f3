// Stand-in for a network time server: a loopback UDP responder on port 123 that answers each
// 48-byte request with the current time in the transmit timestamp (bytes 40-47, big-endian).
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class NtpResponder
{
	static UdpClient server;
	/// <summary>While true, requests get no answer, as from a blocked or unreachable server.</summary>
	public static volatile bool down;

	/// <summary>Starts the responder once; later calls do nothing.</summary>
	public static void Start()
	{
		lock (typeof(NtpResponder))
		{
			if (server != null) return;
			server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 123));
		}
		Thread t = new Thread(() =>
		{
			while (true)
			{
				IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
				byte[] request = server.Receive(ref from);
				if (request.Length < 48 || down) continue;
				byte[] reply = new byte[48];
				reply[0] = 0x1C;
				TimeSpan since = DateTime.UtcNow - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
				ulong seconds = (ulong)since.TotalSeconds;
				ulong fraction = (ulong)((since.TotalSeconds - seconds) * 0x100000000L);
				for (int i = 0; i < 4; i++)
				{
					reply[40 + i] = (byte)(seconds >> (24 - 8 * i));
					reply[44 + i] = (byte)(fraction >> (24 - 8 * i));
				}
				server.Send(reply, reply.Length, from);
			}
		});
		t.IsBackground = true;
		t.Start();
	}
}
