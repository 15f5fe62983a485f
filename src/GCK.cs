/*
 * Shows one NGUI menu panel at a time. Each SwitchTo method activates a child panel, points the UI
 * camera's input and culling masks at that panel's layer, and records curTag and preTag. OnBUI,
 * also fired by Escape, can then hide the current panel and reopen the previous one. Start picks
 * the pass or fail result panel when GD.isContinue is set and the main panel otherwise, then
 * restarts the music. SwDg replaces the current panel with the dialog panel and stores its kind
 * for OnDgO.
 */
using UnityEngine;

public class GCK : MonoBehaviour {
	#region Unity Inherited Method.
	void Start () {
		Initialize ();
	}
	
	void Update () {
		QuitFromGUI();
	}
	
	#endregion
	
	#region UI
	private void SelectUI(byte tid){
		/// UI is changed, according to the tag, tid.
		switch (tid){
		case(GUIConst.MainGUI_ID): SwitchToMainGUI(); break;
		case(GUIConst.HelpGUI_ID): SwitchToHelpGUI(); break;
		case(GUIConst.SetGUI_ID): SwitchToSetGUI(); break;
		case(GUIConst.PassGUI_ID): SwitchToPassGUI(); break;
		case(GUIConst.FailGUI_ID): SwitchToFailGUI(); break;
		// Dialog IDs overlap the screen IDs in value, so the dialog kind lives in curDialogTag and
		// is never passed through as a screen tag.
		case(GUIConst.DialogGUI_ID): SwDg(curDialogTag); break;
		// MainEsc_ID is only reached as the main screen's preTag.
		case(GUIConst.MainEsc_ID): SwDg(GUIConst.DialogH_ID); break;
		default: break;
		}
	}
	
	private void CloseUI(byte tid) {
		/// When cancel/close button is pressed, UI is swithed from GUI,
		/// according to Tag, tid.
	  	string name=System.String.Empty;
		switch (tid){
		case(GUIConst.MainGUI_ID): name="MainGUI"; break;
		case(GUIConst.HelpGUI_ID): name="HelpGUI"; break;
		case(GUIConst.SetGUI_ID): name="SetGUI"; break;
		case(GUIConst.PassGUI_ID): name="PassGUI"; break;
		case(GUIConst.FailGUI_ID): name="FailGUI"; break;
		case(GUIConst.DialogGUI_ID): name="DialogGUI"; break;
		default: break;
		}
		// Unknown tags, including MainEsc_ID, leave name empty and hide nothing.
		if (name.Length>0){
			Transform screen =transform.FindChild(name);
			if (screen!=null){
				// The pass screen gets myRiseOver(true) before hiding, but only while it is
				// actually showing.
				if (tid==GUIConst.PassGUI_ID){
					if (screen.gameObject.activeInHierarchy)
						screen.GetComponent<PG>().myRiseOver(true);
				}
				// Hides the panel only; CloseUI never changes the tags, so its callers set them.
				screen.gameObject.SetActive(false);

			}
		}	
	}
	
	private void Ucbn(){
		Mg tMsg=GameObject.FindWithTag("Mg").GetComponent<Mg>();
		// Runs Exit only when the label L3 differs from func_name, then always calls
		// setDispClg.
		if (!transform.FindChild("L3").GetComponent<UILabel>().text.Equals(tMsg.func_name))
			GameObject.FindWithTag("GD").GetComponent<GD>().Exit();
		tMsg.setDispClg();
	}
	
	#endregion
	
	#region Public Method
	/// <summary>
	/// Back action: on the main screen preTag is MainEsc_ID, so this opens the DialogH dialog; from
	/// that dialog preTag is MainGUI_ID, so the main screen returns.
	/// </summary>
	public void OnBUI(){
		CloseUI(curTag);
		SelectUI(preTag);
	}
	
