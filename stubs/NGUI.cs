// Stand-in for the NGUI user-interface library: the widgets keep their text, sprite and colour
// (nothing is drawn); a checkbox toggles on OnClick and sends OnActivate with its new state.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color { get; set; } = Color.white;
}

public class UILabel : UIWidget
{
	public string text { get; set; } = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; } = string.Empty;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}

public class UICheckbox : MonoBehaviour
{
	bool state;

	public bool isChecked
	{
		get { return state; }
		set
		{
			if (state == value) return;
			state = value;
			SendMessage("OnActivate", value);
		}
	}

	void OnClick() { isChecked = !isChecked; }
}
