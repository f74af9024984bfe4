/*
 * Base behaviour for pumpkin movie clips. On start it takes the clip from the MovieClipBehaviour,
 * stops it at frame 0 and hides the object. Each draw helper clears the clip's graphics first, so
 * a clip shows one image at a time, and a null texture, material or sprite leaves it blank.
 */
using UnityEngine;

using pumpkin.display;

public class BasePumpkinBehaviour : PumpkinBehaviour
{
	public MovieClip root;

	public override void OnStart()
	{
		root = GetComponent<MovieClipBehaviour>().movieClip;
		
		if (root != null)
		{
			root.gotoAndStop(0);
			// The object is hidden only when a clip was found.
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Empty hook that subclasses may override.
	/// </summary>
	public virtual void setTextureClear()
	{

	}

	public void setTexture(MovieClip mc, Texture2D texture)
	{
		mc.graphics.clear();

		// Centred on the origin: a 100 by 60 texture draws at (-50, -30, 100, 60).
		if (texture != null)
			mc.graphics.drawRectUV(texture, new Rect(0, 0, 1, 1), new Rect(-texture.width/2, -texture.height/2, texture.width, texture.height)); 

	}

	public void setTexture(MovieClip mc, Texture2D texture, float x, float y)
	{
		mc.graphics.clear();

		if (texture != null)
			mc.graphics.drawRectUV(texture, new Rect(0, 0, 1, 1), new Rect(x, y, texture.width, texture.height)); 
	}

	public void setTexture(MovieClip mc, Texture2D texture, float scale)
	{
		mc.graphics.clear();

		if (texture != null)
			mc.graphics.drawRectUV(texture, new Rect(0, 0, 1, 1), new Rect(-texture.width* scale/2, -texture.height*scale/2, texture.width*scale, texture.height*scale)); 
	}

	public void setTexture(MovieClip mc, Texture2D texture, float Posx, float Posy, float Scale)
	{
		mc.graphics.clear();

		if (texture != null)
			mc.graphics.drawRectUV(texture, new Rect(0, 0, 1, 1), new Rect(Posx, Posy, texture.width * Scale, texture.height * Scale)); 


	}

	public void SetMaterial(MovieClip mc, Material mat, float width, float height)
	{
		mc.graphics.clear();

		if (mat != null)
			mc.graphics.drawRectUV(mat, new Rect(0, 0, 1, 1), new Rect(-width / 2, -height / 2, width, height)); 

	}
	public void SetMaterial(MovieClip mc, Material mat, float width, float height, float Posx, float Posy, float Scale)
	{
		mc.graphics.clear();

		if (mat != null)
			mc.graphics.drawRectUV(mat, new Rect(0, 0, 1, 1), new Rect(Posx, Posy, width * Scale, height * Scale)); 
	}


	public void setTexture(MovieClip mc, UISprite spr)
	{
		mc.graphics.clear();


		if (spr == null)
			return;


		Texture2D texture2d = spr.mainTexture as Texture2D;

		if (texture2d != null)
		{
			Vector3 scale = spr.transform.localScale;
			Rect rc = spr.outerUV;

			// The V coordinate is flipped as 1 - top - height, so a sprite UV with top 0.2 and
			// height 0.3 samples from 0.5. Size comes from the sprite's local scale, centred on
			// the origin.
			mc.graphics.drawRectUV(texture2d, new Rect(rc.left, 1 - rc.top - rc.height, rc.width, rc.height), new Rect(-0.5f*scale.x, -0.5f*scale.y, scale.x, scale.y));

		}
	}

	public void setClear(MovieClip mc)
	{
		mc.graphics.clear();
	}

}