	public void OnMS(){
		// OnMS, OnNtLl and OnCGe all reload the Game scene; OnMS also forces a garbage collection.
		Application.LoadLevel("Game");
		System.GC.Collect();
	}
	public void OnMH(){
		// Counts help openings; from the tenth one on, SwitchToHelpGUI swaps Item2's text T1 for
		// T2.
		nClickHelpBtn++;
		CloseUI(curTag);
		SwitchToHelpGUI();
	}
	private void SwitchToHelpGUI(){
		escapeEnabled=true;
		curTag=GUIConst.HelpGUI_ID;
		preTag=GUIConst.MainGUI_ID;
		// Finds the camera that renders this object's layer; every screen switch reuses the same
		// lookup.
		Camera cam=NGUITools.FindCameraForLayer(gameObject.layer);

		// Only this screen's layer gets input. The culling mask also keeps the NGUI layer
		// (Gid.c_OPEN_UI) visible.
		cam.GetComponent<UICamera>().eventReceiverMask=1<<GUIConst.HelpGUI_Lay;
		cam.cullingMask=(1<<GUIConst.HelpGUI_Lay)+dravavex.Gid.c_OPEN_UI;
		Transform child=transform.FindChild("HelpGUI");
		if (child!=null){
			child.gameObject.SetActive(true);
			Transform his=child.FindChild("Scroll Bar");
			if (his!=null){
				// Each opening scrolls the help list back to the start.
				his.GetComponent<UIScrollBar>().value=0.0f;
			}
			if (nClickHelpBtn>9) {
				his=child.FindChild("Scroll View/Grid/Item2");
				if (his!=null)
				{
					his.FindChild("T1").gameObject.SetActive(false);
					his.FindChild("T2").gameObject.SetActive(true);
				}
			}
		}
	}
	
	public void OnMSt(){
		CloseUI(curTag);
		SwitchToSetGUI();
	}

	private void SwitchToSetGUI(){
		escapeEnabled=true;
		curTag=GUIConst.SetGUI_ID;
		preTag=GUIConst.MainGUI_ID;
		Camera cam=NGUITools.FindCameraForLayer(gameObject.layer);

		// Same masking as the help screen: layer 13 gives 1<<13 = 8192.
		cam.GetComponent<UICamera>().eventReceiverMask=1<<GUIConst.SetGUI_Lay;
		cam.cullingMask=(1<<GUIConst.SetGUI_Lay)+dravavex.Gid.c_OPEN_UI;
		transform.FindChild("SetGUI").gameObject.SetActive(true);
		GD tmpGD=GameObject.FindWithTag("GD").GetComponent<GD>();
		UISprite weaponSprite=transform.FindChild("SetGUI/Window/Weapon/WeaponSprite").GetComponent<UISprite>();
		// nowSwordIndex picks both the sprite name from Gid.strW and the number shown below.
		weaponSprite.spriteName=dravavex.Gid.strW[tmpGD.nowSwordIndex];
		UILabel weaponId=transform.FindChild("SetGUI/Window/Weapon/ID").GetComponent<UILabel>();
		// Shows the selected weapon as a one-based position out of weaponKinds, for example index 0 of 5
		// reads 1/5.
		weaponId.text=(tmpGD.nowSwordIndex+1).ToString()+'/'+(tmpGD.weaponKinds).ToString();				
		UISlider volumeSlider=transform.FindChild("SetGUI/Window/Volume/Horizontal Slider").GetComponent<UISlider>();
		volumeSlider.value=tmpGD.gameVolume;				
	}	

	public void OnMore(){
	}
	public void OnDgO(){
		switch (curDialogTag){
		// OK on DialogA goes back to the screen under the dialog; R, B and H all call GD.Exit.
		case(GUIConst.DialogA_ID): OnBUI(); break;
		case(GUIConst.DialogR_ID):
			GameObject.FindWithTag("GD").GetComponent<GD>().Exit();
			break;
		case(GUIConst.DialogB_ID):
		case(GUIConst.DialogH_ID):
			GameObject.FindWithTag("GD").GetComponent<GD>().Exit();
			break;
		default: break;
		}
	}

	#endregion
	
	#region Constant.

	/// <summary>
	///  Constant for the value in tag.
	/// </summary>
	private static class GUIConst {
		public const	byte	MainGUI_ID=0x02;
		public const	byte	HelpGUI_ID=0x03;
		public const	byte	SetGUI_ID=0x04;
		public const	byte	PassGUI_ID=0x05;
		public const	byte	FailGUI_ID=0x06;
		public const	byte	DialogGUI_ID=0x08;
		public const	byte	MainEsc_ID=0x09;
		/// <summary>
		/// Dialog kinds for curDialogTag; SwDg returns early on 0, so each kind must be at least 1.
		/// </summary>
		public const	byte	DialogA_ID=0x03;
		public const	byte	DialogR_ID=0x04;
		public const	byte	DialogB_ID=0x01;
		public const	byte	DialogH_ID=0x02;

