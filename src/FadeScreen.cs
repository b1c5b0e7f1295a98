using UnityEngine;

/// <summary>
/// The full-screen fade. FadeIn darkens the screen to black over its time and then raises
/// FadeComplete; FadeOut reveals the scene again. One is made on first use in each scene, and the
/// scene's loading removes it with everything else.
/// </summary>
public class FadeScreen : MonoBehaviour {
	public delegate void fadeComplete();
	public event fadeComplete FadeComplete;

	private static FadeScreen instance;

	/// <summary>
	/// 0 shows the scene, 1 is black.
	/// </summary>
	private float alpha;
	private float targetAlpha;
	private float speed;
	private bool isFading;

	public static FadeScreen Instance {
		get {
			if(instance == null) {
				instance = new GameObject("FadeScreen").AddComponent<FadeScreen>();
			}
			return instance;
		}
	}

	/// <summary>
	/// True turns the screen black at once, false clears it; either stops a running fade.
	/// </summary>
	public bool BlackScreen {
		set {
			alpha = value ? 1f : 0f;
			targetAlpha = alpha;
			isFading = false;
		}
	}

	public void FadeIn(float time = 1) {
		Fade(1f, time);
	}

	public void FadeOut(float time = 1) {
		Fade(0f, time);
	}

	private void Fade(float _target, float time) {
		targetAlpha = _target;
		speed = time > 0 ? 1f / time : float.MaxValue;
		isFading = true;
	}

	void Update() {
		if(!isFading) return;

		if(alpha < targetAlpha) {
			alpha = Mathf.Clamp(alpha + speed * Time.deltaTime, 0f, targetAlpha);
		} else {
			alpha = Mathf.Clamp(alpha - speed * Time.deltaTime, targetAlpha, 1f);
		}

		if(alpha == targetAlpha) {
			isFading = false;
			// Only a fade to black completes; listeners remove themselves when they are done.
			if(targetAlpha == 1f && FadeComplete != null) {
				FadeComplete();
			}
		}
	}
}
