/*
 * Pixel-editing helpers for Texture2D. They fill a texture, recolor it while keeping each pixel's
 * alpha, or stamp a PicWidth by PicHeight block of colors onto the texture at (StartX, StartY). A
 * block source is read with index i * PicWidth + j, where i counts rows up from StartY and j
 * counts columns from StartX. None of the methods calls Apply, so the caller must apply the
 * texture before the changes show on the GPU.
 */
using UnityEngine;
using UnityEngine.UI;



public static class SetColor
{  
	//设置颜色
	public static void SetColor32(ref Color ColorToSet, float r,float g,float b,float a)
	{
		ColorToSet.g = g;
		ColorToSet.r = r;
		ColorToSet.b = b;
		ColorToSet.a = a;
	}

	public static void SetColor32(Texture2D in_Tex, Color RemoveColorChangeTo)
	{ 
		for(int i = 0;i < in_Tex.height;i++)
		{
			for(int j = 0;j < in_Tex.width;j++)
			{
				in_Tex.SetPixel(j,i,RemoveColorChangeTo);
			}
		}
	}

	/// <summary>
	/// Replaces every pixel at once, so the array needs one entry per pixel, in the bottom-up row
	/// order that GetPixels returns.
	/// </summary>
	public static void SetColors(Texture2D in_Tex, Color[] RemoveColorChangeTo)
	{
		in_Tex.SetPixels(RemoveColorChangeTo);
	}

	/// <summary>
	/// Gives every pixel the target RGB but keeps its own alpha; for example, pixel (0.2, 0.3, 0.4,
	/// 0.5) with a red target becomes (1, 0, 0, 0.5).
	/// </summary>
	public static void SetColors(Texture2D in_Tex, Color RemoveColorChangeTo)
	{ 
		Color[] tempColor = in_Tex.GetPixels();
		for(int i = 0;i < in_Tex.height;i++)
		{
			for(int j = 0;j < in_Tex.width;j++)
			{
				SetColor32(ref tempColor[i * in_Tex.width + j],RemoveColorChangeTo.r,RemoveColorChangeTo.g,
				                                              RemoveColorChangeTo.b,tempColor[i * in_Tex.width + j].a);
				in_Tex.SetPixel(j,i,tempColor[i * in_Tex.width + j]);
			}
		}
	}

	/// <summary>
	/// Source pixels with alpha 0 are skipped. Over a transparent destination the source is copied.
	/// Otherwise Lerp blends by source alpha, which mixes alpha too: destination (0, 0, 0, 1) under
	/// source (1, 1, 1, 0.25) becomes (0.25, 0.25, 0.25, 0.8125).
	/// </summary>
	public static void SetColors(Texture2D in_Tex, Color[] RemoveColor, int StartX, int StartY, int PicWidth, int PicHeight)
	{
		Color tempColor = new Color ();
		for(int i = 0;i < PicHeight; i++)
		{
			for(int j = 0;j < PicWidth; j++)
			{
				if(RemoveColor[i * PicWidth + j].a > 0)
				{
					if(in_Tex.GetPixel(StartX + j, StartY + i).a > 0)
					{
						tempColor = Color.Lerp(in_Tex.GetPixel(StartX + j, StartY + i), RemoveColor[i * PicWidth + j],
						                       RemoveColor[i * PicWidth + j].a);
					}
					else
					{
						tempColor = RemoveColor[i * PicWidth + j];
					}
					in_Tex.SetPixel(StartX + j, StartY + i, tempColor);
				}
	         }
       }
	}


	public static void SetColors(Texture2D in_Tex, Color[] RemoveColorChangeTo, int startX, int startY, int width, int height, bool lerpAlpha)
	{
		Color[] tempcolor = in_Tex.GetPixels(startX, startY, width, height);
        if(lerpAlpha)
        {
            SetColors(in_Tex, RemoveColorChangeTo, startX, startY, width, height);
        }
        else
        {
		for(int i = 0;i < height;i++)
		{
			for(int j = 0; j < width;j++)
			{
				// Without lerpAlpha, a source pixel overwrites the destination only where the
				// destination's alpha is higher: destination alpha 0.8 against source 0.5 takes
				// the source, while 0.3 keeps its own color.
				if(tempcolor[i * width + j].a > RemoveColorChangeTo[i * width + j].a)
				{
				    in_Tex.SetPixel(j + startX, i + startY, RemoveColorChangeTo[i * width + j]);
				}
			    }
		     }
        }
	}