		/// <summary>
		/// Layer numbers that the SwitchTo methods and SwDg turn into masks with 1&lt;&lt;layer;
		/// MainGUI_Lay 11 gives 2048.
		/// </summary>
		public const int	MainGUI_Lay=11;
		public const int	HelpGUI_Lay=12;
		public const int	SetGUI_Lay=13;
		public const int	PassGUI_Lay=16;
		public const int	FailGUI_Lay=17;
		public const int	DialogGUI_Lay=15;
	}
	
	#endregion

	#region All member.
	/// <summary>
	/// escapeEnabled turns Escape handling on or off; some dialogs switch it off so they cannot be
	/// backed out of with Escape.
	/// </summary>
	private bool escapeEnabled;
	/// <summary>
	/// Screen that OnBUI reopens; on the main screen it is MainEsc_ID, which routes to the DialogH
	/// dialog, whose OnDgO calls GD.Exit.
	/// </summary>
	private byte preTag;
	/// <summary>
	/// Screen shown now; CloseUI hides it before the next switch.
	/// </summary>
	private byte curTag;
	/// <summary>
	/// Dialog kind SwDg last showed, 0 until then; read by OnDgO and SelectUI.
	/// </summary>
	private byte curDialogTag;
	private byte nClickHelpBtn;
	#endregion

	#region Methods.
	private void Initialize(){
		curDialogTag=0x00;
		curTag=0x00;
		preTag=0x00;
		nClickHelpBtn=0x00;
		Mg tMsg=GameObject.FindWithTag("Mg").GetComponent<Mg>();
		tMsg.isQGQ=false;
		GD tmpGD=GameObject.FindWithTag("GD").GetComponent<GD>();
		// A set isContinue shows the pass or fail screen and schedules Ucbn in 4 seconds; both
		// flags are cleared so a later Initialize shows the main screen.
		if (tmpGD.isContinue)
		{
			Invoke("Ucbn",4.0f);
			// isPass being true leads to the win screen, and false to the loss screen.
			if (tmpGD.isPass){
				SwitchToPassGUI();
			}
			else{
				SwitchToFailGUI();
			}
			tmpGD.isContinue=false;
			tmpGD.isPass=false;
		}
		else {
			SwitchToMainGUI();
		}
		// Restarts the music from bgm1 at the saved volume, whichever screen is shown.
		tmpGD.ads.Stop();
		tmpGD.ads.clip = tmpGD.bgm1;
		tmpGD.ads.volume = tmpGD.gameVolume;
		tmpGD.ads.Play();
	}

	private void QuitFromGUI(){
		// escapeEnabled is false only while DialogR or DialogB is up, so Escape can't back out of
		// those.
		if (escapeEnabled && Input.GetKeyDown(KeyCode.Escape)){
			OnBUI();
		}
	}
	
	private void SwitchToMainGUI(){
		/// Switch to Main GUI.
		escapeEnabled=true;
		curTag=GUIConst.MainGUI_ID;
		preTag=GUIConst.MainEsc_ID;
		Camera cam=NGUITools.FindCameraForLayer(gameObject.layer);

		cam.GetComponent<UICamera>().eventReceiverMask=1<<GUIConst.MainGUI_Lay;
		cam.cullingMask=(1<<GUIConst.MainGUI_Lay)+dravavex.Gid.c_OPEN_UI;
		transform.FindChild("MainGUI").gameObject.SetActive(true);
	}

	private void SwitchToPassGUI(){
		/// Switch to Pass GUI.
		escapeEnabled=true;
		curTag=GUIConst.PassGUI_ID;
		preTag=GUIConst.MainGUI_ID;
		Camera cam=NGUITools.FindCameraForLayer(gameObject.layer);

		cam.GetComponent<UICamera>().eventReceiverMask=1<<GUIConst.PassGUI_Lay;
		cam.cullingMask=(1<<GUIConst.PassGUI_Lay)+dravavex.Gid.c_OPEN_UI;
		transform.FindChild("PassGUI").gameObject.SetActive(true);
	}

