/*
 * Shows the overall league table in six rows named rank1 to rank6 and animates the local player
 * climbing from the previous rank to the current one. ShowResult fills each row from the given
 * table and works out the player's previous rank. If the player had no points in LeagueManager's
 * previous table, that rank falls back to the number of ranked entries. ShowResult then rearranges
 * the row objects into the previous order and starts StartChangeAnimation, which swaps the
 * player's row with one rival per step through tween finish callbacks. Next and back key share
 * clickEnable, and both return to the main scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class LeagueRankChange : MonoBehaviour {

	public UILabel	labelSubTitle;
	public UISprite	spriteNextButtonPressed;
	public RankChangeAnimationHandler aniRankChangeEnd;
	bool clickEnable;

	/// <summary>
	/// Player's rank in the new table, i.e. its key.
	/// </summary>
	int m_playerCurrentRank;
	/// <summary>
	/// Player's previous rank, from previous_rank_no or the fallback count.
	/// </summary>
	int m_playerLastRank;
	/// <summary>
	/// Rival slot for the next swap step; starts one above the previous rank and counts down.
	/// </summary>
	int m_rivalRowNum;
	/// <summary>
	/// Row objects by rank key 1 to 6; index 0 stays unused. After ShowResult rearranges them, each
	/// index matches the row's on-screen slot.
	/// </summary>
	GameObject[] m_RowTable = new GameObject[7];
	/// <summary>
	/// Local y per rank slot, from 160 for rank 1 down to -240 for rank 6.
	/// </summary>
	int[] m_row_Y_Value = new int[7]{0, 160, 80, 0, -80, -160, -240};
	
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

	public void ShowResult(tellalix.protocol.player_league_rank_table_info rankTable)
	{
		Dictionary<Int16, tellalix.protocol.player_league_rank_info> lib_temp = rankTable.GetLeagueRankTable();
		labelSubTitle.text = LeagueManager.instance.classNoStringLocal;
		int previous_entered_num = 0;
		// Counts entries with non-zero points; used as the previous rank for a player who had no
		// points before.
		foreach (KeyValuePair<Int16, tellalix.protocol.player_league_rank_info> pair in lib_temp)
		{
			int previous_rank_no = (int)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.point);
			if(previous_rank_no != 0)
			{
				previous_entered_num++;
			}
		}
		
		Dictionary<Int16, tellalix.protocol.player_league_rank_info> previous_lib_temp = LeagueManager.instance.previous_league_rank_table.GetLeagueRankTable();
		int currentRow = 0;
		// currentRow ends as the player's points in the previous table, or 0 if the player is
		// absent or had none.
		foreach (KeyValuePair<Int16, tellalix.protocol.player_league_rank_info> pair in previous_lib_temp)
		{
			UInt32 player_id_high	= (UInt32)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.player_id_high);
			UInt32 player_id_low	= (UInt32)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.player_id_low);
			Int64 player_id			= (Int64)((Int64)player_id_high<<32)+(Int64)player_id_low;
			if(player_id == AuthConnector.playerID)
			{
				currentRow = (int)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.point);
			}
		}
		
		string name = "rank";
		foreach (KeyValuePair<Int16, tellalix.protocol.player_league_rank_info> pair in lib_temp)
		{
			UInt32 player_id_high	= (UInt32)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.player_id_high);
			UInt32 player_id_low	= (UInt32)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.player_id_low);
			Int64 player_id			= (Int64)((Int64)player_id_high<<32)+(Int64)player_id_low;
			
			
			int race_time			= (int)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.race_time);
			int rank_no 			= (int)pair.Value.GetPropTable((Int16)397);
			int previous_rank_no	= (int)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.previous_rank_no);
			int	point		 		= (int)pair.Value.GetPropTable((Int16)tellalix.protocol.DefineProperty.point);
			string player_nick_name	= pair.Value.GetTextTable((Int16)tellalix.protocol.DefineProperty.player_nick_name);
			string nation			= pair.Value.GetTextTable((Int16)tellalix.protocol.DefineProperty.nation);
			
			// Rows are found by key, so the table's keys must be 1 to 6.
			GameObject go_rank = transform.FindChild(name + pair.Key.ToString()).gameObject;
			m_RowTable[pair.Key] = go_rank;

			// Zero points shows "-" for the rank and, further down, clears the change marker.
			if(point == 0)
			{
				go_rank.transform.Find("Label_rank").gameObject.GetComponent<UILabel>().text		= "-";
			}else
			{
				go_rank.transform.Find("Label_rank").gameObject.GetComponent<UILabel>().text		= pair.Key.ToString();
			}
			
			go_rank.transform.Find("Label_name").gameObject.GetComponent<UILabel>().text 			= player_nick_name;
			go_rank.transform.Find("Label_point").gameObject.GetComponent<UILabel>().text 			= point.ToString();
			
			// For example, four entries with points and no previous points for the player make
			// their previous rank 4.
			if(player_id == AuthConnector.playerID && currentRow == 0)
			{
				previous_rank_no = previous_entered_num;
			}
			
			// A positive diff means the rank number went down, e.g. previous 5 and key 2 give diff
			// 3 with the up arrow. Markers stay hidden until OnTweenPosEnded.
			int diff = previous_rank_no - pair.Key;
			if(diff > 0)
			{
				go_rank.transform.Find("Label_diff").GetComponent<UILabel>().text	= Mathf.Abs(diff).ToString();
				go_rank.transform.Find("Label_diff").gameObject.SetActive(false);
				go_rank.transform.Find("Sprite_arrow").GetComponent<UISprite>().spriteName	= "comm_rank_up";
				go_rank.transform.Find("Sprite_arrow").gameObject.SetActive(false);
			}
			else if(diff < 0)
			{
				go_rank.transform.Find("Label_diff").GetComponent<UILabel>().text	= Mathf.Abs(diff).ToString();
				go_rank.transform.Find("Label_diff").gameObject.SetActive(false);
				go_rank.transform.Find("Sprite_arrow").GetComponent<UISprite>().spriteName	= "comm_rank_down";
				go_rank.transform.Find("Sprite_arrow").gameObject.SetActive(false);
			}
			else
			{
				go_rank.transform.Find("Label_diff").GetComponent<UILabel>().text	= string.Empty;
				go_rank.transform.Find("Label_diff").gameObject.SetActive(false);
				go_rank.transform.Find("Sprite_arrow").GetComponent<UISprite>().spriteName	= string.Empty;
				go_rank.transform.Find("Sprite_arrow").gameObject.SetActive(false);
			}
			
			if(point == 0)
			{
				go_rank.transform.Find("Label_diff").GetComponent<UILabel>().text	= string.Empty;
				go_rank.transform.Find("Label_diff").gameObject.SetActive(false);
				go_rank.transform.Find("Sprite_arrow").GetComponent<UISprite>().spriteName	= string.Empty;
				go_rank.transform.Find("Sprite_arrow").gameObject.SetActive(false);
			}
			
			if(player_id == AuthConnector.playerID)
			{
				m_playerLastRank = previous_rank_no;
				m_playerCurrentRank = pair.Key;
				m_rivalRowNum = m_playerLastRank-1;
				go_rank.transform.Find("Sprite_selected").gameObject.SetActive(true);
			}
			
			UITexture texFlag = go_rank.transform.Find("Texture_flag").gameObject.GetComponent<UITexture>();
			StartCoroutine(AssetBundleManager.instance.LoadTexture(
				"NationalFlag",nation, (Texture2D texture) => {
				texFlag.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				texFlag.mainTexture = texture;
				texFlag.MakePixelPerfect();
			}));
			
			go_rank.SetActive(true);
		}
		
		// With no change the markers stay hidden, and no animation or later reveal runs.
		if(m_playerCurrentRank == m_playerLastRank)
		{
			for(int i = 1; i < 7; i++)
			{
				m_RowTable[i].transform.Find("Label_diff").gameObject.SetActive(false);
				m_RowTable[i].transform.Find("Sprite_arrow").gameObject.SetActive(false);
			}
		}
		else
		{
			// Rebuilds the previous order by rotating rows. For example, with current 2 and
			// previous 5, swap(2,5), swap(2,4) and swap(2,3) leave the player's row in slot 5. The
			// rows now ranked 3 to 5 end in slots 2 to 4, each at its slot's position.
			for(int i = m_playerLastRank; i > m_playerCurrentRank; i--)
			{
				swap(m_playerCurrentRank,i);
			}
			StartChangeAnimation();
		}
		// Enabled only after the rows are filled, so Next and back key cannot act before that.
		clickEnable = true;
	}
	
	/// <summary>
	/// Exchanges both the array slots and the world positions of two rows, so the row objects trade
	/// places on screen as well.
	/// </summary>
	private void swap(int A, int B)
	{
		GameObject go_replace_temp = m_RowTable[A];
		m_RowTable[A] = m_RowTable[B];
		m_RowTable[B] = go_replace_temp;
		
		Vector3 pos_replace_temp = m_RowTable[A].transform.position;
		m_RowTable[A].transform.position = m_RowTable[B].transform.position;
		m_RowTable[B].transform.position = pos_replace_temp;
	}
	
	private void StartChangeAnimation()
	{
		
		// Each step moves the player's row, held in slot m_playerLastRank, up one slot and the
		// rival down one, then re-enters from the player tween's finish callback. For example,
		// previous 5 and current 2 run steps with rivals 4, 3 and 2.
		if(m_rivalRowNum >= m_playerCurrentRank)
		{
			TweenPosition tweenPositionPlayer = m_RowTable[m_playerLastRank].AddComponent<TweenPosition>();
			tweenPositionPlayer.from = new Vector3(0, m_row_Y_Value[m_rivalRowNum+1],0);
			tweenPositionPlayer.to = new Vector3(0,m_row_Y_Value[m_rivalRowNum],0);
			tweenPositionPlayer.duration = 0.2f;
			
			TweenPosition tweenPositionRival = m_RowTable[m_rivalRowNum].AddComponent<TweenPosition>();
			tweenPositionRival.from = new Vector3(0, m_row_Y_Value[m_rivalRowNum],0);
			tweenPositionRival.to = new Vector3(0,m_row_Y_Value[m_rivalRowNum+1],0);
			tweenPositionRival.duration = 0.2f;
			EventDelegate.Add(tweenPositionPlayer.onFinished, StartChangeAnimation, true);
			
			// The first step waits one second and later steps wait 0.15 seconds; the sound is
			// delayed to match.
			if(m_rivalRowNum == m_playerLastRank-1)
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
			// Places the end effect on the player's current rank slot, e.g. y 80 for rank 2, then
			// reveals the markers.
			Vector3 position_temp = aniRankChangeEnd.transform.localPosition;
			position_temp.y = m_row_Y_Value[m_playerCurrentRank];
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
	/// Turns on every row's change label and arrow that ShowResult left hidden.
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
		CloseResultUI();
	}
	

	private void CloseResultUI()
	{
		// Returns to the main scene and removes the back-key handler added in Start.
		TransitionManager.instance.TransitionRaceToMain();
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBackKey;
	}
}
