using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Loads the texture of the clan atlas that the clan screens share (UIClanner, UIClanMember) from the
/// UIAtlasTexture bundle, once while it stays loaded, then calls the screen back; UnloadAtlas releases it.
/// </summary>
public class UIClanAtlasLoader
{
	private const string textureName = "ClanAtlas";

	private static UIClanAtlasLoader m_instance;

	public static UIClanAtlasLoader instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new UIClanAtlasLoader();
			return m_instance;
		}
	}

	/// <summary>
	/// Runs in the caller's coroutine; onLoaded runs once the atlas has its texture.
	/// </summary>
	public IEnumerator LoadAtlas(Action onLoaded, UIAtlas atlas)
	{
		if (atlas.spriteMaterial.mainTexture == null)
		{
			yield return AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", textureName, (texture) => {
				atlas.spriteMaterial.mainTexture = texture;
			});
		}
		onLoaded();
	}

	public void UnloadAtlas(UIAtlas atlas)
	{
		if (atlas.spriteMaterial.mainTexture == null)
			return;
		Resources.UnloadAsset(atlas.spriteMaterial.mainTexture);
		atlas.spriteMaterial.mainTexture = null;
	}
}
