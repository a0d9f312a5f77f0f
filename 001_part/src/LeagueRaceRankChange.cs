/*
 * Shows the league race ranking for one track after a race and animates the local player's change
 * in it. Afterwards it leads either to the league ranking screen or back to the main scene.
 * ShowResult fills six rows named rank1 to rank6 from a race rank table and records in fields the
 * player's current and previous row, the gap to the row above, and the mode in
 * m_ChangeRankCondition. That mode selects a chain driven by tween finish callbacks: the player's
 * time label fades from the last time to the new one. The chain then ends either with the gap
 * label and retry button or with stepwise row swaps and the rank-change effect. Next, back key and
 * Retry share clickEnable, so only one of them acts per showing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class LeagueRaceRankChange : MonoBehaviour {

	public UILabel	labelNotEnough;

	public UILabel	labelSubTitle;
	public UISprite	spriteNextButtonPressed;

	/// <summary>
	/// Shown together with labelNotEnough, only when the gap to the row above is non-zero.
	/// </summary>
	public GameObject spriteButtonRetry;
	public UISprite spriteButtonRetryPressed;

	public RankChangeAnimationHandler aniRankChangeEnd;

	/// <summary>
	/// Copy of the league rank table, handed to the LeagueRankChange screen when
	/// m_ChangeRankCondition is 4.
	/// </summary>
	tellalix.protocol.player_league_rank_table_info m_rankTable;
	/// <summary>
	/// Mode from the caller: below 3 the race counts as not entered, below 2 the table comes from
	/// RaceManager, 1 skips all animation, above 2 runs the row-swap animation, and 4 chains to the
	/// league ranking.
	/// </summary>
	int m_ChangeRankCondition;
	int m_playerCurRaceRank;
	int m_playerLastRaceRank;
	int m_playerLastRaceTime;
	int m_playerCurRaceTime;
	/// <summary>
	/// Row index of the rival the player's row swaps with next; counts down during
	/// StartChangePosAnimation.
	/// </summary>
	int m_rivalRowNum;
	/// <summary>
	/// Race times by key minus one, so keys 1 to 6 fill indexes 0 to 5.
	/// </summary>
	int[] m_raceTimeArray = new int[6];
	/// <summary>
	/// Row objects by rank 1 to 6; index 0 stays unused.
	/// </summary>
	GameObject[] m_RowTable = new GameObject[7];
	/// <summary>
	/// Local y of each rank's row, indexed like m_RowTable: rank 1 at 160, each lower rank 80
	/// lower, down to rank 6 at -240.
	/// </summary>
	int[] m_row_Y_Value = new int[7]{0, 160, 80, 0, -80, -160, -240};
	int m_notEnoughValue;
	/// <summary>
	/// Set once rows are shown and cleared by the first Next, back key or Retry.
	/// </summary>
	bool clickEnable;

	// Use this for initialization
	private void Start()
	{
		BackKeyEventHandler.instance.onBackKeyEvent += OnBackKey;
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnBackKey()
	{
		if(clickEnable == false){ return; }
		clickEnable = false;
		NextButtonAction();
	}

	public void ShowResult(tellalix.protocol.player_league_race_rank_table_info raceRankTable, tellalix.protocol.player_league_rank_table_info rankTable,
	                       int change_rank_condition,int recentRaceTime, int lastRaceTime)
	{
		bool isEntered = false;
		bool condition4ChangePlace = false;
		int rowCondition4ChangePlace = 0;

		m_ChangeRankCondition = change_rank_condition;
		m_rankTable = new tellalix.protocol.player_league_rank_table_info(rankTable);
		Dictionary<Int16, tellalix.protocol.player_league_race_rank_info>	lib_temp = raceRankTable.GetLeagueRaceRankTable();


		m_playerCurRaceTime = recentRaceTime;
		m_playerLastRaceTime = lastRaceTime;

		if(m_ChangeRankCondition < 3)
		{
			isEntered = false;
			if(m_ChangeRankCondition < 2)
			{
				// Modes 0 and 1 ignore the passed race table and use the one held by RaceManager.
				lib_temp = RaceManager.instance.raceData.leagueRaceRankTable.GetLeagueRaceRankTable();
			}
		}
		else
		{
			isEntered = true;
		}
		int trackNo = RaceManager.instance.raceData.trackNo;
		int routeNo = RaceManager.instance.raceData.isReverseTrack ? 2 : 1;
		int weather = RaceManager.instance.raceData.weather;
		int obs = RaceManager.instance.raceData.obstacles;
		labelSubTitle.text = GarageDataManager.GetTrackName(trackNo, routeNo, weather, obs);

		int entered_num = 0;
		// Counts entries that have a race time. A player with no previous time is moved to the row
		// with this number.
		foreach (KeyValuePair<Int16, tellalix.protocol.player_league_race_rank_info> pair in lib_temp)
		{
			int race_time	= (int)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.race_time);
			int temp_rank_no	= (int)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.new_rank_no);
			if(!Common.Util.IsEmptyRaceTime(race_time))
			{
				entered_num++;
			}
		}
		string name = "rank";

		for(int i=1;i<7;i++)
		{
			GameObject go_rank = transform.Find(name + i.ToString()).gameObject;
			m_RowTable[i] = go_rank;
		}
		
		foreach (KeyValuePair<Int16, tellalix.protocol.player_league_race_rank_info> pair in lib_temp)
		{
			// player_id must match AuthConnector.playerID.
			UInt32 player_id_high	= (UInt32)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.player_id_high);
			UInt32 player_id_low	= (UInt32)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.player_id_low);
			// Rebuilds the 64-bit id from two 32-bit halves, e.g. high 1 and low 5 give
			// 4294967301.
			Int64 player_id			= (Int64)((Int64)player_id_high<<32)+(Int64)player_id_low;
			int race_time			= (int)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.race_time);
			int temp_rank_no = (int)pair.Value.GetPropTable((Int16)397);
			int new_rank_no = 0;
			// When entered, the row used is the entry's new rank; otherwise it is the dictionary
			// key.
			if(isEntered)
			{
				new_rank_no = (int)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.new_rank_no);
			}
			else
			{
				new_rank_no = pair.Key;
			}
			string player_nick_name	= pair.Value.GetTextTable((Int16)tellalix.protocol.DefineProperty.player_nick_name);
			string nation			= pair.Value.GetTextTable((Int16)tellalix.protocol.DefineProperty.nation);
			
			GameObject go_rank = m_RowTable[new_rank_no];
			// Stored before an empty time is replaced by 0 for display.
			m_raceTimeArray[pair.Key-1] = race_time;
			if(Common.Util.IsEmptyRaceTime(race_time))
			{
				race_time = 0;
			}
			// A player with no previous time is moved to the last timed row; the row they would
			// have used is remembered for the swap after the loop.
			if(player_id == AuthConnector.playerID &&
			   Common.Util.IsEmptyRaceTime(lastRaceTime))
			{
				condition4ChangePlace = true;
				rowCondition4ChangePlace = new_rank_no;
				new_rank_no = entered_num;
			}
			
			go_rank.transform.Find("Label_name").gameObject.GetComponent<UILabel>().text 		= player_nick_name;
			go_rank.transform.Find("Label_time").gameObject.GetComponent<UILabel>().text		= Common.Util.RaceTimeToString(race_time);
			// When not entered, the player's row shows the newly run time instead of the table's
			// time.
			if(player_id == AuthConnector.playerID && !isEntered)
			   go_rank.transform.Find("Label_time").gameObject.GetComponent<UILabel>().text 	= Common.Util.RaceTimeToString(recentRaceTime);
			
			
			// For example, new rank 5 at key 3 gives diff 2 and the up arrow. All change markers
			// stay hidden until OnTweenPosEnded.
			int diff = new_rank_no - pair.Key;
			if(new_rank_no != 0 && isEntered == true && diff > 0)
			{
				go_rank.transform.Find("Label_diff").GetComponent<UILabel>().text	= Mathf.Abs(diff).ToString();
				go_rank.transform.Find("Label_diff").gameObject.SetActive(false);
				go_rank.transform.Find("Sprite_arrow").GetComponent<UISprite>().spriteName	= "comm_rank_up";
				go_rank.transform.Find("Sprite_arrow").gameObject.SetActive(false);
				labelNotEnough.gameObject.SetActive(false);
			}
			else if(new_rank_no != 0 && isEntered == true && diff < 0)
			{
				go_rank.transform.Find("Label_diff").GetComponent<UILabel>().text	= Mathf.Abs(diff).ToString();
				go_rank.transform.Find("Label_diff").gameObject.SetActive(false);
				go_rank.transform.Find("Sprite_arrow").GetComponent<UISprite>().spriteName	= "comm_rank_down";
				go_rank.transform.Find("Sprite_arrow").gameObject.SetActive(false);
				labelNotEnough.gameObject.SetActive(false);
			}
			else
			{
				go_rank.transform.Find("Label_diff").GetComponent<UILabel>().text	= string.Empty;
				go_rank.transform.Find("Label_diff").gameObject.SetActive(false);
				go_rank.transform.Find("Sprite_arrow").GetComponent<UISprite>().spriteName	= string.Empty;
				go_rank.transform.Find("Sprite_arrow").gameObject.SetActive(false);

				if(player_id == AuthConnector.playerID &&
				   pair.Key != 1)
				{
					int notEnough = 0;
					int previousPlayerKey = pair.Key-1;
					// Gap to the entry one key above, read from m_raceTimeArray, so that entry
					// must already have been visited in this loop. For example, a recent time of
					// 65000 against 64200 gives 800, shown as an absolute time.
					notEnough = recentRaceTime - m_raceTimeArray[previousPlayerKey-1];
					m_notEnoughValue = notEnough;

					labelNotEnough.text = string.Format(Localization.Localize("RUI_LEAGUE_NOT_ENOUGH"),Common.Util.RaceTimeToString(Mathf.Abs(notEnough)));
					labelNotEnough.gameObject.SetActive(false);
				}
			}
	
			// An entered race with no time shows "-" instead of a rank and no change marker.
			if(isEntered && race_time == 0)
			{
				go_rank.transform.Find("Label_rank").gameObject.GetComponent<UILabel>().text		= "-";
				go_rank.transform.Find("Label_diff").GetComponent<UILabel>().text					= string.Empty;
				go_rank.transform.Find("Sprite_arrow").gameObject.SetActive(false);
				go_rank.transform.Find("Sprite_arrow").GetComponent<UISprite>().spriteName			= string.Empty;
				go_rank.transform.Find("Label_diff").gameObject.SetActive(false);
			}
			else
			{
				go_rank.transform.Find("Label_rank").gameObject.GetComponent<UILabel>().text		= pair.Key.ToString();
			}
			
			if(player_id == AuthConnector.playerID)
			{
				// The current rank is the key and the previous rank is new_rank_no as adjusted
				// above. The first rival sits one row above the previous rank.
				m_playerCurRaceRank = pair.Key;
				m_playerLastRaceRank = new_rank_no;
				m_rivalRowNum = m_playerLastRaceRank-1;
				go_rank.transform.Find("Sprite_selected").gameObject.SetActive(true);
			}
			
			UITexture texFlag = go_rank.transform.Find("Texture_flag").gameObject.GetComponent<UITexture>();
			// Flag textures load asynchronously and are applied when the callback runs, which can
			// be after this method returns.
			StartCoroutine(AssetBundleManager.instance.LoadTexture(
				"NationalFlag",nation, (Texture2D texture) => {
				texFlag.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				texFlag.mainTexture = texture;
				texFlag.MakePixelPerfect();
			}));
			
			go_rank.SetActive(true);
			clickEnable = true;
		}

		// Swaps both the array slots and the world positions of the two rows, so m_RowTable
		// indexes still match the on-screen order.
		if(condition4ChangePlace)
		{
			GameObject go_replace_temp = m_RowTable[rowCondition4ChangePlace];
			m_RowTable[rowCondition4ChangePlace] = m_RowTable[entered_num];
			m_RowTable[entered_num] = go_replace_temp;
			
			Vector3 pos_replace_temp = m_RowTable[rowCondition4ChangePlace].transform.position;
			m_RowTable[rowCondition4ChangePlace].transform.position = m_RowTable[entered_num].transform.position;
			m_RowTable[entered_num].transform.position = pos_replace_temp;
		}


		// Mode 1 shows the table without any animation.
		if(m_ChangeRankCondition != 1)
			StartDisappearTimeAnimation();
	}

	private void StartDisappearTimeAnimation()
	{
		// Shows the previous time first; the chained tweens then fade it out and bring in the new
		// time.
		m_RowTable[m_playerLastRaceRank].transform.Find("Label_time").GetComponent<UILabel>().text = Common.Util.RaceTimeToString(m_playerLastRaceTime);
		
		TweenColor tc = m_RowTable[m_playerLastRaceRank].transform.Find("Label_time").gameObject.AddComponent<TweenColor>();
		
		// set the color as the from color
		tc.from = new Color(225/255f, 174/255f, 46/255f, 1);
		
		// set the color as the to color
		tc.to = new Color(1, 1, 1, 1);
		
		// set tween duration
		tc.delay = 0.5f;
		tc.duration = 0.2f;
		
		// Registered as one-shot, so this callback runs once and then fades the new time in.
		EventDelegate.Add(tc.onFinished, StartAppearTimeAnimation, true);
		
		tc.PlayForward();
	}


	
	private void StartAppearTimeAnimation()
	{
		m_RowTable[m_playerLastRaceRank].transform.Find("Label_time").GetComponent<UILabel>().text = Common.Util.RaceTimeToString(m_playerCurRaceTime);
		
		TweenColor tc = m_RowTable[m_playerLastRaceRank].transform.Find("Label_time").gameObject.AddComponent<TweenColor>();
		tc.from = new Color(1, 1, 1, 1);
		
		// set the color as the to color
		tc.to = new Color(225/255f, 174/255f, 46/255f, 1);
		
		tc.delay = 0.0f;
		tc.duration = 0.2f;
		
		// Modes above 2 go on to move rows; modes 2 and below end with the gap label.
		if(m_ChangeRankCondition > 2)
			EventDelegate.Add(tc.onFinished, StartChangePosAnimation, true);
		else
			EventDelegate.Add(tc.onFinished, TurnOnLabelNotEnough, true);
		tc.PlayForward();
	}

	private void TurnOnLabelNotEnough()
	{
		// A zero gap keeps the label and retry button hidden. The gap is also zero when the player
		// is at key 1 and none was computed.
		if(m_notEnoughValue != 0)
		{
			labelNotEnough.gameObject.SetActive(true);
			spriteButtonRetry.SetActive(true);
		}
		else
		{
			labelNotEnough.gameObject.SetActive(false);
			spriteButtonRetry.SetActive(false);
		}
	}

	private void StartChangePosAnimation()
	{

		// Each step swaps the player's row with the rival one row above, then re-enters through
		// the player tween's finish callback. For example, with last rank 5 and current 2, rivals
		// 4, 3 and 2 swap in turn while the player moves from y -160 up to 80. Rival 1 then ends
		// the chain, and the end effect plays at y 80.
		if(m_rivalRowNum >= m_playerCurRaceRank)
		{
			TweenPosition tweenPositionPlayer = m_RowTable[m_playerLastRaceRank].AddComponent<TweenPosition>();
			tweenPositionPlayer.from = new Vector3(0, m_row_Y_Value[m_rivalRowNum+1],0);
			tweenPositionPlayer.to = new Vector3(0,m_row_Y_Value[m_rivalRowNum],0);
			tweenPositionPlayer.duration = 0.2f;
			
			TweenPosition tweenPositionRival = m_RowTable[m_rivalRowNum].AddComponent<TweenPosition>();
			tweenPositionRival.from = new Vector3(0, m_row_Y_Value[m_rivalRowNum],0);
			tweenPositionRival.to = new Vector3(0,m_row_Y_Value[m_rivalRowNum+1],0);
			tweenPositionRival.duration = 0.2f;
			EventDelegate.Add(tweenPositionPlayer.onFinished, StartChangePosAnimation, true);

			// The first step waits one second and later steps wait 0.15 seconds. The sound uses
			// the same delay so it plays as the rows start moving.
			if(m_rivalRowNum == m_playerLastRaceRank-1)
			{
				tweenPositionPlayer.delay = 1.0f;
				tweenPositionRival.delay = 1.0f;
				StartCoroutine(PlaySound(1.0f));
				
			}
			else
			{
				tweenPositionPlayer.delay = 0.15f;
				tweenPositionRival.delay = 0.15f;
				StartCoroutine(PlaySound(0.15f));
			}
			
			m_rivalRowNum --;
			tweenPositionPlayer.PlayForward();
			tweenPositionRival.PlayForward();
		}
		else
		{
			// When the player did not climb, e.g. previous and current rank both 3, the rival
			// starts at 2 and this branch runs at once.
			Vector3 position_temp = aniRankChangeEnd.transform.localPosition;
			position_temp.y = m_row_Y_Value[m_playerCurRaceRank];
			aniRankChangeEnd.transform.localPosition = position_temp;
			
			aniRankChangeEnd.Play();
			OnTweenPosEnded();
			
		}
	}

	private IEnumerator PlaySound(float time)
	{
		yield return new WaitForSeconds(time);
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.RECORD_UP);
	}

	/// <summary>
	/// Reveals the change labels and arrows of all six rows, which ShowResult left hidden.
	/// </summary>
	public void OnTweenPosEnded()
	{
		string name = "rank";
		for(int i = 1; i < 7; i++)
		{
			GameObject go_rank = transform.FindChild(name + i.ToString()).gameObject;
			go_rank.transform.Find("Label_diff").gameObject.SetActive(true);
			go_rank.transform.Find("Sprite_arrow").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The pressed sprite shows for 0.3 seconds before the action runs.
	/// </summary>
	public void OnNextButtonClicked()
	{
		if(clickEnable == false){ return; }
		clickEnable = false;
		StartCoroutine(NextButtonEffect());
	}
	
	private IEnumerator NextButtonEffect()
	{
		spriteNextButtonPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		spriteNextButtonPressed.gameObject.SetActive(false);
		NextButtonAction();
		
	}

	private void NextButtonAction()
	{
		// Hides this screen first. In mode 4 the sibling named LeagueRankChange(Clone) under the
		// same parent is shown with the stored rank table; otherwise the race result ends.
		gameObject.SetActive(false);

		if(m_ChangeRankCondition == 4)
		{
			GameObject go_LeagueRankChange = transform.parent.Find("LeagueRankChange(Clone)").gameObject;
			if(go_LeagueRankChange)
			{
				go_LeagueRankChange.SetActive(true);
				LeagueRankChange sctipt_LeagueRankChange = go_LeagueRankChange.GetComponent<LeagueRankChange>();
				sctipt_LeagueRankChange.ShowResult(m_rankTable);
			}
		}
		else
		{
			CloseResultUI();
		}
	}


	public void OnRetryButtonClicked()
	{
		if(clickEnable == false){ return; }
		clickEnable = false;
		StartCoroutine(RetryButtonEffect());
	}
	
	private IEnumerator RetryButtonEffect()
	{
		spriteButtonRetryPressed.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		spriteButtonRetryPressed.gameObject.SetActive(false);

		// Set before CloseResultUI, so it is already true when the transition begins.
		GameManager.isRaceRetry = true;
		//retry race
		CloseResultUI();
	}

	private void CloseResultUI()
	{
		TransitionManager.instance.TransitionRaceToMain();
		// Removes the back-key handler added in Start.
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
	}
}
