/*
 * Holds a scene-persistent singleton of game-wide settings: audio, control and view modes,
 * steering sensitivities, headlight values, shared asset references and screen metrics. Awake
 * keeps the first instance alive across scene loads, destroys any later copy, and measures the
 * screen at that point. Start then loads saved player preferences into the surviving instance and
 * fills in fixed defaults. Other code reads the settings through the static instance, changes the
 * fields, and calls SavePrefs to write them back to PlayerPrefs under the same keys LoadPrefs
 * reads.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour
{
	/// <summary>
	/// Set only by the first Awake. It stays null until then, so reading instance before any
	/// GameSettings has woken returns null.
	/// </summary>
	private static GameSettings m_instance;
	
	[HideInInspector]
	public bool slowHardware;//手机硬件性能差
	[HideInInspector]
	public int headlightShadowQuality;
	public bool enableShadow = true;
	public bool keyboardControl = true; // 键盘控制
	public bool enableEngineSound = true; // 引擎声音控制
	
	//灯光
	[HideInInspector]
	public bool realHeadlights;
	[HideInInspector]
	public float globalHeadlightRange;//光照范围
	[HideInInspector]
	public float globalHeadlightWidth;//光照宽度
	[HideInInspector]
	public float globalHeadlightIntensity;//光照强度
	[HideInInspector]
	public float globalHeadlightNonPlayerRange;//非玩家灯光范围
	
	public bool flip = false;
	
	//音乐,音效
	[HideInInspector]
	public float user_settings_SoundVolume;// 声音大小 Volume
	[HideInInspector]
	public float user_settings_MusicVolume;// 音乐大小
	
	//灵敏度
	[HideInInspector]
	public float TopWheelSensitivity;
	[HideInInspector]
	public float TopSliderSensitivity;
	[HideInInspector]
	public float TopArrowSensitivity;
	[HideInInspector]
	public float BehindWheelSensitivity;
	[HideInInspector]
	public float BehindArrowSensitivity;
	
	[HideInInspector]
	public float topWheelSensitivityMin;
	[HideInInspector]
	public float topWheelSensitivityMax;
	[HideInInspector]
	public float topArrowSensitivityMin;
	[HideInInspector]
	public float topArrowSensitivityMax;
	[HideInInspector]
	public float topSliderSensitivityMin;
	[HideInInspector]
	public float topSlidersensitivityMax;
	[HideInInspector]
	public float behindArrowsensitivityMin;
	[HideInInspector]
	public float behindArrowsensitivityMax;
	
	[HideInInspector]
	public float behindWheelSensitivityMin;//方向轮的灵敏度最小值
	[HideInInspector]
	public float behindWheelSensitivityMax;//方向轮的灵敏度最大值
	public float sliderControllerSensitivity = 0.2f; //  滑轮灵敏度
	public float sliderControllerSensitivityEdge10 = 0.1f;
	
	[HideInInspector]
	public bool user_settings_AudioOn;
	[HideInInspector]
	public bool user_settings_ControlBreak;
	[HideInInspector]
	public ViewMode viewMode;
	[HideInInspector]
	public ControlMode controlMode; 
	public enum ControlMode {
		WHEEL,
		ARROW,
		SLIDER,
	}
	
	public enum ViewMode {
		TOP_VIEW,
		BEHIND_VIEW
	}
	
	//引擎声音
	public AudioClip[] engineSounds;
	
	//碰撞声音
	public AudioClip[] crashSounds;
	
	//摩擦声音
	public AudioClip[] skidSounds;
	
	//吃道具声音
	public AudioClip[] pickupSounds;
	
	//汽车配置
	public GameObject carMockupPrefab;
	
	//车视图材质
	public Shader carShader;
	
	
	public PhysicMaterial carPhysic;//物理材质

	public GameObject[] pickupPrefabs; //道具

	public ParticleEmitter[] dustEmitters;//特效
	
	public ParticleEmitter nitroBurstEmitter;
	
	public ParticleEmitter skidMarkEmitter;
	public bool enableParticle = true; // 是否开启粒子
	
	//拖尾
	public GameObject prefTrailRenderer;
	
	//雨
	public GameObject rainSand;
	public GameObject rainSand905;
	public GameObject rainSand906;
	
	public Font defaultFont;//字体
	
	public ParticleEmitter rainAsphaltDustEmitter;
	
	public CarCollisionParticleHandler carCollisionParticleHandler;//碰撞特效
	
	[HideInInspector]
	public bool isDroid;
	
	[HideInInspector]
	public bool isPaused;
	[HideInInspector]
	public bool isOpenLoginGuide;
	
	//游戏设置
	public bool MPH = false;	//MPH|KMH
	public bool testBedLaunched;
	
	[HideInInspector]
	public bool isHDController;
	
	[HideInInspector]
	public bool isShowTrackDownloadNewBtn;
	[HideInInspector]
	public bool isExTutorial1;
	[HideInInspector]
	public bool isExTutorial2;
	
	// 声音和音乐是否关闭
	public bool bgmMute;
	public bool soundMute;
	public Shader ghostCarShader;
	public Shader crewMaskShader;
	public Texture crewMaskTexture;
	public Shader motionBlurShader;
	
	/////////////////////////////////////
	/// awake
	//////////////////////////////////////
	void Awake()
	{
		// 实例化游戏设置
		if (instance == null) { // 如果实例是空的
			// The first instance to wake becomes the singleton. Any later copy, such as one placed
			// in a scene that is loaded again, goes to the else branch and destroys itself, so
			// there is only one set of values.
			m_instance = this;  // 把自己赋值给实例
			DontDestroyOnLoad(gameObject);// 切换场景不销毁游戏
			OnAwake();
		} else {
			Destroy(gameObject ); // 销毁自身
		}
	}
	
	/////////////////////////////////////
	/// start
	//////////////////////////////////////
	void Start()
	{
		// Only the surviving singleton loads prefs and applies defaults. A copy destroyed in Awake
		// must not overwrite shared state.
		if (m_instance == this) { // 游戏设置启动
			OnStart();
		}
	}
	
	/////////////////////////////////////
	/// instance
	//////////////////////////////////////
	
	public static GameSettings instance {
		get {
			return m_instance;
		}
	}
	
	/// <summary>
	/// Mute wins over the stored volume without changing it. With soundMute true this returns 0 and
	/// user_settings_SoundVolume keeps its value, so unmuting restores the earlier level.
	/// </summary>
	public float GetSoundPlayVol()
	{
		if(soundMute)
			return 0;
		return user_settings_SoundVolume;
	}
	
	public float GetMusicPlayVol()
	{
		if(bgmMute)
			return 0;
		return user_settings_MusicVolume;
	}
	
	/// <summary>
	/// Filled once in Awake by SetScreenAspect and never updated later, so they describe the screen
	/// at startup.
	/// </summary>
	private int m_screenWidth = 0;
	private int m_screenHeight = 0;
	private float m_screenAspect = 0;
	private float m_screenPhysicalSize = 0; //屏幕的物理大小 动态的
	
	public int screenWidth	{ get { return m_screenWidth; } }
	public int screenHeight { get { return m_screenHeight; } }
	public float screenAspect { get { return m_screenAspect; } }
	public float screenPhysicalSize { get { return m_screenPhysicalSize; } }

	void OnAwake()
	{
		// Runs in Awake rather than Start, so the screen metrics are ready before any other
		// script's Start reads them.
		SetScreenAspect();
	}

	void OnStart()
	{
		// Prefs are loaded first. The assignments below then set fixed values every launch that
		// don't come from PlayerPrefs, so saving them has no effect on the next start.
		LoadPrefs(); // 加载配置
		
		user_settings_AudioOn = true;
		user_settings_ControlBreak = true;
		
		
		
		slowHardware = false;
		isHDController = false;
		
		isPaused = false;
		isOpenLoginGuide = true;
		
		realHeadlights = true;
		headlightShadowQuality = 1;
		
		globalHeadlightRange = 12;
		globalHeadlightWidth = 63;
		globalHeadlightIntensity = 2;
		globalHeadlightNonPlayerRange = 0.75f;
		
		//灵敏度
		topWheelSensitivityMin = 1.0f;
		// Each sensitivity mode gets a fixed min/max range here. The saved 0.5 sensitivities from
		// LoadPrefs are separate values kept alongside these bounds.
		topWheelSensitivityMax = 9.0f;
		
		topArrowSensitivityMin = 1.5f;
		topArrowSensitivityMax = 5.5f;
		
		topSliderSensitivityMin = 3.0f;
		topSlidersensitivityMax = 7.0f;
		
		behindArrowsensitivityMin = 0.5f;
		behindArrowsensitivityMax = 4.5f;
		
		
		behindWheelSensitivityMax = 8.0f;
		behindWheelSensitivityMin = 1.0f;
	}
	
	public void LoadPrefs()
	{

		// The download button flag defaults to shown (1) until a 0 is saved. Both tutorial flags
		// default to false (0).
		isShowTrackDownloadNewBtn = PlayerPrefs.GetInt("TrackDownload", 1) == 1 ? true : false;
		isExTutorial1 = PlayerPrefs.GetInt("ExTutorial1", 0) == 0 ? false : true;
		isExTutorial2 = PlayerPrefs.GetInt("ExTutorial2", 0) == 0 ? false : true;
		
		user_settings_SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1);
		user_settings_MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1);
		// With no saved value, every sensitivity starts at 0.5.
		TopWheelSensitivity = PlayerPrefs.GetFloat("TopWheelSensitivity", 0.5f);
		TopSliderSensitivity = PlayerPrefs.GetFloat("TopSliderSensitivity", 0.5f);
		TopArrowSensitivity = PlayerPrefs.GetFloat("TopArrowSensitivity", 0.5f);
		BehindWheelSensitivity = PlayerPrefs.GetFloat("BehindWheelSensitivity", 0.5f);
		BehindArrowSensitivity = PlayerPrefs.GetFloat("BehindArrowSensitivity", 0.5f);
		
		// The int is cast straight to the enum. With no saved value, 0 gives TOP_VIEW and WHEEL.
		viewMode = (ViewMode) PlayerPrefs.GetInt("ViewMode", 0);
		controlMode = (ControlMode) PlayerPrefs.GetInt("ControlMode", 0);
		
		// A saved SLIDER mode comes back as ARROW, so slider control never lasts past a reload
		// even though SavePrefs stores it.
		if(controlMode == ControlMode.SLIDER)
			controlMode = ControlMode.ARROW;
		
		flip = PlayerPrefs.GetInt("Flip", 0) == 0 ? false : true;
		
		// The language only picks the default. With languageIndex 1 and no saved "MPH" key, MPH
		// starts true; otherwise it starts false. Once SavePrefs has written the key, the saved
		// value wins either way. This needs Localization.instance to exist when Start runs.
		if(Localization.instance.languageIndex == 1)
			MPH = PlayerPrefs.GetInt("MPH", 1) == 0 ? false : true;
		else
			MPH = PlayerPrefs.GetInt("MPH", 0) == 0 ? false : true;
		
		bgmMute = PlayerPrefs.GetInt("BgmMute", 0) == 0 ? false : true;
		soundMute = PlayerPrefs.GetInt("SoundMute", 0) == 0 ? false : true;

		// These three toggles default to on (1) until a 0 is saved.
		enableEngineSound = PlayerPrefs.GetInt("enableEngineSound", 1) == 0 ? false : true;
		enableParticle = PlayerPrefs.GetInt("enableParticle", 1) == 0 ? false : true;
		enableShadow = PlayerPrefs.GetInt("enableShadow", 1) == 0 ? false : true;
	}

	/// <summary>
	/// Uses the same key names LoadPrefs reads, writing bools as 1 or 0 so the "== 0" checks there
	/// turn them back.
	/// </summary>
	public void SavePrefs()
	{
		PlayerPrefs.SetFloat("SoundVolume", user_settings_SoundVolume);
		PlayerPrefs.SetFloat("MusicVolume", user_settings_MusicVolume);
		PlayerPrefs.SetFloat("TopWheelSensitivity", TopWheelSensitivity);
		PlayerPrefs.SetFloat("TopSliderSensitivity", TopSliderSensitivity);
		PlayerPrefs.SetFloat("TopArrowSensitivity", TopArrowSensitivity);
		PlayerPrefs.SetFloat("BehindWheelSensitivity", BehindWheelSensitivity);
		PlayerPrefs.SetFloat("BehindArrowSensitivity", BehindArrowSensitivity);
		
		PlayerPrefs.SetFloat("behindWheelSensitivityMax", behindWheelSensitivityMax);
		PlayerPrefs.SetFloat("behindWheelSensitivityMin", behindWheelSensitivityMin);
		
		PlayerPrefs.SetInt("ViewMode", (int)viewMode);
		PlayerPrefs.SetInt("ControlMode", (int)controlMode);
		PlayerPrefs.SetInt("Flip", flip ? 1 : 0);
		PlayerPrefs.SetInt("MPH", MPH ? 1 : 0);
		PlayerPrefs.SetInt("BgmMute", bgmMute ? 1 : 0);
		PlayerPrefs.SetInt("SoundMute", soundMute ? 1 : 0);
		PlayerPrefs.SetInt("enableEngineSound", enableEngineSound ? 1 : 0);
		PlayerPrefs.SetInt("enableParticle", enableParticle ? 1 : 0);
		PlayerPrefs.SetInt("enableShadow", enableShadow ? 1 : 0);
		
		PlayerPrefs.SetInt("TrackDownload", isShowTrackDownloadNewBtn ? 1 : 0);
		PlayerPrefs.SetInt("ExTutorial1", isExTutorial1 ? 1 : 0);
		PlayerPrefs.SetInt("ExTutorial2", isExTutorial2 ? 1 : 0);
	}

	public void Initialise()
	{
	}
	
	/////////////////////////////////////
	/// SetScreenAspect
	//////////////////////////////////////
	private void SetScreenAspect(){
		
		// Screen size is read in Awake, so it reflects the orientation at launch.
		m_screenWidth = Screen.width;
		m_screenHeight = Screen.height;
		
		// 确保 m_screenWidth 大于 m_screenHeight 
		if (m_screenHeight > m_screenWidth)
		{
			// Swaps the two values so the width is always the longer side, which gives the same
			// numbers in portrait and landscape.
			int tmp = m_screenHeight;
			m_screenHeight = m_screenWidth;
			m_screenWidth = tmp;
		}
		
		// 长宽比
		m_screenAspect = (float)m_screenWidth / (float)m_screenHeight;
		
		//屏幕物理大小 Mathf.Sqrt 平方跟
		if (Screen.dpi>0) // 像素密度大于0 每英寸的物理像素 Dots per inch
		{
			// The diagonal in inches. For example, 1920x1080 at 441 dpi gives sqrt(3686400 +
			// 1166400) ≈ 2202.9 pixels, divided by 441 ≈ 5.0 inches.
			m_screenPhysicalSize = Mathf.Sqrt(m_screenWidth * m_screenWidth + m_screenHeight * m_screenHeight) / Screen.dpi;
		}
		else
		{
			// Screen.dpi returns 0 when the platform can't report it, so a fixed 3.5 is used
			// instead. This also avoids dividing by zero.
			m_screenPhysicalSize = 3.5f;
		}
		
		Screen.sleepTimeout = -1; //屏幕永远不会黑掉
	}
	
}
