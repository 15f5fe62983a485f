/*
 * Runs a two-stage login from Unity through the current Android activity. The device stage is
 * state 1 and the auth stage is state 2; state 3 means no stage is running. Methods are called by
 * name on the activity, and the string callbacks (the Lyc/Uon pairs) store the server address,
 * endpoint and keys, then open a ConnectionSession. Update handles at most one queued reply code
 * per frame through UpNt, which advances, retries or ends the stage. ClNt tears down the session
 * and queue and resets the retry counter.
 */
using UnityEngine;
using System.Text;
using System;
using System.Security.Cryptography;
using Messaging;
using BelnoRo;
public class GameConnector : MonoBehaviour {
	private ushort _authId;
	private AndroidJavaObject _activity;
	private ushort connectPort;
	private PacketQueue connectActionQueue;
	private ConnectionSession cSocket;
	/// <summary>
	/// Set to 1 while the device stage runs, 2 while the auth stage runs and 3 once a stage has
	/// ended; most reply codes are ignored outside their own stage.
	/// </summary>
	private byte _state;
	/// <summary>
	/// Shared by reconnect retries and resend retries; only ClNt resets it to 0.
	/// </summary>
	private byte _count;
	/// <summary>
	/// Raised when a stage gives up after resends (codes 13 and 8) and reset to 0 on codes 12 and
	/// 7; exposed as FailCount.
	/// </summary>
	private byte devid;
	private bool _flagConnectState;
	private bool _flagSeverConnect;
	private bool _flagIng;
	private bool _flagCAS;
	private bool isTwoOrThreeNetCurrently;
	private string serverAddr="";
	private string _content="";
	private string _endpoint="";
	private string _authKey="";
	public string Endpoint{
		get{
			return _endpoint;
		}
	}
	public ConnectionSession Session{
		get{
			return cSocket;
		}
	}
	public byte RetryCount{
		get{
			return _count;
		}
	}
	public byte FailCount{
		get{
			return devid;
		}
		set{
			devid=value;
		}
	}
	public bool ResultReady{
		get{
			return _flagConnectState;
		}
		set{
			_flagConnectState=value;
		}
	}
	public bool Authenticated{
		get{
			return _flagSeverConnect;
		}
	}
	public bool Busy{
		get{
			return _flagIng;
		}
		set{
			_flagIng=value;
		}
	}
	public bool CasFlag{
		get{
			return _flagCAS;
		}
		set{
			_flagCAS=value;
		}
	}
	/// <summary>
	/// Chooses which of two components on the BgUI object receives the SwDg dialog calls.
	/// </summary>
	public bool UseNewUi{
		 set{
			isTwoOrThreeNetCurrently=value;
		}
	}
	private void InitActivity(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		_activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// The activity must be stored before this call, because StartConnectServer calls into it.
		StartConnectServer();
	}
	private void StartConnectServer(){
		_state=1;
		_activity.Call("LycUNtS");
	}
	public void ContinueLogin(){
		// Only acts from state 3, so a stage that is already running is not restarted.
		if(_state==3){
			_state=2;
			_activity.Call("LycUNtS");
		}
	}
	public void SendCidRequest(){
		_activity.Call("LycUCid");
	}
	public void StartCAS(){
		ContinueLogin();
	}
	public void StartCid(){
		SendCidRequest();
	}
	void Start () {
		InitActivity();
	}
	void Update () {
		// Each frame handles at most one queued reply.
		UpNt();
		Oter msgFilter=Oter.GetInstance();
		if(msgFilter.sf){
			// Cippt must run before ClNt, because ClNt sets cSocket to null and Cippt reads it.
			Cippt();
			ClNt();
			_state=3;
			msgFilter.sf=false;
			_flagIng=false;
		}
	}
	private void StartCVC(){
		StartConnectServer();
	}
	private void UpNt(){
		// A null queue means no connection is open, either after ClNt or before the first CtNt.
		if(connectActionQueue!=null&&connectActionQueue.PacketCount>0){
			Packet aMsg=connectActionQueue.Dequeue();
			ushort i=0;
			aMsg.kh(out i);
			switch(i){
				case 1:
					// Code 1 sends the request for the current stage: SvCAS in state 2, SvCVC in
					// state 1.
					_flagConnectState=true;
					if(_state==2){
						SvCAS();
					}else if(_state==1){
						SvCVC();
					}
					break;
				// Codes 2, 3 and 4 allow one reconnect. With _count at 0, the first such code
				// raises it to 1 and calls CtNt; the next raises it to 2 and ends the stage.
				case 2:
					_count++;
					if(_count<2){
						CtNt();
					}else{
						Cippt();
						ClNt();
						_flagIng=false;
						_state=3;
					}
					break;
				case 3:
					_count++;
					if(_count<2){
						CtNt();
					}else{
						Cippt();
						ClNt();
						_flagIng=false;
						_state=3;
					}
					break;
				case 4:
					_count++;
					if(_count<2){
						CtNt();
					}else{
						Cippt();
						ClNt();
						_flagIng=false;
						_state=3;
					}
					break;
				// Code 12 ends the device stage, clears FailCount and then requests the Cid from
				// the activity.
				case 12:
					if(_state==1){
						ClNt();
						devid=0;
						_flagIng=false;
						_state=3;
						SendCidRequest();
					}
					break;
				case 13:
					// Resends SvCVC while _count stays below 3, so starting from 0 there are
					// resends at 1 and 2, and at 3 the stage ends. A reconnect earlier in the
					// stage leaves _count raised, which means fewer resends.
					if(_state==1){
						_count++;
						if(_count<3){
							SvCVC();
						}else{
							devid++;
							ClNt();
							_state=3;
							SendCidRequest();
						}
					}
					break;
				// Codes 7 and 8 mirror 12 and 13 for the auth stage, but make no Cid request.
				case 7:
					if(_state==2){
						ClNt();
						devid=0;
						_flagIng=false;
						_state=3;
					}
					break;
				case 8:
					if(_state==2){
						_count++;
						if(_count<3){
							SvCAS();
						}else{
							ClNt();
							devid++;
							_state=3;
						}
					}
					break;
                // Codes 15 and 16 show dialog 3 or 4 and end the stage; only 15 then requests the
                // Cid.
                case 15:
                    if(isTwoOrThreeNetCurrently){
                        GameObject.FindWithTag("BgUI").GetComponent<GeG>().SwDg(3);
                    }else{
                        GameObject.FindWithTag("BgUI").GetComponent<GCK>().SwDg(3);
                    }
                    ClNt();
                    _state = 3;
					SendCidRequest();
                    break;
                case 16://检测到新版本
                    if(isTwoOrThreeNetCurrently){
                        GameObject.FindWithTag("BgUI").GetComponent<GeG>().SwDg(4);
                    }else{
                        GameObject.FindWithTag("BgUI").GetComponent<GCK>().SwDg(4);
                    }
                    ClNt();
                    _state = 3;
                    break;
                default:
					break;
			}
			aMsg=null;
		}
	}
	private void CtNt(){
		// ResultReady stays false until code 1 arrives. The queue and session are created only if
		// missing, so a retry reuses the session built with the serverAddr and _authId from
		// UonANtS.
		_flagConnectState=false;
		if(connectActionQueue==null){
			connectActionQueue=new PacketQueue();
		}
		if(cSocket==null){
			cSocket=new ConnectionSession(serverAddr,_authId);
		}
		cSocket.ࡘ();
	}
	private void ClNt(){
		// Does nothing when the queue is already null, and in that case _count is not reset.
		if(connectActionQueue!=null){
			if(cSocket!=null){
				cSocket.kt(0);
				cSocket=null;
			}
			connectActionQueue.Clear();
			connectActionQueue=null;
			_count=0;
		}
	}
	//发送请求监权消息
	private void SvCAS(){
		try {
			MessageWriter sendPacket=new MessageWriter();
			sendPacket.jl(14);
			// _endpoint must contain a comma; without one, Substring throws, the catch swallows it
			// and nothing is sent.
			int i=_endpoint.IndexOf(',');
			sendPacket.js(_endpoint.Substring(0,i));
			sendPacket.js(_endpoint.Substring(i+1));
			sendPacket.js(_authKey);
			// The signature covers the fields written before it, so it must stay after them.
			sendPacket.js(Mdbkhs(sendPacket));
			sendPacket.kc();
			sendPacket.ࠍ();
			cSocket.ࣄ(sendPacket);
		} catch (Exception) {}
	}
	//发送设备信息
	private void SvCVC(){
		try {
			MessageWriter sendPacket=new MessageWriter();
			sendPacket.jl(11);
			int i=_endpoint.IndexOf(',');
			sendPacket.js(_endpoint.Substring(0,i));
			sendPacket.js(_endpoint.Substring(i+1));
			sendPacket.jq(connectPort);
			sendPacket.js(Mdbkhs(sendPacket));
			sendPacket.kc();
			sendPacket.ࠍ();
			cSocket.ࣄ(sendPacket);
		} catch (Exception) {}
	}
	//对servicePt进行签名
	private string Mdbkhs(MessageWriter packet){
		// Hashes packet.rz bytes of packet.ࢸ starting at offset 4, followed by the UTF-8 bytes of
		// _content. For example, with rz at 20 and a 10-byte _content, the hashed buffer is 30
		// bytes.
		byte[] packetBytes=Encoding.UTF8.GetBytes(_content);
		byte[] bytess=new byte[packet.rz+packetBytes.Length];
		Array.Copy(packet.ࢸ,
		           4,
		           bytess,
		           0,
		           packet.rz);
		packetBytes.CopyTo(bytess,packet.rz);
		return Mbshs(bytess);
	}
	private string Mbshs(byte[] bytece){
		// Returns the MD5 digest as lowercase hex: 16 bytes become 32 characters, and a byte of 10
		// is written as "0a".
		MD5 md5=MD5.Create ();
		byte[] buffer=md5.ComputeHash (bytece);
		StringBuilder sb = new StringBuilder();    
		for (int i = 0; i < buffer.Length; i++) {    
			sb.Append(buffer[i].ToString("x2"));
		} 
		return sb.ToString();
	}
	private void Cippt(){
		// The first field of the label must equal cSocket.sa and the second, parsed as int, must
		// equal cSocket.ࢂ; otherwise Exit is called.
		string chgAddr=GameObject.Find("/UI Root/Panel/L1").GetComponent<UILabel>().text;
		int i=chgAddr.IndexOf(',');
		if(cSocket.sa.Equals(chgAddr.Substring(0,i))){
			chgAddr=chgAddr.Substring(i+1);
			i=chgAddr.IndexOf(',');
			if(cSocket.ࢂ!=int.Parse(chgAddr.Substring(0,i))){
				GameObject.FindWithTag("GD").GetComponent<GD>().Exit();
			}
		}else{
			GameObject.FindWithTag("GD").GetComponent<GD>().Exit();
		}
	}
	private void LycAMage(string getI){
		UonAMage (getI);
	}
	private void UonAMage(string getI){
		// Convert.ToInt32 throws on text that is not a number. A value of 3 shows dialog 1, 5
		// calls Exit, and any other value is ignored.
		int gi=System.Convert.ToInt32(getI);
		switch(gi){
			case 3:
				if(isTwoOrThreeNetCurrently){
					GameObject.FindWithTag("BgUI").GetComponent<GeG>().SwDg(1);
				}else{
					GameObject.FindWithTag("BgUI").GetComponent<GCK>().SwDg(1);
				}
				break;
			case 5:
				GameObject.FindWithTag("GD").GetComponent<GD>().Exit();
				break;
			default:
				break;
		}
	}

