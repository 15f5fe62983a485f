/*
 * Builds one outgoing frame in ࢸ: fields go after a 4-byte gap, rz counts them, kc writes rz into
 * that gap little-endian, and ࠍ trims ࢸ to exactly 4+rz bytes.
 */
using System;
using System.Text;

namespace Messaging {
	//One outgoing message: 4-byte LE length of what follows, ushort id, then the fields.
	public class MessageWriter{
		public byte[] ࢸ=new byte[64];
		public int rz;
		public void jl(ushort id){
			jq(id);
		}
		public void js(string s){
			byte[] b=Encoding.UTF8.GetBytes(s);
			if(b.Length>ushort.MaxValue){
				throw new ArgumentException("string too long");
			}
			// A string is its UTF-8 byte count, then the bytes: "hé" writes 3,0 and three bytes.
			jq((ushort)b.Length);
			Put(b);
		}
		public void jq(ushort v){
			Put(new byte[]{(byte)v,(byte)(v>>8)});
		}
		public void kc(){
			ࢸ[0]=(byte)rz;
			ࢸ[1]=(byte)(rz>>8);
			ࢸ[2]=(byte)(rz>>16);
			ࢸ[3]=(byte)(rz>>24);
		}
		public void ࠍ(){
			Array.Resize(ref ࢸ,4+rz);
		}
		private void Put(byte[] b){
			if(4+rz+b.Length>ࢸ.Length){
				Array.Resize(ref ࢸ,Math.Max(ࢸ.Length*2,4+rz+b.Length));
			}
			b.CopyTo(ࢸ,4+rz);
			rz+=b.Length;
		}
	}
}
