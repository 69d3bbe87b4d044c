using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace Security.Tests
{
	public class SyslogSenderTests
	{
		private static List<string> SendAndReceive(string type, params string[] fileLines)
		{
			return SendAndReceiveAt("127.0.0.1", type, fileLines);
		}

		private static List<string> SendAndReceiveAt(string destination, string type, params string[] fileLines)
		{
			string file = Path.GetTempFileName();
			File.WriteAllLines(file, fileLines);
			List<string> received = new List<string>();
			// Bound before the program starts, so datagrams sent during the run wait in the
			// socket; the port must be free.
			using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 514)))
			{
				string output = Programs.Run("SyslogSender.exe", 30000, "/destination:" + destination, "/file:" + file, "/type:" + type);
				Assert.Contains("File processing completed.", output);
				listener.Client.ReceiveTimeout = 2000;
				try
				{
					// Ends only through the SocketException thrown once no datagram arrives within
					// the 2 second timeout.
					while (true)
					{
						IPEndPoint from = null;
						received.Add(Encoding.ASCII.GetString(listener.Receive(ref from)));
					}
				}
				catch (SocketException)
				{
				}
			}
			File.Delete(file);
			return received;
		}

		[Fact]
		public void Type1SendsEachSixFieldLineAsSyslogDatagram()
		{
			// The three-field line is dropped, so two datagrams are expected.
			List<string> got = SendAndReceive("1",
				"app1|3/7/2014 10:11:12|a|b|c|first",
				"not|enough|fields",
				"app2|12/25/2014 01:02:03|d|e|f|second");
			Assert.Equal(2, got.Count);
			Assert.Equal("<133> Mar 7 10:11:12 " + Environment.MachineName + " app1 a b c first", got[0]);
			Assert.StartsWith("<133> Dec 25 01:02:03 ", got[1]);
			Assert.EndsWith("app2 d e f second", got[1]);
		}

		[Fact]
		public void HostNameDestinationIsResolved()
		{
			Assert.Single(SendAndReceiveAt("localhost", "1", "app1|3/7/2014 10:11:12|a|b|c|first"));
		}

		[Fact]
		public void Type2SkipsHeaderAndUsesYearMonthDayDates()
		{
			List<string> got = SendAndReceive("2",
				"header|line|is|skipped|x|y|z",
				"p0|2014-03-07 12:34:56.789|p2|host1|p4|p5|p6");
			Assert.Single(got);
			// Unlike type 1, the day keeps its leading zero, and the host comes from the fourth
			// field.
			Assert.Equal("<133> Mar 07 12:34:56 host1: p2 p0 p4 p5 p6", got[0]);
		}
	}
}
