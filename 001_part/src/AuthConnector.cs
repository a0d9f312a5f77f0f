using UnityEngine;
using System;
using tellalix;

/// <summary>
/// Who the client is (player, language, platform, country, device) and where the servers are: the auth server
/// from ServerInfo (BundleData.SetAuthIP) and the lobby from the login answer (NetSender).
/// </summary>
public class AuthConnector {

	private static AuthConnector m_instance;

	public static AuthConnector instance {
		get {
			if (m_instance == null)
				m_instance = new AuthConnector();
			return m_instance;
		}
	}

	public static long playerID = 0;
	public static int languageCode = prop.lang_en;
	public static int platformNo = 1;
	public static string countryCode = "US";
	public static string deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
	public static bool isInvitedUser = false;

	public string AuthIP;
	public int AuthPort;
	public string lobbyIp;
	public int lobbyPort;

	public string CountryCode {
		get { return countryCode; }
	}
}
