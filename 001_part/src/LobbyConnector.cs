using UnityEngine;
using System;
using System.Collections;
using tellalix.protocol;

/// <summary>
/// Lobby calls made outside a screen's own NetSender use. Unregister is run as a coroutine by its caller.
/// </summary>
public class LobbyConnector {

	private static LobbyConnector m_instance;

	public static LobbyConnector instance {
		get {
			if (m_instance == null)
				m_instance = new LobbyConnector();
			return m_instance;
		}
	}

	/// <summary>
	/// onComplete gets (answer arrived, result) for an answer, or (false, error code) when the request failed.
	/// </summary>
	public IEnumerator Unregister(Action<bool, short> onComplete) {
		bool done = false;

		NetSender<gc_ls_player_unregister_req, gc_ls_player_unregister_ans> sender = new NetSender<gc_ls_player_unregister_req, gc_ls_player_unregister_ans>();
		sender.onError = (short code) => {
			done = true;
			onComplete(false, code);
		};
		sender.Send((gc_ls_player_unregister_ans ans) => {
			done = true;
			onComplete(true, ans.GetResult());
		});

		while (!done)
			yield return null;
	}
}
