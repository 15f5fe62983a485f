/*
 * Wraps a non-generic Queue of Packet objects. Each new instance becomes the static Instance and
 * replaces any earlier one.
 */
using System.Collections;
using UnityEngine;

namespace Messaging {
	public class PacketQueue{
		protected static PacketQueue instance;
		public static PacketQueue Instance{
			get{return instance;}
		}
		public PacketQueue (){
			instance=this;
			queue=new Queue ();
		}
		//清空某队列中的消息包
		public void Clear(){
			if(queue!=null){
				queue.Clear();
			}
		}
		public void Release(){
			// After Release the queue field is null, so PacketCount, Enqueue and Dequeue must not
			// be called again.
			if(queue!=null){
				queue.Clear();
				queue=null;
			}
		}
		public int PacketCount{
			get{return queue.Count;}
		}
		//消息传递到指定队列
		public void Enqueue(Packet a ){
			queue.Enqueue (a);
		}
		//逻辑线程从缓存区拿消息使用
		public Packet Dequeue(){
			// Returns null instead of throwing when the queue is empty.
			if(queue.Count==0){
				return null;
			}
			return (Packet)queue.Dequeue();
		}
		public virtual void Update () {
			
		}
		
		private Queue queue ;//传递出去消息的队列
		
		/// <summary>
		/// These four methods forward to Clear, Release, Enqueue and Dequeue.
		/// </summary>
		public void ClearQueue(){
			PacketQueue n=this;
			n.Clear();
		}
		public void DeleteQueue(){
			PacketQueue n=this;
			n.Release();
		}
		public void AddPacket(Packet packet){
			PacketQueue n=this;
			n.Enqueue(packet);
		}
		public Packet GetPacket(){
			PacketQueue n=this;
			return n.Dequeue();
		}
	}
}