	//设置到指定颜色，但仍保留其透明度
	public static void SetColors(Texture2D in_Tex, Color[] RemoveColor, int StartX, int StartY, int PicWidth, int PicHeight, Color RemoveColorChangeTo)
	{
		// Every pixel in the block is written, including those whose mask alpha is 0, which become
		// fully transparent.
		Color tempColor = new Color ();
		for(int i = 0;i < PicHeight;i++)
		{
			for(int j = 0;j < PicWidth;j++)
			{
				SetColor32(ref tempColor,RemoveColorChangeTo.r,RemoveColorChangeTo.g,
				         RemoveColorChangeTo.b, RemoveColor[i * PicWidth + j].a);
				in_Tex.SetPixel(StartX + j, StartY + i,tempColor);
			}
		}
	}

	//若有色彩透明，则lerp颜色，否则直接设置成目标颜色，并将结果颜色存储在in_TEXColored数组里
	public static void SetColors(Texture2D in_Tex, Color[] RemoveColor, int StartX, int StartY, int PicWidth, int PicHeight, Color RemoveColorChangeTo, Color[] in_TexColored)
	{
		Color tempColor = new Color ();
		for(int i = 0;i < PicHeight; i++)
		{
			for(int j = 0;j < PicWidth; j++)
			{
				if(RemoveColor[i * PicWidth + j].a > 0)
				{
					// The current color comes from in_TexColored, a whole-texture array indexed
					// (StartY + i) * in_Tex.width + StartX + j, rather than from the texture.
					// Results go only to the texture.
					if(in_TexColored[(StartY + i) * in_Tex.width + StartX + j].a > 0)
					{
						tempColor = Color.Lerp(in_TexColored[(StartY + i) * in_Tex.width + StartX + j], RemoveColorChangeTo,
						                       RemoveColor[i * PicWidth + j].a);
					}
					else
					{
						SetColor32(ref tempColor,RemoveColorChangeTo.r,RemoveColorChangeTo.g,RemoveColorChangeTo.b,RemoveColor[i * PicWidth + j].a);
					}
					in_Tex.SetPixel(StartX + j, StartY + i, tempColor);
				}
	         }
       }
	}
	
	/// <summary>
	/// Like the previous overload, but each result is also stored back into in_TexColored, so later
	/// calls blend over what this one wrote.
	/// </summary>
	public static void SetColors(Texture2D in_Tex, Color[] RemoveColor, int StartX, int StartY, int PicWidth, int PicHeight, Color RemoveColorChangeTo, ref Color[] in_TexColored)
	{
		Color tempColor = new Color ();
		for(int i = 0;i < PicHeight; i++)
		{
			for(int j = 0;j < PicWidth; j++)
			{
				if(RemoveColor[i * PicWidth + j].a > 0)
				{
					if(in_TexColored[(StartY + i) * in_Tex.width + StartX + j].a > 0)
					{
						tempColor = Color.Lerp(in_TexColored[(StartY + i) * in_Tex.width + StartX + j], RemoveColorChangeTo,
						                       RemoveColor[i * PicWidth + j].a);
					}
					else
					{
						SetColor32(ref tempColor,RemoveColorChangeTo.r,RemoveColorChangeTo.g,RemoveColorChangeTo.b,RemoveColor[i * PicWidth + j].a);
					}
					in_Tex.SetPixel(StartX + j, StartY + i, tempColor);
					in_TexColored[(StartY + i) * in_Tex.width + StartX + j] = tempColor;
				}
	         }
       }
	}

	//只影响Alpha大于0的颜色，相同的Alpha通道不lerp
	public static void SetColorsNoAlpha(Texture2D in_Tex, Color[] RemoveColor, int StartX, int StartY, int PicWidth, int PicHeight)
	{
		// Unlike the other overload without a target color, this one lerps even over transparent
		// pixels: (0, 0, 0, 0) under (1, 0, 0, 0.5) becomes (0.5, 0, 0, 0.25).
		Color tempColor = new Color ();
		for(int i = 0;i < PicHeight; i++)
		{
			for(int j = 0;j < PicWidth; j++)
			{
				if(RemoveColor[i * PicWidth + j].a > 0)
				{
					tempColor = Color.Lerp(in_Tex.GetPixel(StartX + j, StartY + i), RemoveColor[i * PicWidth + j],
					                       RemoveColor[i * PicWidth + j].a);
					in_Tex.SetPixel(StartX + j, StartY + i, tempColor);
				}
	         }
       }
	}

	
	
	
}
