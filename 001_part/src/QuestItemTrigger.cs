using UnityEngine;

/// <summary>
/// Holds the quest key and list slot for a quest row; the cancel button reads it from its parent.
/// </summary>
public class QuestItemTrigger : MonoBehaviour {
	public int ItemNo;
	public int QuestNo;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
