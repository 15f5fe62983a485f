// Stand-in for the game's licence server (which cannot be had): it always refuses.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LicenceServer {
	//One message read from a client: its id and its fields (strings as string, ushorts as ushort).
	public class Message{
		public ushort Id;
		public List<object> Fields=new List<object>();
	}

	//Listens on 127.0.0.1; answers device messages (11) with 13 and authentication messages (14) with 8.
	public class RefusingServer{
		private readonly object gate=new object();
		private readonly TcpListener listener;
		private readonly List<Message> received=new List<Message>();
		private readonly List<TcpClient> clients=new List<TcpClient>();
		private bool stopped;
		public RefusingServer(int port){
			listener=new TcpListener(IPAddress.Loopback,port);
		}
		//The bound port once started (the requested one before).
		public int Port{
			get{ return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}
		//A snapshot of the messages read so far, in order of arrival.
		public IReadOnlyList<Message> Received{
			get{ lock(gate){ return received.ToArray(); } }
		}
		public void Start(){
			listener.Start();
			Thread t=new Thread(Accept);
			t.IsBackground=true;
			t.Start();
		}
		public void Stop(){
			lock(gate){
				stopped=true;
				foreach(TcpClient c in clients){
					c.Close();
				}
				clients.Clear();
			}
			listener.Stop();
		}
		private void Accept(){
			try{
				while(true){
					TcpClient c=listener.AcceptTcpClient();
					lock(gate){
						if(stopped){
							c.Close();
							return;
						}
						clients.Add(c);
					}
					Thread t=new Thread(()=>Serve(c));
					t.IsBackground=true;
					t.Start();
				}
			}catch(Exception){
			}
		}
		private void Serve(TcpClient c){
			try{
				NetworkStream s=c.GetStream();
				byte[] head=new byte[4];
				while(s.ReadAtLeast(head,head.Length,false)==head.Length){
					int len=head[0]|head[1]<<8|head[2]<<16|head[3]<<24;
					if(len<2||len>1<<20){
						break;
					}
					byte[] m=new byte[len];
					if(s.ReadAtLeast(m,m.Length,false)!=m.Length){
						break;
					}
					ushort id=(ushort)(m[0]|m[1]<<8);
					Message msg=new Message{Id=id,Fields=Fields(id,m)};
					lock(gate){
						received.Add(msg);
					}
					int answer=id==11?13:id==14?8:0;
					if(answer!=0){
						s.Write(new byte[]{2,0,0,0,(byte)answer,0},0,6);
					}
				}
			}catch(Exception){
			}finally{
				lock(gate){
					clients.Remove(c);
				}
				c.Close();
			}
		}
		//11: string, string, ushort, string; 14: four strings; other ids: no fields read.
		private static List<object> Fields(ushort id,byte[] m){
			string layout=id==11?"ssus":id==14?"ssss":"";
			List<object> f=new List<object>();
			int p=2;
			foreach(char k in layout){
				if(p+2>m.Length){
					break;
				}
				int n=m[p]|m[p+1]<<8;
				p+=2;
				if(k=='u'){
					f.Add((ushort)n);
				}else if(p+n<=m.Length){
					f.Add(Encoding.UTF8.GetString(m,p,n));
					p+=n;
				}else{
					break;
				}
			}
			return f;
		}
	}
}
