/*
 * A lazily created singleton that is not a scene component. It fetches the player's message box
 * from the server and keeps it split into two dictionaries keyed by message number. It also claims
 * rewards for one message or for all at once. Results arrive asynchronously through events:
 * messageBoxInfoResultSuccess after a fetch, the read events carrying the granted game_item_info,
 * and errorResult with the server result code on any failure. Both dictionaries stay null until
 * the first successful RequestMessageBox, so RemoveMessage, GetRewardMessageCount and
 * RemoveRewardMessage need that fetch to have completed. The read calls push the returned money,
 * car and card tables into DataManager but leave the local dictionaries unchanged.
 */
using System.Collections.Generic;
using tellalix.protocol;

public class MessageDataManager
{
	private static MessageDataManager m_instance;

	#region delegate
	public delegate void MessageBoxInfoResultSuccess();
	public event MessageBoxInfoResultSuccess messageBoxInfoResultSuccess;

	public delegate void MessageBoxReadResultSuccess(game_item_info itemInfo);
	public event MessageBoxReadResultSuccess messageBoxReadResultSuccess;

	public delegate void MessageBoxReadAllResultSuccess(game_item_info itemInfo);
	public event MessageBoxReadAllResultSuccess messageBoxReadAllResultSuccess;

	/// <summary>
	/// Every call in this class passes only the result code, so subscribers receive null for
	/// popUpTitle and popUpMessage.
	/// </summary>
	public delegate void ErrorResult(int errorCode, string popUpTitle = null, string popUpMessage = null);
	public event ErrorResult errorResult;
	#endregion

	/// <summary>
	/// Maps message number to message for every type except TYPE_EVENTACCUMULATIVERESULT; null
	/// until the first successful RequestMessageBox.
	/// </summary>
	private Dictionary<int, player_message_box_info> mMessageInfoDic;

	public Dictionary<int, player_message_box_info> messageInfoDic
	{
		get { return mMessageInfoDic; }
		set { mMessageInfoDic = value; }
	}

    /// <summary>
    /// Holds only TYPE_EVENTACCUMULATIVERESULT messages and is filled alongside mMessageInfoDic.
    /// </summary>
    private Dictionary<int, player_message_box_info> mMessageExchangeInfoDic;

    public Dictionary<int, player_message_box_info> messageExchangeInfoDic
    {
        get { return mMessageExchangeInfoDic; }
        set { mMessageExchangeInfoDic = value; }
    }

	/// <summary>
	/// Captured once in the constructor, so it keeps whatever DataManager.instance was when
	/// MessageDataManager.instance was first read.
	/// </summary>
	private DataManager dataMan;

	public MessageDataManager()
	{
		dataMan = DataManager.instance;
	}

