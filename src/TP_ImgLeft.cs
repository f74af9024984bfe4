/*
 * Shows a named sprite, at its original scale, from the tutorial atlas chosen by the player's
 * default card. An unknown name leaves the image unchanged.
 */
using UnityEngine;

public class TP_ImgLeft : TP_ImgBase
{
	public UISprite SprImg;

	public void SetImgLeft( string SprName )
	{
		UIAtlas atlas = SingletonBehaviour<TutorialManager>.Instance.m_TutorialAtlasList.GetAtlasByDefaultCard();
		UIAtlas.Sprite sprite = atlas.GetSprite( SprName );

		if (sprite != null)
		{
			SprImg.atlas = atlas;
			SprImg.spriteName = sprite.name;

			Singleton<ResourceManager>.Instance.SetSpriteOriginScale(SprImg);
		}
	}
}
