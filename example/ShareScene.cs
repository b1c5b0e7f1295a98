using UnityEngine;

/// <summary>
/// The share scene (FBScene): one object with its script, which signs in, posts and goes back to
/// DataStorage.LastScene. Its texts come from the Messages of the scene before it.
/// </summary>
public static partial class Scenes
{
	static partial void Share()
	{
		Add<FBScene>(Obj("FBScene"));
	}
}