	/// <summary>
	/// Creates the manager on first access; unlike the MonoBehaviour managers it needs no scene
	/// object.
	/// </summary>
	public static MessageDataManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new MessageDataManager();
			}

			return m_instance;
		}
	}

	/// <summary>
	/// Fetches the whole message box. The result arrives later through messageBoxInfoResultSuccess
	/// or errorResult, not through a return value.
	/// </summary>
	public void RequestMessageBox()
	{
		NetSender<
			gc_ls_player_message_box_req,
			gc_ls_player_message_box_ans
		> sender = new NetSender<gc_ls_player_message_box_req, gc_ls_player_message_box_ans>();

        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

		player_request_info request = sender.GetReq().GetRequestInfo();
		sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());
		sender.GetReq().SetRequestInfo(request);
		sender.GetReq().GetRequestInfo().SetPropTable((short)player_request_info_PropKey.REQUEST_GEMVIRTUAL_USED, 1);

		sender.Send((answer) =>
		{
			gc_ls_player_message_box_ans ans = (gc_ls_player_message_box_ans)answer;
			
			int result = ans.GetResult();
			if (result == (int)gc_ls_player_message_box_ans_Result.PLAYER_MESSAGEBOX_SUCCESS)
			{
				// Both dictionaries are replaced rather than cleared, so references taken earlier
				// from messageInfoDic or messageExchangeInfoDic keep pointing at the previous
				// contents.
				mMessageInfoDic = new Dictionary<int, player_message_box_info>();
				mMessageExchangeInfoDic = new Dictionary<int, player_message_box_info>();


				foreach (KeyValuePair<int, player_message_box_info> keyVal in
					ans.GetMessageBoxTable().GetMsgTable())
				{
					// Routes each message by its PLAYER_MESSAGEBOX_TYPE property; every type other
					// than TYPE_EVENTACCUMULATIVERESULT goes to the normal box.
					int mTemp = keyVal.Value.GetPropTable((short)player_message_box_info_PropKey.PLAYER_MESSAGEBOX_TYPE);
                    if (mTemp == (int)ePlayer_MessageBox_Type.TYPE_EVENTACCUMULATIVERESULT)
                    {
                        mMessageExchangeInfoDic.Add(keyVal.Key, keyVal.Value);
                    }
                    else
                    {
                        mMessageInfoDic.Add(keyVal.Key, keyVal.Value);
                    }
				}

				// An event with no subscribers is null, so each raise is guarded.
				if (messageBoxInfoResultSuccess != null)
				{
					messageBoxInfoResultSuccess();
				}
			}
			else
            {
                if (errorResult != null)
                {
                    errorResult(result);
                }
			}
		});
	}

    /// <summary>
    /// Claims one message: messageNo goes in REQUEST_PLAYER_MESSAGEBOX_KEY, and isNormalBox false
    /// also picks a card for the garage effect. The local dictionaries are left as they are;
    /// callers drop the entry with RemoveMessage.
    /// </summary>
    public void RequestMessageRead(int messageNo , bool isNormalBox)
	{
		NetSender<
			gc_ls_player_message_box_read_req,
			gc_ls_player_message_box_read_ans
		> sender = new NetSender<gc_ls_player_message_box_read_req, gc_ls_player_message_box_read_ans>();

        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

		player_request_info request = sender.GetReq().GetRequestInfo();
		request.SetPropTable((short)player_request_info_PropKey.REQUEST_PLAYER_MESSAGEBOX_KEY, messageNo);
		sender.GetReq().SetRequestInfo(request);
		sender.GetReq().GetRequestInfo().SetPropTable((short)player_request_info_PropKey.REQUEST_GEMVIRTUAL_USED, 1);

		sender.Send((answer) =>
		{
			gc_ls_player_message_box_read_ans ans = (gc_ls_player_message_box_read_ans)answer;

			int result = ans.GetResult();
			if (result == (int)gc_ls_player_message_box_read_ans_Result.PLAYER_MESSAGEBOX_READ_SUCCESS)
			{
				int achieveId = ans.GetAnswerInfo().GetPropTable((short)player_answer_info_PropKey.ANSWER_ACHIEVE_ID);
				// A positive ANSWER_ACHIEVE_ID is forwarded to GoogleAchieveManager; 0 or a
				// negative value sends nothing.
				if (achieveId > 0)
				{
					GoogleAchieveManager.SendAchievement(achieveId);
				}

                dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
                dataMan.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());

                // For a non-normal box, the key of the first card enumerated from the answer
                // becomes GarageDataManager.targetEffectCarNo. The loop stops after one entry, and
                // an empty card table leaves targetEffectCarNo unchanged.
                if (!isNormalBox)
                {
                    Dictionary<short, player_card_info> cardTable = ans.GetCardTableInfo().GetCardTable();

                    foreach (KeyValuePair<short, player_card_info> keyVal in cardTable)
                    {
                        GarageDataManager.targetEffectCarNo = keyVal.Key;
                        break;
                    }
                }

                // The card table is pushed to DataManager for both box kinds, after the effect car
                // has been picked.
                dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());

                game_item_info itemInfo = ans.GetItemTableInfo();

				if (messageBoxReadResultSuccess != null)
				{
                    messageBoxReadResultSuccess(itemInfo);
				}

			}
			else
			{
                if (errorResult != null)
                {
                    errorResult(result);
                }
			}
		});
	}

	/// <summary>
	/// Claims every message in one request. It updates the same DataManager tables as
	/// RequestMessageRead, but sends no message key and never sets targetEffectCarNo.
	/// </summary>
	public void RequestMessageReadAll()
	{
		NetSender<
			gc_ls_player_message_box_all_read_req,
			gc_ls_player_message_box_all_read_ans
		> sender = new NetSender<gc_ls_player_message_box_all_read_req, gc_ls_player_message_box_all_read_ans>();

        sender.GetReq().SetMoneyInfo(PlayerDataManager.instance.Get_player_money_info());

		player_request_info request = sender.GetReq().GetRequestInfo();
		sender.GetReq().SetRequestInfo(request);
		sender.GetReq().GetRequestInfo().SetPropTable((short)player_request_info_PropKey.REQUEST_GEMVIRTUAL_USED, 1);

		sender.Send((answer) =>
		{
			gc_ls_player_message_box_all_read_ans ans = (gc_ls_player_message_box_all_read_ans)answer;

			int result = ans.GetResult();
			if (result == (int)gc_ls_player_message_box_all_read_ans_Result.PLAYER_MESSAGEBOX_ALLREAD_SUCCESS)
			{
                int achieveId = ans.GetAnswerInfo().GetPropTable((short)player_answer_info_PropKey.ANSWER_ACHIEVE_ID);
                if (achieveId > 0)
                {
                    GoogleAchieveManager.SendAchievement(achieveId);
                }

                dataMan.UpdatePlayerMoneyInfo(ans.GetMoneyInfo().GetPropTable());
                dataMan.UpdatePlayerCarInfoDic(ans.GetCarTableInfo().GetCarTable());
                dataMan.UpdatePlayerCardInfoDic(ans.GetCardTableInfo().GetCardTable());

                game_item_info itemInfo = ans.GetItemTableInfo();

                if (messageBoxReadAllResultSuccess != null)
                {
                    messageBoxReadAllResultSuccess(itemInfo);
                }
			}
			else
			{
                if (errorResult != null)
                {
                    errorResult(result);
                }
			}
		});

	}

    /// <summary>
    /// Looks in the normal box first and removes from the exchange box only when the key is not
    /// there; an unknown messageNo is ignored. Both dictionaries must already exist.
    /// </summary>
    public void RemoveMessage(int messageNo)
    {
		if (mMessageInfoDic.ContainsKey(messageNo))
		{
			mMessageInfoDic.Remove(messageNo);
		}
        else if (mMessageExchangeInfoDic.ContainsKey(messageNo))
        {
            mMessageExchangeInfoDic.Remove(messageNo);
        }
    }

	/// <summary>
	/// Counts only messages in mMessageInfoDic whose PLAYER_MESSAGEBOX_ACTION is ITEM; exchange
	/// messages are never counted.
	/// </summary>
	public int GetRewardMessageCount()
	{
		int count = 0;
		foreach (KeyValuePair<int, player_message_box_info> keyVal in mMessageInfoDic)
		{
			int type = keyVal.Value.GetPropTable((short)player_message_box_info_PropKey.PLAYER_MESSAGEBOX_ACTION);
            if (type == (int)ePlayer_MessageBox_Action.PLAYER_MESSAGEBOX_ACTION_ITEM)
			{
				count++;
			}
		}

		return count;
	}

	public void RemoveRewardMessage()
	{
		// Keys are gathered first because removing from a Dictionary while enumerating it throws
		// InvalidOperationException.
		List<int> removeKeyList = new List<int>();
		foreach (KeyValuePair<int, player_message_box_info> keyVal in mMessageInfoDic)
		{
            int type = keyVal.Value.GetPropTable((short)player_message_box_info_PropKey.PLAYER_MESSAGEBOX_ACTION);
            if (type == (int)ePlayer_MessageBox_Action.PLAYER_MESSAGEBOX_ACTION_ITEM)
			{
				removeKeyList.Add(keyVal.Key);
			}
		}

		foreach (int key in removeKeyList)
		{
			mMessageInfoDic.Remove(key);
		}
	}
}