	private void LycAid(string getId){
		UonAid (getId);
	}
	private void UonAid(string getId){
		Transform backpanel=GameObject.FindWithTag("BgUI").transform;
		if(backpanel!=null){
			string s=backpanel.FindChild("L2").GetComponent<UILabel>().text;
			// Exit is called when the given id differs from the text of the L2 label under BgUI.
			if(!getId.Equals(s)){
				GameObject.FindWithTag("GD").GetComponent<GD>().Exit();
			}
		}
	}
	
	private void LycANtS(string getConnect){
		UonANtS (getConnect);
	}
	private void UonANtS(string getConnect){
		// On "1", the L1 label is split into serverAddr, _authId and _content (everything after
		// the second comma), and the activity is asked to continue the current stage.
		if(getConnect.Equals("1")){
			string chgAddr=GameObject.Find("/UI Root/Panel/L1").GetComponent<UILabel>().text;
			int i=chgAddr.IndexOf(',');
			serverAddr=chgAddr.Substring(0,i);
			chgAddr=chgAddr.Substring(i+1);
			i=chgAddr.IndexOf(',');
			_authId=ushort.Parse(chgAddr.Substring(0,i));
			_content=chgAddr.Substring(i+1);
			_flagSeverConnect=true;
			if(_state==1){
				_activity.Call("LycUCVC");
			}else if(_state==2){
				_activity.Call("LycUCAS");
			}
		}else{
			_flagSeverConnect=false;
			_flagIng=false;
			_state=3;
		}
	}
	
	
	private void LycAcvc(string ppt){
		UonAcvc (ppt);
	}
	private void UonAcvc(string ppt){
		// Splits at the last comma, so "h,k,9000" gives _endpoint "h,k" and port 9000; SvCVC later
		// splits _endpoint at its first comma.
		int maddrtow=ppt.LastIndexOf(',');
		_endpoint=ppt.Substring(0,maddrtow);
		connectPort=ushort.Parse(ppt.Substring(maddrtow+1)); 
		CtNt();
	}
	
	private void LycACAS(string ppt){
		UonACAS (ppt);
	}
	private void UonACAS(string ppt){
		// _authKey is the MD5 hex of _endpoint, a fixed string and ppt, so it depends on the
		// _endpoint that UonAcvc set. CtNt then opens the connection, and code 1 triggers SvCAS in
		// state 2.
		StringBuilder apptTemp=new StringBuilder();
		apptTemp.Append(_endpoint);
		apptTemp.Append("SALT_PLACEHOLDER");
		apptTemp.Append(ppt);
		_authKey=Mbshs(Encoding.UTF8.GetBytes(apptTemp.ToString()));
		
		CtNt();
	}
}
