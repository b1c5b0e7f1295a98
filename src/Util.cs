/*
 * Converts resolutions to and from WIDTHxHEIGHT text such as 1920x1080; parsing throws on text
 * without an x or with non-numeric parts.
 */
using UnityEngine;

public class Util
{	
	//Functions
	public static Resolution ConvertStringToResolution(string _resolution)
	{
		string[] formatResolution = _resolution.Split('x');
		return new Resolution()
		{
			width = System.Convert.ToInt32(formatResolution[0]),
			height = System.Convert.ToInt32(formatResolution[1])
		};
	}	
	
	public static string ConvertResolutionToString(Resolution _resolution)
	{
		return _resolution.width + "x" + _resolution.height;
	}
}
