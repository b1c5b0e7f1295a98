// Stand-in for the anti-aliasing image effect of Unity's standard assets: it keeps its mode only.
using UnityEngine;

public enum AAMode
{
	FXAA3, Old
}

public class AntialiasingAsPostEffect : MonoBehaviour
{
	public AAMode mode;
}
