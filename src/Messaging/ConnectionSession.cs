/*
 * Connects to a server over TCP on a background thread and turns each length-prefixed frame it
 * reads into a Packet on PacketQueue.Instance, along with local events: 1 connected, 2 connect
 * failed, 3 closed, 4 error. ࡘ starts a fresh attempt and kt ends the current one; both raise run
 * under the lock, so a thread started earlier posts nothing afterwards.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using BelnoRo;

namespace Messaging {
	//The licence server connection: connects and reads on a background thread, results go to PacketQueue.Instance.
	public class ConnectionSession{
		public string sa;
		public int ࢂ;
		private readonly object gate=new object();
		private TcpClient client;
		private int run;//raised by each ࡘ and kt; an older thread's results are dropped
		public ConnectionSession(string address,ushort port){
			sa=address;
			ࢂ=port;
		}
		public void ࡘ(){
			TcpClient old;
			int r;
			lock(gate){
				old=client;
				client=null;
				r=++run;
			}
			if(old!=null){
				old.Close();
			}
			Oter.GetInstance().Start(true,3000,"ConnectionSession");
			Thread t=new Thread(()=>Run(r));
			t.IsBackground=true;
			t.Start();
		}
		public void ࣄ(MessageWriter w){
			TcpClient c;
			lock(gate){
				c=client;
			}
			// Sends the 4-byte header plus rz bytes, so kc must have filled the header first.
			c.GetStream().Write(w.ࢸ,0,4+w.rz);
		}
		public void kt(int reason){
			TcpClient c;
			lock(gate){
				c=client;
				client=null;
				run++;
			}
			if(c!=null){
				c.Close();
			}
			Oter.GetInstance().Stop();
		}
		private void Run(int r){
			TcpClient c=new TcpClient();
			lock(gate){
				// A later ࡘ or kt ran before this thread got the lock, so it quits without
				// connecting.
				if(r!=run){
					c.Close();
					return;
				}
				client=c;
			}
			try{
				c.Connect(sa,ࢂ);
			}catch(Exception){
				c.Close();
				Post(r,2,null);
				return;
			}
			Post(r,1,null);
			try{
				NetworkStream s=c.GetStream();
				byte[] head=new byte[4];
				while(true){
					if(s.ReadAtLeast(head,head.Length,false)!=head.Length){
						Post(r,3,null);
						return;
					}
					// Little-endian: header bytes 6,0,0,0 give len 6, a 2-byte id and a 4-byte
					// body.
					int len=head[0]|head[1]<<8|head[2]<<16|head[3]<<24;
					// Below 2 leaves no room for the id; the throw lands in the catch and posts 4.
					if(len<2||len>1<<20){
						throw new IOException("bad length");
					}
					byte[] m=new byte[len];
					if(s.ReadAtLeast(m,m.Length,false)!=m.Length){
						Post(r,3,null);
						return;
					}
					byte[] body=new byte[len-2];
					Array.Copy(m,2,body,0,body.Length);
					Post(r,(ushort)(m[0]|m[1]<<8),body);
				}
			}catch(Exception){
				Post(r,4,null);
			}finally{
				c.Close();
			}
		}
		private void Post(int r,ushort id,byte[] body){
			lock(gate){
				// Checked under the same lock that raises run, so a stale thread never enqueues.
				if(r==run&&PacketQueue.Instance!=null){
					PacketQueue.Instance.Enqueue(new Packet(id,body??new byte[0]));
				}
			}
		}
	}
}
