// Stand-in for the game's licence server (which cannot be had): it always refuses.
using System;
using System.Threading;

namespace LicenceServer {
	public static class Program{
		public static void Main(string[] args){
			string p=args.Length>0?args[0]:Environment.GetEnvironmentVariable("LICENCE_PORT");
			RefusingServer server=new RefusingServer(string.IsNullOrEmpty(p)?47031:int.Parse(p));
			server.Start();
			Console.WriteLine("licence server stand-in (always refuses) on 127.0.0.1:"+server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
