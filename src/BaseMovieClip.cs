/*
 * MovieClip base that scales its content to the screen height against a 640-pixel reference and
 * centres it on screen; on a 1080-high screen the scale is 1.6875. setPosition moves the clip in
 * reference units, and the setTexture overloads draw textures at that same scale.
 */
using UnityEngine;

using pumpkin.display;
using pumpkin.geom;

public class BaseMovieClip : MovieClip
{
	public MovieClip	root;

	public float		scale;
	public float		posX;
	public float		posY;


	public BaseMovieClip(string uri) : base(uri)
	{
		root	= this;
		scale	= Screen.height / 640f;
		// Screen.width / 2 divides integers before becoming float, so a width of 1081 gives 540.
		posX	= Screen.width / 2;
		posY	= Screen.height / 2;

		this.scaleX = scale;
		this.scaleY = scale;

		this.x = posX;
		this.y = posY;
	}

	public void setPosition(float px, float py)
	{
		// Adds to the current position, so repeated calls accumulate; an offset of 100 at scale
		// 1.5 moves the clip 150.
		this.x += px * scale;
		this.y += py * scale;
	}

	public void setTexture(MovieClip mc, Texture2D texture)
	{
		float width = 0;
		float height = 0;

		float width_s = 0;
		float height_s = 0;


		// Below 1 the size is multiplied by the scale, so the texture shrinks; at
		// 0.5 a 100 px texture draws 50 wide.
		if(scale < 1)
		{
			width = (texture.width *scale)/ 2;
			height = (texture.height*scale) / 2;

			width_s = (texture.width *scale);
			height_s = (texture.height*scale);
		}
		else
		{
			width = (texture.width * scale) / 2;
			height = (texture.height * scale) / 2;
			
			width_s = (texture.width * scale);
			height_s = (texture.height * scale);
		}

		// The rectangle starts at minus half the scaled size, so the texture is centred on the
		// clip's origin.
		mc.graphics.drawRectUV(texture, new Rect(0, 0, 1, 1), new Rect(-width, -height, width_s, height_s));
	}

	public void setTexture(MovieClip mc, Texture2D texture, float x, float y)
	{
		float width = 0;
		float height = 0;
		
		if(scale < 1)
		{
			width = (texture.width*scale);
			height = (texture.height*scale);
		}
		else
		{
			width = (texture.width*scale);
			height = (texture.height*scale);
		}
		// The top-left corner goes at x, y, which are not scaled; only the size is.
		mc.graphics.drawRectUV(texture, new Rect(0, 0, 1, 1), new Rect(x, y, width, height));
	}

}
