using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Common;

/// <summary>
/// Plain downloads of the boot: the server info (a blocking request, before anything else runs) and the
/// language files listed in it.
/// </summary>
public class WWWDownloader : MonoBehaviour
{
	public delegate void OnDownloadComplete(string language);

	private static WWWDownloader m_instance;

	public static WWWDownloader instance
	{
		get {
			if (m_instance == null) {
				GameObject go = new GameObject("WWWDownloader");
				DontDestroyOnLoad(go);
				m_instance = go.AddComponent<WWWDownloader>();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// GETs url and returns the body, or null when the server cannot be reached, answers with an error
	/// status or takes longer than Def.requestTimeOut. headers may be null.
	/// </summary>
	public string LoadServerString(string url, Dictionary<string, string> headers)
	{
		try {
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.Timeout = Def.requestTimeOut * 1000;
			request.ReadWriteTimeout = Def.requestTimeOut * 1000;
			if (headers != null) {
				foreach (KeyValuePair<string, string> kv in headers)
					request.Headers[kv.Key] = kv.Value;
			}
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8)) {
				return reader.ReadToEnd();
			}
		}
		catch (Exception e) {
			Debug.LogWarning("LoadServerString " + url + ": " + e.Message);
			return null;
		}
	}

	/// <summary>
	/// Downloads each language of the server info's "Language" list ({"name", "url"} entries) into
	/// BundleData.languageFiles by name, then calls onComplete once with the last name (empty when the list is
	/// empty). A file that fails to download is left out.
	/// </summary>
	public void GetLanguage(List<object> language, OnDownloadComplete onComplete)
	{
		StartCoroutine(DownloadLanguage(language, onComplete));
	}

	private IEnumerator DownloadLanguage(List<object> language, OnDownloadComplete onComplete)
	{
		string lastName = string.Empty;
		if (language != null) {
			foreach (object entry in language) {
				Dictionary<string, object> file = entry as Dictionary<string, object>;
				if (file == null || !file.ContainsKey("name") || !file.ContainsKey("url"))
					continue;
				string name = file["name"] as string;
				WWW www = new WWW(file["url"] as string);
				yield return www;
				if (string.IsNullOrEmpty(www.error)) {
					BundleData.languageFiles[name] = www.text;
					lastName = name;
				}
				else {
					Debug.LogWarning("language " + name + ": " + www.error);
				}
			}
		}
		onComplete(lastName);
	}
}
