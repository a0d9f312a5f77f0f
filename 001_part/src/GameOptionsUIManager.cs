/*
 * Runs the options popup, which has three tabs: common, controls and sound. It loads values from
 * GameSettings, AuthConnector and DataManager into NGUI widgets and writes the user's edits back.
 * OnEnable subscribes to shop, popup and back-key events, and RemoveDelegate removes those
 * subscriptions again. The enableClick flag gates most buttons, so a new action is ignored while a
 * popup, the shop or a server request is still pending. Closing runs SaveLocalValue, which saves
 * settings and derives currentLanguage from the language toggles. A language-change request is
 * sent only when that code differs from AuthConnector.languageCode.
 */
using UnityEngine;
using System.Collections;
using tellalix.protocol;

public class GameOptionsUIManager : MonoBehaviour {
	public UILabel labelPlayerID;
	public UILabel labelNickname;
	public UISlider bgmSlider;
	public UISlider soundSlider;
	public UISlider sensitivitySlider;
	public UILabel m_lbSensitivityValue;
	/// <summary>
	/// The index order of these toggles is tied to language codes in two places, OnCommonlTab and
	/// SaveLocalValue, and both tables must list the codes in the same order.
	/// </summary>
	public UIToggle[] toggleLanguage;
	public UISprite spriteLeave;
	public UIToggle togglePush;
	public GameObject googleObj;
	public UILabel labelGoogle;
	public UIToggle toggleTop;
	public UIToggle toggleBehind;
	public UIToggle toggleFlip;
	public UIToggle toggleMPH;

	/// <summary>
	/// Color takes components from 0 to 1, so this is (1, about 0.737, 0). This orange marks the
	/// arrow the user can still press, and gray marks the arrow that does nothing in the current
	/// mode.
	/// </summary>
	private Color orange = new Color(255f/255f, 188f/255f, 0f/255f, 1f);

	public Transform trQuestion;
	public Transform trPush;
	public Transform trToggleBgmMute;
	public Transform trToggleSoundMute;
	public Transform trCommon;
	public Transform trControls;
	public Transform trSound;
	public Transform trControlNext;
	public Transform trControlPre;
	public UIToggle toggleControl;
	public UIToggle toggleCommon;
	public UIToggle toggleSound;
	public Transform trTopWheelControl;
	public Transform trTopArrowControl;
	public Transform trTopSliderControl;
	public Transform trControlMode;

	public UITexture m_txViewBackSample;
	public UITexture m_txViewTopSample;

	/// <summary>
	/// Static, so the cached reference is shared by every instance and is filled only once, in
	/// OnEnable, from the "Panel-Shop" object.
	/// </summary>
	private static ShopUIManager shopUIManager = null;

	/// <summary>
	/// Raised after the server confirms a nickname change.
	/// </summary>
	public delegate void ChangePlayerInfo();
	public event ChangePlayerInfo changePlayerInfo;
	
	/// <summary>
	/// Raised as the last step of ChangeCloseButton, after the popup has been hidden.
	/// </summary>
	public delegate void CloseGameOptionPopup();
	public event CloseGameOptionPopup closeGameOptionPopup;

	private int curLanguage;

	private UILocalize localWarning;
	
	/// <summary>
	/// Static cache, filled in Awake from the "Panel-Popup" object the first time any instance
	/// wakes.
	/// </summary>
	private static PopupUIManager popupUIManager;

	/// <summary>
	/// Set by SaveLocalValue from the selected language toggle, compared in ChangeCloseButton and
	/// sent by RequestChangeLanguage.
	/// </summary>
	private int currentLanguage;

	private bool pushEnable = false;

	/// <summary>
	/// Starts false and is set true in OnEnable. An action clears it when it starts, and a popup
	/// callback, the shop close callback or a network answer sets it again.
	/// </summary>
	private bool enableClick = false;

	private bool mIsFBprocess = false;

	/// <summary>
	/// Becomes true only once the controls tab has been shown. SaveLocalValue copies the flip and
	/// MPH toggles into GameSettings only after that, so toggles that were never loaded from
	/// settings do not overwrite them.
	/// </summary>
	private bool controlChange = false;
	
	void Awake(){
		// GameObject.Find runs on every Awake, even when the static reference is already cached.
		// It returns only active objects, so the panel must be active at this point.
		UIPanel myPanelPopup = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		if(popupUIManager == null){
			popupUIManager= myPanelPopup.GetComponent<PopupUIManager>();
		}
	}
	
	System.Text.RegularExpressions.Regex rx;
	
	void Start(){
		// NGUI calls NameValidate for each typed character, and returning '\0' drops that
		// character. rx is assigned on the next line, before any typing can happen.
		inputNickName.onValidate = NameValidate;
		// The pattern is a single character class repeated with * and anchored at both ends. When
		// it is tested on a one-character string, it matches only if that character is in the
		// class.
		rx = new System.Text.RegularExpressions.Regex(@"^[0-9a-zA-Zᄀ-ᇸㄱ-ㆍ가-힣一-龥Ａ-Ｚａ-ｚｦ-ﾝぁ-ゔァ-ヴー々〆〤ÁÉÍÓÚ-áéíóúÑàâçéèêëîïôûùüÿñæœ\s]*$");
	}
	
	/// <summary>
	/// A character passes two filters in turn. First it must be a letter, digit, whitespace,
	/// punctuation, '$' or '^'. Then it must match rx. For example, '!' passes the first test as
	/// punctuation but is not in the regex class, so it is rejected.
	/// </summary>
	public char NameValidate(string text, int charIndex, char ch){
		if(char.IsLetterOrDigit(ch) || char.IsWhiteSpace(ch) || char.IsPunctuation(ch) || 
			ch.Equals('$') || ch.Equals('^')){
			if(rx.IsMatch(ch.ToString())){
				return ch;
			}else{
				return '\0';
			}
		}else{
			return '\0';
		}
	}

