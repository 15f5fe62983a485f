using System.Timers;

namespace BelnoRo
{
	//タイマーコア。
	public class Oter
	{
		//タイマーフラグ。
		bool otimer = false;
		//繰り返し設定。
		bool autoreset = false;
		//タグ。
		string otname = string.Empty;

		//タイマー実体。
		Timer tim = null;

		//running is set and read under it: false from Stop to the next Start.
		readonly object gate = new object();
		bool running = false;
		
		//フラグ設定。
		public bool sf
		{
			get{return otimer;}
			set{otimer = value;}
		}

		//タグ。
		public string ot
		{
			get{return otname;}
			set{otname = value;}
		}
		

		/// <summary>
		/// Lazily created by GetInstance; constructing with new gives a separate timer not shared
		/// with it.
		/// </summary>
		static Oter instance = null;
		
		public Oter() {
			tim = new Timer();
			tim.Elapsed += new ElapsedEventHandler(OTEvent);
			tim.AutoReset = false;
		}

		//繰り返し設定。
		public void SetAutoReset(bool ra)
		{
			tim.AutoReset = ra;
			autoreset = ra;
		}
		
	    //実体取得関数。
		public static Oter GetInstance()
		{
			if(instance == null)
			{
				instance = new Oter();
			}
			
			return instance;
		}

		/// <summary>
		/// Runs on a thread-pool thread, not Unity's main thread, so it only sets flags here;
		/// callers poll sf.
		/// </summary>
		void OTEvent(object sender, ElapsedEventArgs e) 
		{
			lock(gate)
			{
				// A callback already queued when Stop ran sets nothing.
				if(!running)
				{
					return;
				}
				// Without auto-reset the timer fires once and is disabled, so a later Start call is
				// accepted again.
				if(!autoreset)
				{
					tim.Enabled = false;
				}

				otimer = true;
			}
		}

		//実行。
		//リセットフラグ、時間、名前
		public void Start(bool res,double fp,string nam) 
		{
			lock(gate)
			{
				running = true;
			}
			// A call while the timer is already running is ignored unless res is true, which
			// restarts it with the new interval and name.
			if(!tim.Enabled)
			{
				otimer = false;
				otname = nam;
				tim.Interval = fp;
				tim.Enabled = true;
			}
			else
			{
				if(res)
				{
					tim.Stop();
					otimer = false;
					otname = nam;
					tim.Interval = fp;
					tim.Start();
				}
			}
		}

		//停止。
		//sf = falseでは強制停止じゃない。
		public void Stop()
		{
			// Disabling also clears the flag, so a pending elapsed result is discarded.
			lock(gate)
			{
				running = false;
				tim.Enabled = false;
				otimer = false;
			}
		}


	}
}
