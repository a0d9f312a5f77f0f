using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Swaps the menu screens. LoadUI puts the new menu (prefab assetName of bundleName) next to the one that asked
/// for it, under the UI camera; the prefab's screen behaviour then builds the screen in its Start. The menu
/// that asked stays until the new one calls DestroyBeforeMenu, so a screen can still retry its first request
/// on the old one; DestroyBeforeMenu then removes it and releases its atlas texture unless the new menu uses
/// the same atlas.
/// </summary>
public class LoadMenuManager : MonoBehaviour
{
	private static LoadMenuManager m_instance;

	public static LoadMenuManager instance
	{
		get { return m_instance; }
	}

	private GameObject m_currentMenu;
	private GameObject m_beforeMenu;
	private UIAtlas m_beforeAtlas;
	private UIAtlas m_beforeSubAtlas;
	private bool m_keepBeforeAtlas;
	private GameObject m_loadingProgress;

	void Awake()
	{
		if (m_instance == null) {
			m_instance = this;
			DontDestroyOnLoad(gameObject);
			m_loadingProgress = transform.Find("LoadingProgress").gameObject;
			m_loadingProgress.SetActive(false);
		} else {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// The menu shown now (the last one LoadUI made).
	/// </summary>
	public GameObject currentMenu
	{
		get { return m_currentMenu; }
	}

	/// <summary>
	/// Loads menu assetName of bundleName. beforeMenu is the menu that asks (null at boot); its atlases are
	/// released by the next DestroyBeforeMenu unless keepBeforeAtlas.
	/// </summary>
	public IEnumerator LoadUI(string bundleName, string assetName, GameObject beforeMenu, UIAtlas beforeAtlas, UIAtlas beforeSubAtlas = null, bool keepBeforeAtlas = false)
	{
		ShowLoadingProgress();

		GameObject prefab = null;
		yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>(bundleName, assetName, (loaded) => {
			prefab = loaded;
		}));

		if (prefab == null) {
			HideLoadingProgress();
			GameManager.instance.OnAssetBundleLoadError(bundleName, assetName);
			yield break;
		}

		// A menu still waiting for its successor's DestroyBeforeMenu goes now.
		if (m_beforeMenu != null && m_beforeMenu != beforeMenu)
			Destroy(m_beforeMenu);

		m_beforeMenu = beforeMenu;
		m_beforeAtlas = beforeAtlas;
		m_beforeSubAtlas = beforeSubAtlas;
		m_keepBeforeAtlas = keepBeforeAtlas;

		Transform parent = beforeMenu != null && beforeMenu.transform.parent != null
			? beforeMenu.transform.parent
			: GameObject.Find("UI Root/Camera").transform;

		GameObject menu = NGUITools.AddChild(parent.gameObject, prefab);
		menu.name = assetName + "(Clone)";
		m_currentMenu = menu;

		HideLoadingProgress();
	}

	/// <summary>
	/// Called by the new menu once it stands: removes the menu it replaced and releases that menu's atlas
	/// textures, except an atlas named atlasName (the new menu's own).
	/// </summary>
	public void DestroyBeforeMenu(string atlasName)
	{
		if (m_beforeMenu != null && m_beforeMenu != m_currentMenu)
			Destroy(m_beforeMenu);
		m_beforeMenu = null;

		if (!m_keepBeforeAtlas) {
			UnloadAtlas(m_beforeAtlas, atlasName);
			UnloadAtlas(m_beforeSubAtlas, atlasName);
		}
		m_beforeAtlas = null;
		m_beforeSubAtlas = null;
		m_keepBeforeAtlas = false;
	}

	private static void UnloadAtlas(UIAtlas atlas, string keepName)
	{
		if (atlas == null || atlas.name == keepName || atlas.spriteMaterial == null || atlas.spriteMaterial.mainTexture == null)
			return;
		Resources.UnloadAsset(atlas.spriteMaterial.mainTexture);
		atlas.spriteMaterial.mainTexture = null;
	}

	/// <summary>
	/// Covers the screen while a menu loads or a request runs.
	/// </summary>
	public void ShowLoadingProgress()
	{
		m_loadingProgress.SetActive(true);
	}

	public void HideLoadingProgress()
	{
		m_loadingProgress.SetActive(false);
	}
}