	/// <summary>
	/// Subscriptions are added each time the object is enabled. RemoveDelegate, called on close,
	/// unregister success and destroy, takes them off again.
	/// </summary>
	void OnEnable(){
		UIPanel myPanelShop = GameObject.Find("Panel-Shop").GetComponent<UIPanel>();
		if(shopUIManager == null){
			shopUIManager = myPanelShop.GetComponent<ShopUIManager>();
		}
		shopUIManager.shopCloseButtnClicked += new ShopUIManager.ShopCloseButtnClicked(ShopCloseButtonClicked);

		popupUIManager.pushSinglePopupBtn += new PopupUIManager.PushSinglePopupBtn(PushSinglePopupBtn);
		popupUIManager.pushChoosePopupLeftBtn += new PopupUIManager.PushChoosePopupLeftBtn(PushChoosePopupLeftBtn);
		popupUIManager.pushChoosePopupRightBtn += new PopupUIManager.PushChoosePopupRightBtn(PushChoosePopupRightBtn);
		popupUIManager.pushPopupCloseBtn += new PopupUIManager.PushPopupCloseBtn(PushPopupCloseBtn);
		
		// Enabling reopens the click gate, which ChangeCloseButton left closed.
		enableClick = true;

		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;

		// The inner panel is turned back on here because CloseOption and ChangeCloseButton switch
		// it off when closing.
		transform.Find("Panel-Options").gameObject.SetActive(true);

		// The button label follows the current sign-in state, and Update keeps refreshing it every
		// frame while the popup is active.
		bool isGoogle = CylarixHubPlugin.IsConnectGooglePlayGames();
		if(isGoogle){
			labelGoogle.text = Localization.Localize("MAIN_BTN_LOGOUT");
		}else{
			labelGoogle.text = Localization.Localize("MAIN_BTN_LOGIN");
		}
		googleObj.SetActive(true);
	}

	/// <summary>
	/// A back key press is ignored while the gate is closed or the shop is open. An open nickname
	/// popup is closed first, and only otherwise does the whole options popup close.
	/// </summary>
	void BackEvent () {
		if(!enableClick)
			return;

		if(shopUIManager.isOpenShop){
			return;
		}

		if (panelNickName.activeInHierarchy)
		{
			CloseNicknamePopup();
			return;
		}

		OnClose();
	}

	public void ShopCloseButtonClicked(){
		enableClick = true;
	}

	/// <summary>
	/// For INSUFFICIENT_GEM the gate stays closed, because ChangeNickName closed it, and the
	/// nickname panel is hidden before the shop opens. The gate reopens when the shop's close event
	/// reaches ShopCloseButtonClicked. Every other popup type reopens it directly.
	/// </summary>
	public void PushSinglePopupBtn(int popupType) {
		if(popupType == (int)PopupUIManager.POPUP_TYPE.UNREGISTER){
			enableClick = true;
		}
		// 인앱결제 부족팝업 샵 열기
		else if (popupType == (int)PopupUIManager.POPUP_TYPE.INSUFFICIENT_GEM)
		{
			panelNickName.SetActive(false);
			shopUIManager.OpenTrophyShop();
		}
		else
		{
			enableClick = true;
		}
	}

	/// <summary>
	/// This is the cancel side of the unregister confirmation, so only the gate is reopened.
	/// </summary>
	public void PushChoosePopupLeftBtn(int popupType) {
		enableClick = true;
	}

	/// <summary>
	/// Confirming the unregister popup starts the request, and the gate stays closed until
	/// StartUnregister's callback runs.
	/// </summary>
	public void PushChoosePopupRightBtn(int popupType) {
		if(popupType == (int)PopupUIManager.POPUP_TYPE.UNREGISTER){
			StartUnregister();
		}
	}

	public void PushPopupCloseBtn(int popupType) {
		enableClick = true;
	}

