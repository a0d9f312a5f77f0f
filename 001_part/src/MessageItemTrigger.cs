using UnityEngine;

/// <summary>
/// A row of the mailbox (MessageScrollList): a click selects its message.
/// </summary>
public class MessageItemTrigger : MonoBehaviour
{
	public int msgNo;

	void OnClick()
	{
		GameObject.Find("Message(Clone)").GetComponent<MessageUIManager>().SelectMessage(msgNo);
	}
}
