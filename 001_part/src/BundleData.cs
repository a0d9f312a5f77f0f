/*
 * Holds the server-info reply fetched at startup. CheckAssetBundles downloads it, parses the JSON
 * into a private dictionary and copies selected fields into statics and other singletons.
 * GetBundleList, GetEmergencyMessage, GetUpdateInfo and SetAuthIP read that same dictionary, so
 * CheckAssetBundles has to run first. GetLanguageFile later starts the language downloads from the
 * parsed language info and passes completion on to a stored callback.
 */
using UnityEngine;
using System;
using ICSharpCode;
using Common;
using System.Collections.Generic;
using MiniJSON;
using tellalix.protocol;

public class BundleData {

    public static Dictionary<string, string> languageFiles = new Dictionary<string, string>();
    public static string jsonString = null;
    public static string assetUrl;
    public static string serverName = String.Empty;
    public delegate void OnLanguageComplete();
	public static string languageUrl;
    public static bool recordEnable = false;

    public static Dictionary<string, object> fontInfo;
	
	/// <summary>
	/// The language argument is ignored. Completion goes to whichever callback the latest
	/// GetLanguageFile call stored in _onComplete.
	/// </summary>
	public static void OnLanguageDownloaded(string lanugage)
	{
		_onComplete();
	}
	public static OnLanguageComplete _onComplete;
	/// <summary>
	/// Needs fontInfo from CheckAssetBundles. The callback is stored before the download starts so
	/// that OnLanguageDownloaded can find it.
	/// </summary>
	public static void GetLanguageFile(OnLanguageComplete onComplete)
	{
		List<object> language = fontInfo["Language"] as List<object>;
		
		_onComplete = onComplete;
		
		WWWDownloader.instance.GetLanguage(language, new WWWDownloader.OnDownloadComplete(OnLanguageDownloaded));
			
		
	}


    private static Dictionary<string, object> dict;

    public static int requestTimeout;

    public static Dictionary<string, object> GetBundleList() {
        Dictionary<string, object> bundle_info = dict["bundle_list"] as Dictionary<string, object>;

        return bundle_info;
    }





    public static void SetAuthIP() {

        try{
        Dictionary<string, object> authDict = dict["auth_server"] as Dictionary<string, object>;

        string ip = authDict["ip"] as string;
        // MiniJSON returns integers as boxed long, so the value is unboxed as Int64 before it is
        // narrowed to int. A missing key or a wrong type leaves the connector's previous address
        // unchanged.
        int port = (int)(Int64)authDict["port"];

        AuthConnector.instance.AuthIP = ip;
        AuthConnector.instance.AuthPort = port;
        }
        catch(Exception){}

    }





    public static string GetEmergencyMessage() {
        // Returns null when the key is absent, when the value is not an object, or when dict was
        // never parsed, because every exception is caught.
        try {
            Dictionary<string, object> emergencyDic= (Dictionary<string, object>)dict["emergency"];
            string message = (string)emergencyDic["message"];
            return message;
        }
        catch (Exception) {
            return null;
            }
    }

    /// <summary>
    /// 아이폰, 안드로이드 업데이트 웹페이지 정보 받아오기.
    /// </summary>
    public static Dictionary<string, object> GetUpdateInfo() {
        try {

			Dictionary<string, object> updatePage = null;

			updatePage = (Dictionary<string, object>)dict["update"];

            return updatePage;
        }
        catch (Exception) {
            return null;
        }

    }

    



    public static bool CheckAssetBundles() {

        GameManager.instance.ShowDownloadList(1, 1, "bundle list");

		//이 클라이언트 버전이 타이틀 서버에 가능한지 묻고 text로 결과값을 받는다.
        string url = (Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://game-server.example/") + "api/v1/ServerInfo?platform_no=" + AuthConnector.platformNo + "&lang_no=" + AuthConnector.languageCode + "&client_ver=" + 85 + "&device_id=" + AuthConnector.deviceUniqueIdentifier + "&country_code=" + AuthConnector.countryCode;

        // A null reply fails the check before any parsing takes place.
        jsonString = WWWDownloader.instance.LoadServerString(url, null);

        if (jsonString == null) {
            return false;
        }
        
        try { 
        
            dict = Json.Deserialize(jsonString) as Dictionary<string, object>;
            
            // Each optional field sits in its own try, so a missing key only leaves that static at
            // its previous value. The fields after them are required, and a failure on any of them
            // jumps to the outer catch.
            try {
                assetUrl = dict["asset_url"] as string;
            }
            catch(Exception) {
            }

            
            try {
                serverName = dict["server_name"] as string;
                
            }
            catch(Exception) { }
                                                

            try {
                recordEnable = (bool)dict["record_enable"];
            }
            catch(Exception) {}
            
            fontInfo = dict["language_info"] as Dictionary<string,object>;

            requestTimeout = (int)(Int64)dict["request_timeout"];
            Def.SetTimeOut(requestTimeout);

            SetAuthIP();


            RankData.instance.ClearNetworkError();
        }
        catch (Exception) {
            // Even when parsing fails partway, the check still passes if the reply carries a
            // non-empty emergency message or an update section, so the caller can act on those.
            // Otherwise it fails.
            if (GetEmergencyMessage() != null && GetEmergencyMessage() != String.Empty) {
                return true;
            }
            if (GetUpdateInfo() != null) {
                return true;
            }
            return false;
        }
        
        return true;
    }

    

}
