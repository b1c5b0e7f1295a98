/*
 * Picks a background texture by screen aspect ratio and sizes the GUITexture inset around the
 * object's position so the image keeps its proportions. 4:3 and 5:4 screens get the normal image
 * stretched to full width, and every other ratio gets the wide image at full height. OnGUI prints
 * the resolution and the detected ratio.
 */
using UnityEngine;

public class ProportinallyResizeToFitScreen : MonoBehaviour {
	public enum Position
	{
		Middle,
		Buttom,
		Top
	}

	public enum ScreenRatio{
		Other,
		r3_2,
		r4_3,
		r5_4,
		r16_9,
		r16_10
	}

	public Position position;
	public Texture2D normalImage;
	public Texture2D wideImage;
	ScreenRatio ratio;


	Size normalSize = new Size(2500, 2000);
	Size wideSize = new Size(2600, 1460);

	void Awake()
	{		
		int sizeModify = 1;
		ratio = GetAspectRatio();

		if(ratio == ScreenRatio.r4_3 || ratio == ScreenRatio.r5_4)
		{
			guiTexture.texture = normalImage;
			// Integer division truncates the percentage before it becomes a float; e.g. width 1024
			// gives 40, so the height is 2000*41/100 = 820.
			float normalConverted = (Screen.width*100/normalSize.Width);
			float newTopNormal =(normalSize.Height*(normalConverted+sizeModify)/100);
			guiTexture.pixelInset = new Rect(
				-Screen.width/2,-(newTopNormal)/2,
				Screen.width,newTopNormal);
		}
		else
		{
			guiTexture.texture = wideImage;
			float wideConverted = (Screen.height*100/wideSize.Height);
			float newTopWide =(wideSize.Width*(wideConverted+sizeModify)/100);
			guiTexture.pixelInset = new Rect(
				-(newTopWide)/2,-Screen.height/2,
				(newTopWide),Screen.height);
		}
	}

	void OnGUI()
	{
		GUI.Box(new Rect(10,10,200,25),"Resolution:"+Screen.width+"x"+Screen.height);
		GUI.Box(new Rect(10,40,200,25),"Aspect ratio:"+ratio);
	}

	ScreenRatio GetAspectRatio(){
		float ratio = ((float)Screen.width/(float)Screen.height);
		// The ratio is compared as rounded text: 16:9 (1.78) becomes 1.8, and 16:10 (1.6) matches
		// none of the one-decimal checks, so it falls through to the two-decimal 1.60 check.
		if(ratio.ToString("N1")=="1.5")
			return ScreenRatio.r3_2;
		if(ratio.ToString("N1")=="1.3")
			return ScreenRatio.r4_3;
		if(ratio.ToString("N1")=="1.2")
			return ScreenRatio.r5_4;
		if(ratio.ToString("N1")=="1.8")
			return ScreenRatio.r16_9;
		if(ratio.ToString("N2")=="1.60")
			return ScreenRatio.r16_10;
		return ScreenRatio.Other;
	}
}
