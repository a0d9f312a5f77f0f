/*
 * Drives the quick race panel on the main screen. Start prepares QuickRaceManager, then shows up
 * to two win marks for the position in a three-win cycle and one of five reward icons, and hides
 * the info button from stage 10 on. Pressing start checks that the selected lineup car exists,
 * shows the loading screen and sends a request whose callback handles only the no-track error.
 */
using UnityEngine;

public class UIMainQuickRace : MonoBehaviour
{

    /// <summary>
    /// These marks show wins within the current three-win cycle; this class never switches the
    /// third one on.
    /// </summary>
    public UISprite     m_spRewardCnt_1 = null;
    public UISprite     m_spRewardCnt_2 = null;
    public UISprite     m_spRewardCnt_3 = null;

    public GameObject   m_goTrophy;       
    public GameObject   m_goClover;
    public GameObject   m_goCoin;
    public GameObject   m_goCoupon;
    public GameObject   m_goEvol;

    public GameObject   m_goInfoButton;
    public UIMain       m_scMain;

    /// <summary>
    /// Holds the car number sent with the last request.
    /// </summary>
    private int mSelectCarNo;

    // Use this for initialization
    void Start()
    {
        // Runs before the reward displays, which read WinCount and the reward type from the
        // manager.
        QuickRaceManager.instance.InitQuickRaceManager();
        
        SetRewardCnt();
        SetRewardType();

        if (StageManager.instance.GetProgressStageNo() >= 10)
        {
            m_goInfoButton.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SetRewardCnt()
    {
        // For example, a WinCount of 7 gives 1, so only the first mark shows, and 3 or 6 hide all
        // of them. A negative count gives a negative remainder, which falls to default and leaves
        // the marks unchanged.
        int cnt = QuickRaceManager.instance.WinCount % 3;
        switch (cnt)
        {
            case 0:
                m_spRewardCnt_1.gameObject.SetActive(false);
                m_spRewardCnt_2.gameObject.SetActive(false);
                m_spRewardCnt_3.gameObject.SetActive(false);
                break;

            case 1:
                m_spRewardCnt_1.gameObject.SetActive(true);
                m_spRewardCnt_2.gameObject.SetActive(false);
                m_spRewardCnt_3.gameObject.SetActive(false);
                break;

            case 2:
                m_spRewardCnt_1.gameObject.SetActive(true);
                m_spRewardCnt_2.gameObject.SetActive(true);
                m_spRewardCnt_3.gameObject.SetActive(false);
                break;

            default:
                break;
        }
    }
    void SetRewardType()
    {
        int rewardType = QuickRaceManager.instance.GetCurrentRewardType();
        // Each case shows exactly one of the five icons; an unmatched type leaves all five as they
        // were.
        switch (rewardType)
        {
            case tellalix.protocol.stage_option_info.info.change_clover_point1:
                m_goTrophy.SetActive(true);
                m_goClover.SetActive(false);
                m_goCoin.SetActive(false);
                m_goCoupon.SetActive(false);
                m_goEvol.SetActive(false);
                break;

            case tellalix.protocol.stage_option_info.info.change_clover_point2:
                m_goTrophy.SetActive(false);
                m_goClover.SetActive(true);
                m_goCoin.SetActive(false);
                m_goCoupon.SetActive(false);
                m_goEvol.SetActive(false);
                break;

            case tellalix.protocol.stage_option_info.info.change_reward:
                m_goTrophy.SetActive(false);
                m_goClover.SetActive(false);
                m_goCoin.SetActive(true);
                m_goCoupon.SetActive(false);
                m_goEvol.SetActive(false);
                break;

            case tellalix.protocol.stage_option_info.info.change_skip_item:
                m_goTrophy.SetActive(false);
                m_goClover.SetActive(false);
                m_goCoin.SetActive(false);
                m_goCoupon.SetActive(true);
                m_goEvol.SetActive(false);
                break;

            case tellalix.protocol.stage_option_info.info.change_evol:
                m_goTrophy.SetActive(false);
                m_goClover.SetActive(false);
                m_goCoin.SetActive(false);
                m_goCoupon.SetActive(false);
                m_goEvol.SetActive(true);
                break;
        }
    }

    public void OnStartQuickRace()
    {
        short selectCarNo = (short)LineupManager.instance.GetSelectedCarNo();
        // A car that is not owned only gets a popup; the loading screen and the request are
        // skipped.
        if (!GarageDataManager.instance.IsExistCar(selectCarNo))
        {
            string message = Localization.Localize("QUICK_RACE_ERROR_NO_CAR");
            string title = Localization.Localize("QUICK_RACE_BTN");

            UIPanel myPopupPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
            myPopupPanel.GetComponent<PopupUIManager>().OpenSinglePopup(title, message, Localization.Localize("OK"), (int)PopupUIManager.PopupType.OK);

            return;
        }

        LoadMenuManager.instance.ShowLoadingProgress();     // 계속하기 결과 전까지 화면 처리
        StartQuickRace();
    }

    private void StartQuickRace()
    {
        // The car is read from the lineup again rather than passed in from the caller.
        mSelectCarNo = LineupManager.instance.GetSelectedCarNo();
        
        QuickRaceManager.instance.RequestQuickRace(mSelectCarNo, OnQuickRace);
    }

    private void OnQuickRace(int result)
    {
        // Only the no-track code is handled here, by hiding the loading screen and showing a
        // popup; other codes get no handling in this method.
        if (result == tellalix.protocol.result_code.network_error_quick_race_no_track)
        {
            LoadMenuManager.instance.HideLoadingProgress();
            string message = Localization.Localize("QUICK_RACE_ERROR_NO_TRACK");
            string title = Localization.Localize("QUICK_RACE_BTN");
            
            UIPanel myPopupPanel = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
            myPopupPanel.GetComponent<PopupUIManager>().OpenSinglePopup(title, message, Localization.Localize("OK"), (int)PopupUIManager.PopupType.OK);

            return;
        }
    }
}