	private void SwitchToFailGUI(){
		/// Switch to Fail GUI.
		escapeEnabled=true;
		curTag=GUIConst.FailGUI_ID;
		preTag=GUIConst.MainGUI_ID;
		Camera cam=NGUITools.FindCameraForLayer(gameObject.layer);

		cam.GetComponent<UICamera>().eventReceiverMask=1<<GUIConst.FailGUI_Lay;
		cam.cullingMask=(1<<GUIConst.FailGUI_Lay)+dravavex.Gid.c_OPEN_UI;
		transform.FindChild("FailGUI").gameObject.SetActive(true);
		// After 4 seconds ActivityFail swaps Text1 for the choice buttons, but only if the fail
		// screen is still up.
		Invoke("ActivityFail",4);
	}

	private void ActivityFail(){
		Transform tmp=transform.FindChild("FailGUI");
		if (tmp.gameObject.activeInHierarchy)
		{
			tmp.FindChild("Window/Text1").gameObject.SetActive(false);
			tmp.FindChild("Window/AnewGame").gameObject.SetActive(true);
			tmp.FindChild("Window/ContinueGame").gameObject.SetActive(true);
			tmp.FindChild("Window/Close").gameObject.SetActive(true);
		}
	}

	
	public void OnNtLl(){
		Application.LoadLevel("Game");
	}
	public void OnCGe(){
		Application.LoadLevel("Game");
	}
	
	public void OnAGe(){
		GD tmpGD=GameObject.FindWithTag("GD").GetComponent<GD>();
		// Sets initForceDirection to 60 and saves before reloading the Game scene.
		tmpGD.initForceDirection=60;
		tmpGD.StorageInfo();
		Application.LoadLevel("Game");
	}
	#endregion
	#region Functions.
	public void SwDg(byte err){
		/// Switch to Dialog GUI.
		if (err<1) return;
		CloseUI(curTag);
		// The screen under the dialog becomes the back target, so OnBUI from a dialog returns to
		// it.
		preTag=curTag;
		curTag=GUIConst.DialogGUI_ID;
		Camera cam=NGUITools.FindCameraForLayer(gameObject.layer);

		cam.GetComponent<UICamera>().eventReceiverMask=1<<GUIConst.DialogGUI_Lay;
		cam.cullingMask=(1<<GUIConst.DialogGUI_Lay)+dravavex.Gid.c_OPEN_UI;
		Transform child=transform.FindChild("DialogGUI");
		if (child!=null){
			child.gameObject.SetActive(true);
		}
		// Dialog texts T1 to T3 and the Close button sit under Window.
		child=child.FindChild("Window");		
		curDialogTag=err;
		GD tmpGD=GameObject.FindWithTag("GD").GetComponent<GD>();
		switch(curDialogTag){
		case(GUIConst.DialogA_ID):
			escapeEnabled=true;
			// Hides whichever text the last dialog showed before showing this one's; DialogIndex
			// records which text is visible.
			child.FindChild("T"+tmpGD.DialogIndex.ToString()).gameObject.SetActive(false);
			tmpGD.DialogIndex=1;
			child.FindChild("T1").gameObject.SetActive(true);
			child.FindChild("Close").gameObject.SetActive(true);
			break;
		case(GUIConst.DialogR_ID):
			// R and B hide Close and turn Escape off, unlike A and H.
			escapeEnabled=false;
			child.FindChild("T"+tmpGD.DialogIndex.ToString()).gameObject.SetActive(false);
			tmpGD.DialogIndex=1;
			child.FindChild("T1").gameObject.SetActive(true);
			child.FindChild("Close").gameObject.SetActive(false);
			break;
		case(GUIConst.DialogB_ID):
			escapeEnabled=false;
			child.FindChild("T"+tmpGD.DialogIndex.ToString()).gameObject.SetActive(false);
			tmpGD.DialogIndex=2;
			child.FindChild("T2").gameObject.SetActive(true);
			child.FindChild("Close").gameObject.SetActive(false);
			break;
		case(GUIConst.DialogH_ID):
			escapeEnabled=true;
			child.FindChild("T"+tmpGD.DialogIndex.ToString()).gameObject.SetActive(false);
			tmpGD.DialogIndex=3;
			child.FindChild("T3").gameObject.SetActive(true);
			child.FindChild("Close").gameObject.SetActive(true);
			break;
		default: break;
		}
	}
	#endregion
}
