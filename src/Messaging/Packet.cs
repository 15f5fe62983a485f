namespace Messaging {
	//One received message, or a local event (1 connected, 2 connect failed, 3 server closed, 4 I/O error).
	public class Packet{
		private readonly ushort id;
		private readonly byte[] body;
		public Packet(ushort id,byte[] body){
			this.id=id;
			this.body=body;
		}
		public void kh(out ushort id){
			id=this.id;
		}
	}
}