	/// <summary>
	/// The slider value goes into one of four GameSettings fields, chosen by the view toggle and
	/// the control mode. For example, top view with ARROW writes TopArrowSensitivity. With any
	/// other mode nothing is stored, but the label is still refreshed.
	/// </summary>
	public void OnSensitivityChange() {
		if(toggleTop.value)
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.TopWheelSensitivity = sensitivitySlider.value;
			}//end if
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.TopArrowSensitivity = sensitivitySlider.value;
			}//end else if
		}//end if
		else
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.BehindArrowSensitivity = sensitivitySlider.value;
			}//end if
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.BehindWheelSensitivity = sensitivitySlider.value;
			}//end else if
		}//end else

		// F3 shows three decimals, so 0.5 displays as "0.500".
		m_lbSensitivityValue.text = string.Format("{0:F3}", sensitivitySlider.value);
		
	}

	/// <summary>
	/// Moves only from WHEEL to ARROW. If the mode is already something else, it returns early and
	/// the slider and label stay unchanged. Both view branches switch the same panels and arrow
	/// colours; they differ only in which stored sensitivity is loaded into the slider.
	/// </summary>
	public void OnControlNext()
	{
		if(toggleTop.value)
		{		
			if( GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.controlMode = GameSettings.ControlMode.ARROW;
				trControlPre.Find ("Arrow").GetComponent<UISprite>().color = orange;
				trControlNext.Find ("Arrow").GetComponent<UISprite>().color = Color.gray;

				trTopWheelControl.gameObject.SetActive(false);
				trTopArrowControl.gameObject.SetActive(true);
				trTopSliderControl.gameObject.SetActive(false);
			}//end if
			else
				return;
			
			// The mode was just set to ARROW, so this check always holds here and the slider takes
			// the top-view arrow sensitivity.
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				sensitivitySlider.value = GameSettings.instance.TopArrowSensitivity;
			}//end if
		}
		else 
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				GameSettings.instance.controlMode = GameSettings.ControlMode.ARROW;
				trControlPre.Find ("Arrow").GetComponent<UISprite>().color = orange;
				trControlNext.Find ("Arrow").GetComponent<UISprite>().color = Color.gray;
				
				trTopWheelControl.gameObject.SetActive(false);
				trTopArrowControl.gameObject.SetActive(true);
				trTopSliderControl.gameObject.SetActive(false);
			}//end if
			else
				return;
			
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				sensitivitySlider.value = GameSettings.instance.BehindArrowSensitivity;
			}//end if
		}//end else
		m_lbSensitivityValue.text = string.Format("{0:F3}", sensitivitySlider.value);
	}
	
	/// <summary>
	/// Mirror of OnControlNext: it moves only from ARROW to WHEEL, then loads the wheel sensitivity
	/// for the current view. In WHEEL mode it returns at once.
	/// </summary>
	public void OnControlPre()
	{
		if(toggleTop.value)
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
				return;
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.controlMode = GameSettings.ControlMode.WHEEL;
				trControlPre.Find ("Arrow").GetComponent<UISprite>().color = Color.gray;
				trControlNext.Find ("Arrow").GetComponent<UISprite>().color = orange;
				
				trTopWheelControl.gameObject.SetActive(true);
				trTopArrowControl.gameObject.SetActive(false);
				trTopSliderControl.gameObject.SetActive(false);
			}//end if
			else
				return;
			
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				sensitivitySlider.value = GameSettings.instance.TopWheelSensitivity;
			}//end if
		}
		else
		{
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
				return;
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				GameSettings.instance.controlMode = GameSettings.ControlMode.WHEEL;
				trControlPre.Find ("Arrow").GetComponent<UISprite>().color = Color.gray;
				trControlNext.Find ("Arrow").GetComponent<UISprite>().color = orange;
				
				trTopWheelControl.gameObject.SetActive(true);
				trTopArrowControl.gameObject.SetActive(false);
				trTopSliderControl.gameObject.SetActive(false);
			}//end if
			else
				return;
			
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				sensitivitySlider.value = GameSettings.instance.BehindWheelSensitivity;
			}//end if
		}//end else
		m_lbSensitivityValue.text = string.Format("{0:F3}", sensitivitySlider.value);
	}
	
	/// <summary>
	/// Does anything only when the top toggle is on, so the call made as a toggle switches off
	/// changes nothing. It switches the sample image and viewMode, then reloads the sensitivity and
	/// arrow colours for the current control mode.
	/// </summary>
	public void OnCamearaTop()
	{
		if(toggleTop.value)
		{
			m_txViewTopSample.gameObject.SetActive(true);
			m_txViewBackSample.gameObject.SetActive(false);

			GameSettings.instance.viewMode = GameSettings.ViewMode.TOP_VIEW;

			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				trTopWheelControl.gameObject.SetActive(true);
				trTopArrowControl.gameObject.SetActive(false);
				trTopSliderControl.gameObject.SetActive(false);
				
				sensitivitySlider.value = GameSettings.instance.TopWheelSensitivity;
				trControlPre.Find ("Arrow").GetComponent<UISprite>().color = Color.gray;
				trControlNext.Find ("Arrow").GetComponent<UISprite>().color = orange;
			}//end if
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				trTopWheelControl.gameObject.SetActive(false);
				trTopArrowControl.gameObject.SetActive(true);
				trTopSliderControl.gameObject.SetActive(false);

				sensitivitySlider.value = GameSettings.instance.TopArrowSensitivity;
				trControlPre.Find ("Arrow").GetComponent<UISprite>().color = orange;
				trControlNext.Find ("Arrow").GetComponent<UISprite>().color = Color.gray;
			}//end if
			// The control-mode row is shown whatever the mode is. If controlMode is neither WHEEL
			// nor ARROW, the slider keeps its previous value.
			trControlMode.gameObject.SetActive(true);
			
			m_lbSensitivityValue.text = string.Format("{0:F3}", sensitivitySlider.value);
		}//end if
	}
	
	/// <summary>
	/// Same flow as OnCameara Top but for the behind view. It reloads the Behind* sensitivity
	/// fields while reusing the same trTop* control panels.
	/// </summary>
	public void OnCamearaBehind()
	{
		if(toggleBehind.value)
		{
			m_txViewTopSample.gameObject.SetActive(false);
			m_txViewBackSample.gameObject.SetActive(true);

			GameSettings.instance.viewMode = GameSettings.ViewMode.BEHIND_VIEW;
			
			if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
			{
				trTopWheelControl.gameObject.SetActive(true);
				trTopArrowControl.gameObject.SetActive(false);
				trTopSliderControl.gameObject.SetActive(false);
				
				sensitivitySlider.value = GameSettings.instance.BehindWheelSensitivity;
				trControlPre.Find ("Arrow").GetComponent<UISprite>().color = Color.gray;
				trControlNext.Find ("Arrow").GetComponent<UISprite>().color = orange;
			}//end if
			else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
			{
				trTopWheelControl.gameObject.SetActive(false);
				trTopArrowControl.gameObject.SetActive(true);
				trTopSliderControl.gameObject.SetActive(false);
				
				sensitivitySlider.value = GameSettings.instance.BehindArrowSensitivity;
				trControlPre.Find ("Arrow").GetComponent<UISprite>().color = orange;
				trControlNext.Find ("Arrow").GetComponent<UISprite>().color = Color.gray;
			}//end if
			trControlMode.gameObject.SetActive(true);
			
			m_lbSensitivityValue.text = string.Format("{0:F3}", sensitivitySlider.value);
		}//end if
	}
	
	/// <summary>
	/// Drops the subscriptions to the shared static managers, so they do not keep calling a
	/// destroyed component.
	/// </summary>
	void OnDestroy() {
		RemoveDelegate();
	}
	
	/// <summary>
	/// Acts only when the tab is switched on. The nickname text is set before RefreshIconPosition
	/// because that method places the button using the label's width.
	/// </summary>
	public void OnCommonlTab(){
		if ( toggleCommon.value == true ){
			trCommon.gameObject.SetActive(true);
			trControls.gameObject.SetActive(false);
			trSound.gameObject.SetActive(false);
			
			string playerID = AuthConnector.playerID.ToString();
			labelPlayerID.text = playerID;
			labelNickname.text = DataManager.instance.playerNickName;

			RefreshIconPosition();
			
			// Maps the stored language code to a toggle index in the same order as the switch in
			// SaveLocalValue. A code not listed here leaves all toggles as they were.
			if(AuthConnector.languageCode == 15302){
				toggleLanguage[0].value = true;
			}else if(AuthConnector.languageCode == 15304){
				toggleLanguage[1].value = true;
			}else if(AuthConnector.languageCode == 15303){
				toggleLanguage[2].value = true;
			}else if (AuthConnector.languageCode == 15301){
				toggleLanguage[3].value = true;
			}else if (AuthConnector.languageCode == 15305){
				toggleLanguage[4].value = true;
			}else if (AuthConnector.languageCode == 15306){
				toggleLanguage[5].value = true;
			}else if (AuthConnector.languageCode == 15307){
				toggleLanguage[6].value = true;
			}else if (AuthConnector.languageCode == 15308){
				toggleLanguage[7].value = true;
			}else if (AuthConnector.languageCode == 15309){
				toggleLanguage[8].value = true;
			}

			// The push toggle is read from the plugin here and written back by SaveLocalValue when
			// the popup closes.
			pushEnable = CylarixHubPlugin.IsAndroidPushEnabled();
			
			if(pushEnable){
				togglePush.value = true;
			}else{
				togglePush.value = false;
			}
			
			trPush.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Music volume is saved and applied to a live BGM player at once. The mute toggle then follows
	/// the slider: a value of 0 turns mute on, and any value above 0 turns it off.
	/// </summary>
	public void OnBGMVolumeChange(){
		
		GameSettings.instance.user_settings_MusicVolume = bgmSlider.value;
		GameSettings.instance.SavePrefs();
		
		GameObject BGMPlayer = GameObject.Find("BGMPlayer");
		if (BGMPlayer != null)
		{
			BGMPlayer.GetComponent<UIBGMPlayer>().ChangeVolume();
		}
		
		if(bgmSlider.value == 0f){
			if(trToggleBgmMute.GetComponent<UIToggle>().value == false){
				trToggleBgmMute.GetComponent<UIToggle>().value = true;
			}
		}else if(bgmSlider.value > 0f){
			if(trToggleBgmMute.GetComponent<UIToggle>().value == true){
				trToggleBgmMute.GetComponent<UIToggle>().value = false;
			}
		}
		
	}
	
	/// <summary>
	/// Keeps the mute toggle in step with the slider like the music version. The volume is not
	/// saved here; SaveLocalValue saves it when the popup closes.
	/// </summary>
	public void OnSoundVolumeChange(){
		if(soundSlider.value == 0f){
			if(trToggleSoundMute.GetComponent<UIToggle>().value == false){
				trToggleSoundMute.GetComponent<UIToggle>().value = true;
			}
		}else if(soundSlider.value > 0f){
			if(trToggleSoundMute.GetComponent<UIToggle>().value == true){
				trToggleSoundMute.GetComponent<UIToggle>().value = false;
			}
		}
		
		GameSettings.instance.user_settings_SoundVolume = soundSlider.value;
	}
	
	/// <summary>
	/// Fills the sliders from settings. The mute toggles are only switched on here, never off, so
	/// an unmuted setting leaves a toggle in whatever state it had.
	/// </summary>
	public void OnSoundTab(){
		if ( toggleSound.value == true ){
			trCommon.gameObject.SetActive(false);
			trControls.gameObject.SetActive(false);
			trSound.gameObject.SetActive(true);
			
			bgmSlider.value = GameSettings.instance.user_settings_MusicVolume;
			soundSlider.value = GameSettings.instance.user_settings_SoundVolume;
			
			if(GameSettings.instance.bgmMute){
				trToggleBgmMute.GetComponent<UIToggle>().value = true;
			}
			
			if(GameSettings.instance.soundMute){
				trToggleSoundMute.GetComponent<UIToggle>().value = true;
			}
			
			//캠프 진입 시 사운드 볼륨 무한 저장버그에 의해 중간 저장했던 값이 최초 진입값으로 적용되기 때문에 해당 부분 별도 작업(bgmMute는 라디오 버튼이라 무관)
			Invoke("SetOnChange", 0.3f);
		}
	}
	
	//캠프 진입 시 사운드 볼륨 무한 저장버그에 의해 중간 저장했던 값이 최초 진입값으로 적용되기 때문에 해당 부분 별도 작업
	private void SetOnChange(){
		// The handlers are attached only after the delay, so the slider values set in OnSoundTab
		// reach the sliders before OnBGMVolumeChange and OnSoundVolumeChange are listening.
		EventDelegate.Add(bgmSlider.onChange, new EventDelegate.Callback(OnBGMVolumeChange));
		EventDelegate.Add(soundSlider.onChange, new EventDelegate.Callback(OnSoundVolumeChange));
	}
	
	
	/// <summary>
	/// The music mute flag is saved and applied to the BGM player at once. The sound mute below
	/// only sets its flag, which is saved on close.
	/// </summary>
	public void OnBGMMute(){
		if(trToggleBgmMute.GetComponent<UIToggle>().value == true){
			GameSettings.instance.bgmMute = true;
		}else if(trToggleBgmMute.GetComponent<UIToggle>().value == false){
			GameSettings.instance.bgmMute = false;
		}
		GameSettings.instance.SavePrefs();
		
		GameObject BGMPlayer = GameObject.Find("BGMPlayer");
		if (BGMPlayer != null)
		{
			BGMPlayer.GetComponent<UIBGMPlayer>().ChangeVolume();
		}
	}
	
	public void OnSoundMute(){
		if(trToggleSoundMute.GetComponent<UIToggle>().value == true){
			GameSettings.instance.soundMute = true;
		}else if(trToggleSoundMute.GetComponent<UIToggle>().value == false){
			GameSettings.instance.soundMute = false;
		}
	}

	/// <summary>
	/// Sends currentLanguage to the server. Only a result of 1 changes anything: the code in the
	/// answer is then stored in AuthConnector, mapped to a plugin locale string ("en" for any
	/// unlisted code), and the game and notification UI are refreshed. Any other result is ignored.
	/// </summary>
	private void RequestChangeLanguage () {
		tellalix.protocol.player_request_info msgRequestInfo = new tellalix.protocol.player_request_info();
		NetSender<gc_ls_player_language_set_req, gc_ls_player_language_set_ans> sender = new NetSender<gc_ls_player_language_set_req, gc_ls_player_language_set_ans> ();
		
		sender.GetReq ().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		msgRequestInfo.SetPropTable (121, currentLanguage);
		sender.GetReq ().SetRequestInfo(msgRequestInfo);
		sender.GetReq().GetRequestInfo().SetPropTable(5, 1);
		
		// This callback can run after ChangeCloseButton has already hidden this object.
		sender.Send ((tellalix.protocol.gc_ls_player_language_set_ans ans) => {
			int result = ans.GetResult();
			if( result == 1 ){
				AuthConnector.languageCode = ans.GetAnswerInfo ().GetPropTable (121);
				if( AuthConnector.languageCode == 15303 ){
					CylarixHubPlugin.SetLanguage("ja");
				}else if( AuthConnector.languageCode == 15302 ){
					CylarixHubPlugin.SetLanguage("ko");
				}else if( AuthConnector.languageCode == 15305 ){
					CylarixHubPlugin.SetLanguage("fr");
				}else if( AuthConnector.languageCode == 15306 ){
					CylarixHubPlugin.SetLanguage("de");
				}else if( AuthConnector.languageCode == 15307 ){
					CylarixHubPlugin.SetLanguage("it");
				}else if( AuthConnector.languageCode == 15308 ){
					CylarixHubPlugin.SetLanguage("es");
				}else if( AuthConnector.languageCode == 15304 ){
					CylarixHubPlugin.SetLanguage("zh-rcn");
				}else if( AuthConnector.languageCode == 15309 ){
					CylarixHubPlugin.SetLanguage("zh-ttw");
				}else{
					CylarixHubPlugin.SetLanguage("en");
				}
				GameManager.instance.ChangeLanguage();


				transform.parent.Find("Main(Clone)").GetComponent<UIMain>().DisplayLeaueTooltip();
				GameObject.Find ("Panel-RealTimeNotification").GetComponent<UIRealTimeNotificationManager>().HideRealTimeNotification();
				GameObject.Find ("Panel-RealTimeNotification").GetComponent<UIRealTimeNotificationManager>().ShowRealTimeNotification();
			}
		});
	}//end function RequestChangeLanguage
	
	/// <summary>
	/// Loads the saved view, mode, sensitivity, flip and MPH values into the controls tab. It then
	/// sets controlChange, which lets SaveLocalValue write flip and MPH back.
	/// </summary>
	public void OnControlTab(){
		if ( toggleControl.value == true ){
			trCommon.gameObject.SetActive(false);
			trControls.gameObject.SetActive(true);
			trSound.gameObject.SetActive(false);
			
			if(GameSettings.instance.viewMode == GameSettings.ViewMode.TOP_VIEW)
			{
				toggleTop.value = true;
				if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
				{
					sensitivitySlider.value = GameSettings.instance.TopWheelSensitivity;
					
					trControlPre.Find ("Arrow").GetComponent<UISprite>().color = Color.gray;
					trControlNext.Find ("Arrow").GetComponent<UISprite>().color = orange;
					
					trTopWheelControl.gameObject.SetActive(true);
				}//end if
				else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
				{
					sensitivitySlider.value = GameSettings.instance.TopArrowSensitivity;
					
					trControlPre.Find ("Arrow").GetComponent<UISprite>().color = orange;
					trControlNext.Find ("Arrow").GetComponent<UISprite>().color = Color.gray;
					
					trTopArrowControl.gameObject.SetActive(true);
				}//end else
			}//end if
			else if(GameSettings.instance.viewMode == GameSettings.ViewMode.BEHIND_VIEW)
			{
				toggleBehind.value = true;
				if(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL)
				{
					sensitivitySlider.value = GameSettings.instance.BehindWheelSensitivity;
					
					trControlPre.Find ("Arrow").GetComponent<UISprite>().color = Color.gray;
					trControlNext.Find ("Arrow").GetComponent<UISprite>().color = orange;
					
					trTopWheelControl.gameObject.SetActive(true);
				}//end if
				else if(GameSettings.instance.controlMode == GameSettings.ControlMode.ARROW)
				{
					sensitivitySlider.value = GameSettings.instance.BehindArrowSensitivity;
					
					trControlPre.Find ("Arrow").GetComponent<UISprite>().color = orange;
					trControlNext.Find ("Arrow").GetComponent<UISprite>().color = Color.gray;
					
					trTopArrowControl.gameObject.SetActive(true);
				}//end else
			}//end else if

			// Shows the loaded sensitivity with three decimals.
			m_lbSensitivityValue.text = string.Format("{0:F3}", sensitivitySlider.value);

			if(GameSettings.instance.flip){
				toggleFlip.value = true;
			}else{
				toggleFlip.value = false;
			}

			if(GameSettings.instance.MPH){
				toggleMPH.value = true;
			}else{
				toggleMPH.value = false;
			}
			controlChange = true;
		}
	}
	
	/// <summary>
	/// Pushes the sound volume to every active sound-effect player, saves the settings, and derives
	/// currentLanguage before the popup is closed.
	/// </summary>
	private void SaveLocalValue(){	
		foreach( WrtSoundEffect.UISoundEffectPlayer soundPlayer in NGUITools.FindActive<WrtSoundEffect.UISoundEffectPlayer>()){
			soundPlayer.ChangeVolume(GameSettings.instance.GetSoundPlayVol());
		}//end foreach

		if(controlChange)
		{
			GameSettings.instance.flip = toggleFlip.value;
			GameSettings.instance.MPH = toggleMPH.value;
		}//end if
		GameSettings.instance.SavePrefs();

		// The first toggle that is on wins. If none is on, the index stays 0 and the code becomes
		// 15302. For example, only toggleLanguage[2] on gives 15303.
		int currentIndex = 0;
		
		for(int i=0;i<toggleLanguage.Length;i++){
			if(toggleLanguage[i].value == true){
				currentIndex = i;
				break;
			}
		}
		
		// An index of 9 or more has no case, so currentLanguage keeps its previous value.
		switch (currentIndex) {
		case 0:
			currentLanguage = 15302;
			break;
		case 1:
			currentLanguage = 15304;
			break;
		case 2:
			currentLanguage = 15303;
			break;
		case 3:
			currentLanguage = 15301;
			break;
		case 4:
			currentLanguage = 15305;
			break;
		case 5:
			currentLanguage = 15306;
			break;
		case 6:
			currentLanguage = 15307;
			break;
		case 7:
			currentLanguage = 15308;
			break;
		case 8:
			currentLanguage = 15309;
			break;
		}

		CylarixHubPlugin.SetAndroidPushEnabled(togglePush.value);

		// CloseOption removes the subscriptions and hides the object before ChangeCloseButton
		// carries on.
		CloseOption();
	}

	/// <summary>
	/// Polls the plugin every frame while active, so the label catches sign-in changes that happen
	/// outside this popup.
	/// </summary>
	void Update () {
		bool isGoogle = CylarixHubPlugin.IsConnectGooglePlayGames();
		if(isGoogle){
			labelGoogle.text = Localization.Localize("MAIN_BTN_LOGOUT");
		}else{
			labelGoogle.text = Localization.Localize("MAIN_BTN_LOGIN");
		}
	}

	/// <summary>
	/// When signed in, it signs out synchronously, closing and reopening the gate around the call.
	/// Otherwise it opens the login guide page, passing false when the login type is 1 and true for
	/// any other type.
	/// </summary>
	public void OnConnectGoogle()
	{
		if(!enableClick)
			return;

		bool isGoogle = CylarixHubPlugin.IsConnectGooglePlayGames();

		if(isGoogle){
			this.enableClick = false;
			CylarixHubPlugin.GooglePlayGameSignOut();
			this.enableClick = true;
		}else{
			if (CylarixHubPlugin.GetLoginType() == 1){
				WRTCylarixHubListener.instance.ShowLogInGuidePage(false);
			}else{
				WRTCylarixHubListener.instance.ShowLogInGuidePage(true);
			}
		}
	}

	/// <summary>
	/// Calling RemoveDelegate twice on the close path does no harm, because removing a handler that
	/// is not subscribed leaves a C# event unchanged.
	/// </summary>
	private void CloseOption(){
		RemoveDelegate();

		transform.Find("Panel-Options").gameObject.SetActive(false);
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Closes the gate, and the coroutine reopens it after handing the page to the system browser.
	/// </summary>
	public void OnQuestion () {
		if(!enableClick)
			return;
		this.enableClick = false;
		StartCoroutine (ChangeQuestionButton());
	}
	
	private IEnumerator ChangeQuestionButton () {
		
		string devicemodel = SystemInfo.deviceModel;
		// Each query value is URL-escaped. The device model is first Base64-encoded from UTF-8
		// bytes, and the escaping then protects the '+', '/' and '=' characters Base64 can
		// produce.
		string gameurl = "http://m.cs.support.example/FaQ?" +
			"code=" + WWW.EscapeURL("YOUR_GAME_CODE") +//게임 아이디
				"&lang=" + WWW.EscapeURL(AuthConnector.countryCode.ToLower()) + 
				"&id=" + WWW.EscapeURL(AuthConnector.playerID.ToString()) + 
				"&devicemodel=" + WWW.EscapeURL(System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(devicemodel))) + 
				"&os=" + WWW.EscapeURL(SystemInfo.operatingSystem) + 
				"&market=" + WWW.EscapeURL(AuthConnector.platformNo.ToString()) + 
				"&gameVersion=" + WWW.EscapeURL("2.1.5");
		Application.OpenURL(gameurl);
		this.enableClick = true;
		yield break;
	}
	
	/// <summary>
	/// Unsubscribes from the back key before saving, so another back press during closing is not
	/// delivered here.
	/// </summary>
	public void OnClose () {
		if(!enableClick)
			return;
		enableClick = false;

		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;

		StartCoroutine(ChangeCloseButton());
	}

	/// <summary>
	/// SaveLocalValue must run first, because it computes the currentLanguage compared next. There
	/// is no yield before the end, so the whole body runs inside the StartCoroutine call even
	/// though SaveLocalValue has already hidden the object.
	/// </summary>
	IEnumerator ChangeCloseButton () {
		SaveLocalValue();
		
		if(AuthConnector.languageCode != currentLanguage){
			enableClick = false;
			RequestChangeLanguage();
		}else{
			// When the language is unchanged, the tooltip is refreshed here. When it has changed,
			// RequestChangeLanguage's callback does this instead.
			transform.parent.Find("Main(Clone)").GetComponent<UIMain>().DisplayLeaueTooltip();
		}

		RemoveDelegate();
		
		transform.Find("Panel-Options").gameObject.SetActive(false);
		gameObject.SetActive(false);
		// Listeners are told only after the popup is hidden.
		if(closeGameOptionPopup != null){
			closeGameOptionPopup();
		}
		
		yield break;
	}

	/// <summary>
	/// Removes every subscription added in OnEnable, including the back key one.
	/// </summary>
	private void RemoveDelegate()
	{
		shopUIManager.shopCloseButtnClicked -= ShopCloseButtonClicked;

		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;

		popupUIManager.pushSinglePopupBtn -= PushSinglePopupBtn;
		popupUIManager.pushChoosePopupLeftBtn -= PushChoosePopupLeftBtn;
		popupUIManager.pushChoosePopupRightBtn -= PushChoosePopupRightBtn;
		popupUIManager.pushPopupCloseBtn -= PushPopupCloseBtn;
	}
	
	/// <summary>
	/// Opens the unregister confirmation. The answer comes back through PushChoosePopupLeftBtn
	/// (cancel) or PushChoosePopupRightBtn (confirm).
	/// </summary>
	private IEnumerator ChangeLeaveButton () {
		popupUIManager.OpenChoosePopup(Localization.Localize("POPUPTITLE_UNREGISTER"), 
		                               Localization.Localize("POPUPSTRING_UNREGISTER"),
		                               Localization.Localize("CANCEL"),
		                               Localization.Localize("OK"),
		                               (int)PopupUIManager.POPUP_TYPE.UNREGISTER);
		
		yield break;
	}

	/// <summary>
	/// Places the nickname button just right of the label text. x = label x + label width + half
	/// the background width + 10. For example, x -100, width 120 and background 40 give -100 + 120
	/// + 20 + 10 = 50. The height and depth stay unchanged.
	/// </summary>
	public void RefreshIconPosition()
	{
		UISprite spriteGemBackground = btnNickName.gameObject.transform.Find("Background").GetComponent<UISprite>();
		btnNickName.gameObject.transform.localPosition = new Vector3(labelNickname.transform.localPosition.x + labelNickname.width + spriteGemBackground.width / 2 + 10, 
		                                                             btnNickName.gameObject.transform.localPosition.y, 
		                                                             btnNickName.gameObject.transform.localPosition.z);
	}

	#region PopupNickName
	public GameObject panelNickName;
	public UIInput inputNickName;
	public UILabel labelNickNameWarning, labelInputNickName, labelNickNameCost;
	public UIButton btnNickName;
	
	/// <summary>
	/// Resets the input and warning text, and shows the cost with group separators, for example
	/// 1500 as "1,500" under an English culture.
	/// </summary>
	public void ShowNickNamePopup()
	{
		if(!enableClick)
			return;
		
		panelNickName.SetActive(true);
		labelNickNameWarning.text = Localization.Localize("ACCOUNT_NICKNAME_DESC");
		labelInputNickName.text = string.Empty;
		labelNickNameCost.text = string.Format("{0:n0}", DataManager.instance.changeNicknameCost);
	}
	
	/// <summary>
	/// Checks run in this order: enough stars for the cost, then the uppercased input differs from
	/// the current nickname, then it has no space or newline, then its length is 2 to 9. Each local
	/// rejection reopens the gate. The insufficient-gem path leaves it closed until the popup or
	/// shop is handled.
	/// </summary>
	public void ChangeNickName()
	{
		if(!enableClick)
			return;
		
		enableClick = false;

		if(PlayerDataManager.instance.GetPlayerStar() < DataManager.instance.changeNicknameCost)
		{
			popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_INSUFFICIENT_GEM_TITLE"), 
			                               Localization.Localize("POPUP_INSUFFICIENT_GEM_DESC"), 
			                               Localization.Localize("OK"),
			                               (int)PopupUIManager.POPUP_TYPE.INSUFFICIENT_GEM);
			return;
		}
		
		// Only the input is uppercased. The current nickname label is compared as it is.
		string nickNameText=labelInputNickName.text.ToUpper();
		
		if(nickNameText == labelNickname.text)
		{
			labelNickNameWarning.text = Localization.Localize("ERROR_NICKNAME_OVERWRITE");
			enableClick = true;
		}
		else if(nickNameText.Contains(" ") || nickNameText.Contains("\n"))
		{
			labelNickNameWarning.text = Localization.Localize("ERROR_NICKNAME_SPACE");
			enableClick = true;
		}
		else if(nickNameText.Length < 2 || nickNameText.Length > 9)
		{
			labelNickNameWarning.text = Localization.Localize("ERROR_NICKNAME_LENGTH");
			enableClick = true;
		}
		else
		{
			// The cost goes in prop 22400 and the name in text 403. A result of 1 stores the
			// server's name, while the plugin receives the locally uppercased text.
			NetSender<gc_ls_player_set_nickname_req, gc_ls_player_set_nickname_ans> sender =
				new NetSender<gc_ls_player_set_nickname_req, gc_ls_player_set_nickname_ans>();
			
			sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
			
			tellalix.protocol.player_request_info info = sender.GetReq().GetRequestInfo();
			info.SetPropTable(22400, DataManager.instance.changeNicknameCost);
			
			sender.GetReq().SetTextTable(403, nickNameText);
			sender.GetReq().SetRequestInfo(info);
			sender.GetReq().GetRequestInfo().SetPropTable(5, 1);
			
			sender.Send(
			answer =>
			{
				gc_ls_player_set_nickname_ans ans = answer;
				int result = ans.GetResult();
				if(result == 1)
				{
					string nickName = ans.GetTextTable(403);
					
					WRTCylarixHubListener.instance.SetCylarixHubNickName(nickNameText);
					
					DataManager.instance.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
					// The chained assignment updates the cached nickname and the label together.
					// The button is then moved because the label width has changed.
					labelNickname.text = DataManager.instance.playerNickName = nickName;
					if(changePlayerInfo != null)
						changePlayerInfo();
					
					RefreshIconPosition();
					
					panelNickName.SetActive(false);
					
					// A NONE-type popup falls into PushSinglePopupBtn's else branch, which reopens
					// the gate when it is dismissed.
					popupUIManager.OpenSinglePopup(Localization.Localize("POPUP_NICKNAME_CHANGE_TITLE"), 
					                               Localization.Localize("POPUP_NICKNAME_CHANGE_COMPLETE"), 
					                               Localization.Localize("OK"),
					                               (int)PopupUIManager.POPUP_TYPE.NONE);
				}
				else if(result == 23003)
				{
					labelNickNameWarning.text = Localization.Localize("ERROR_NICKNAME_OVERWRITE");
					enableClick = true;
				}
				else
				{
					// An ERROR-type popup also reopens the gate through PushSinglePopupBtn's else
					// branch when it is dismissed.
					popupUIManager.OpenSinglePopup(Localization.Localize("ERROR_POPUP_TITLE"), 
					                               string.Format(Localization.Localize("ERROR_CODE"), result),
					                               Localization.Localize("OK"),
					                               (int)PopupUIManager.POPUP_TYPE.ERROR);
				}
			});
		}
	}

	/// <summary>
	/// Gated, so the panel cannot be closed while a nickname request or popup is pending.
	/// </summary>
	public void CloseNicknamePopup()
	{
		if(!enableClick)
			return;
		
		panelNickName.SetActive(false);
	}
	#endregion

	/// <summary>
	/// The gate stays closed until the confirmation popup is answered.
	/// </summary>
	public void Unregister () {
		if(!enableClick)
			return;

		enableClick = false;
				
		StartCoroutine(ChangeLeaveButton());
	}

	public void StartUnregister(){
		// Success needs ret to be true and code to be 1. Local rank and party files are then
		// cleared, the subscriptions removed, playerID reset to 0 and a fresh login started. On
		// failure, 10002 gets a network message chosen by reachability; 10011, 10012, 10021 and
		// 10022 get a timeout retry popup; 10013 and 10023 get a deserialize retry popup; 21001
		// gets a maintenance popup; any other code gets no popup.
		StartCoroutine(LobbyConnector.instance.Unregister((bool ret, short code) => {
			if( ret && code == 1 ){
				RankData.DeleteAllFiles();
				RankData.instance.InitLocalClasses();
				Party.PartytrackData.DeleteAllFiles();	// 파티 트랙 관련 파일 지우기
				
				RemoveDelegate();
				
				GameManager.isDirectReLogin = false;

				CylarixHubPlugin.UnRegister();
				
				AuthConnector.playerID = 0;
				GameManager.instance.ReLogin();
			}else{
				if(code == 10002){
					string strErrorMessage = null;
					
					if(Application.internetReachability == NetworkReachability.NotReachable){
						strErrorMessage = Localization.Localize("ERROR_NETWORK_DISABLED");
					}
					else{
						strErrorMessage = Localization.Localize("ERROR_NETWORK_UNSTABLE");
					}
					
					RequestErrorHandler.instance.ShowUnregistRetryPopup(this, RequestErrorHandler.errorType.UNREGIST_NETWORK_DISABLE, strErrorMessage);
				}
				else if(code == 10022 || code == 10012 || 
						code == 10011 || code == 10021){
					RequestErrorHandler.instance.ShowUnregistRetryPopup(this, RequestErrorHandler.errorType.UNREGIST_TIMEOUT, Localization.Localize("ERROR_TIMEOUT"));
				}
				else if(code == 10013 || code == 10023)
				{
					RequestErrorHandler.instance.ShowUnregistRetryPopup(this, RequestErrorHandler.errorType.UNREGIST_DESERIALIZE_FAIL, Localization.Localize("ERROR_DESERIALIZE_FAIL"));
				}
				else if(code == 21001)
					RequestErrorHandler.instance.ShowSystemErrorPopup("ERROR_UNDER_MAINTENANCE", true);
			}
			
			// Runs on every outcome, so the gate reopens whether the unregister succeeded or
			// failed.
			enableClick = true;
		}));
	}
}
