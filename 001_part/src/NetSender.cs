using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.BZip2;
using SpringCat.NET.Wave;
using tellalix;
using tellalix.protocol;

/// <summary>
/// One request to the server. The body is the request's 4-byte TypeInfo id (little-endian) followed by the
/// serialized request, posted over HTTP to the lobby once the login answer gave its address, to the auth server
/// before that. The answer comes back the same way; a gc_compressed_ans holds a 4-byte size and the BZip2 data of
/// the real answer (id and body). The callback runs on the frame loop, only when an answer of type Ans arrived.
/// </summary>
public class NetSender<Req, Ans> where Req : IObjectBase, new() where Ans : IObjectBase, new() {

	private Req req = new Req();

	/// <summary>
	/// When set, a failed request reports its error code here (10002 no answer, 10013 unreadable answer) instead
	/// of going to RequestErrorHandler.
	/// </summary>
	public Action<short> onError;

	public NetSender() {
	}

	public Req GetReq() {
		return req;
	}

	public void Send(Action<Ans> callback) {
		NetSenderHost.instance.StartCoroutine(Post(callback));
	}

	private IEnumerator Post(Action<Ans> callback) {
		MemoryStream body = new MemoryStream();
		body.Write(BitConverter.GetBytes(req.RuntimeTypeInfo().Id), 0, 4);
		req.Serialize(body);

		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers["Content-Type"] = "application/octet-stream";
		WWW www = new WWW(GetUrl(), body.ToArray(), headers);
		yield return www;

		if (www.error != null) {
			Fail(10002, www.error);
			yield break;
		}

		Ans ans;
		if (!ReadAnswer(www.bytes, out ans)) {
			Fail(10013, "unreadable answer to " + typeof(Req).Name);
			yield break;
		}

		// The login answer names the lobby; every later request goes there.
		gc_ls_player_login_ans login = (object)ans as gc_ls_player_login_ans;
		if (login != null && !string.IsNullOrEmpty(login.GetTextTable(prop.lobby_ip))) {
			AuthConnector.instance.lobbyIp = login.GetTextTable(prop.lobby_ip);
			AuthConnector.instance.lobbyPort = login.GetAnswerInfo().GetPropTable(prop.lobby_port);
		}

		callback(ans);
	}

	private static string GetUrl() {
		AuthConnector connector = AuthConnector.instance;
		if (string.IsNullOrEmpty(connector.lobbyIp))
			return "http://" + connector.AuthIP + ":" + connector.AuthPort + "/";
		return "http://" + connector.lobbyIp + ":" + connector.lobbyPort + "/";
	}

	private void Fail(short code, string error) {
		Debug.LogWarning("NetSender " + typeof(Req).Name + ": " + error);
		if (onError != null)
			onError(code);
		else
			RequestErrorHandler.instance.ShowNetworkErrorPopup();
	}

	private static bool ReadAnswer(byte[] data, out Ans ans) {
		ans = new Ans();
		if (data == null || data.Length < 4)
			return false;

		uint id = BitConverter.ToUInt32(data, 0);
		if (id == gc_compressed_ans.StaticTypeInfo().Id) {
			gc_compressed_ans compressed = new gc_compressed_ans();
			if (!compressed.Deserialize(new MemoryStream(data, 4, data.Length - 4)))
				return false;
			data = Decompress(compressed.GetData());
			if (data == null || data.Length < 4)
				return false;
			id = BitConverter.ToUInt32(data, 0);
		}

		return id == ans.RuntimeTypeInfo().Id && ans.Deserialize(new MemoryStream(data, 4, data.Length - 4));
	}

	/// <summary>
	/// 4-byte little-endian uncompressed size, then the BZip2 stream. Null when the data is not that.
	/// </summary>
	private static byte[] Decompress(byte[] source) {
		try {
			MemoryStream input = new MemoryStream(source);
			int size = new BinaryReader(input).ReadInt32();
			MemoryStream output = new MemoryStream();
			new BZip2InputStream(input).CopyTo(output);
			return output.Length == size ? output.ToArray() : null;
		}
		catch (Exception) {
			return null;
		}
	}
}

/// <summary>
/// Runs the NetSender coroutines on the frame loop, on an object that survives scene loads.
/// </summary>
public class NetSenderHost : MonoBehaviour {

	private static NetSenderHost m_instance;

	public static NetSenderHost instance {
		get {
			if (m_instance == null) {
				GameObject go = new GameObject("NetSender");
				DontDestroyOnLoad(go);
				m_instance = go.AddComponent<NetSenderHost>();
			}
			return m_instance;
		}
	}
}
