/*
 * Advance button that slides in 0.15 seconds after being enabled and, on each click, toggles the
 * advance panel between shown and hidden. Its Enable state follows CheckResources and is
 * recomputed after every resource change. Each time Enable is set, the BoxCollider2D is turned
 * back on. The advance sound plays when resources first become sufficient after the slide-in.
 */
using UnityEngine;
using System.Collections;

public class SUIBtnAdvance : SUI
{
	public SUIAdvancePanel advancePanelRef;

	private bool showTooltip;
	private Button2D btn;
	public IndicatorAnim indicator;

	/// <summary>
	/// True blocks the advance sound. Init clears it, and HandleResourcesChanged sets it again
	/// after playing, so the sound plays at most once per enable.
	/// </summary>
	private bool onePlay = true;
	
	private void OnEnable()
	{
		StartCoroutine("Init");
	}

	private void Start()
	{
		btn = GetComponent<Button2D>();
        visiblePosition = btn.StartPosition3D;
		hiddenPosition = new Vector3(btn.StartPosition3D.x,
		                             (Camera2D.Instance.Screen2D.Height + btn.Height) / btn.pixelsPerUnit,
		                             btn.StartPosition3D.z);

		DataStorage.Instance.ResourcesChanged += HandleResourcesChanged;
		btn.Click += HandleClick;

		btn.Enable = false;
		btn.GetComponent<BoxCollider2D>().enabled = true;

        Hide();
    }
	
	private IEnumerator Init()
	{
		yield return new WaitForSeconds(0.15f);
		
		ShowWithMotion();

		btn.Enable = false;
		btn.GetComponent<BoxCollider2D>().enabled = true;
		
		onePlay = false;
	}

	/// <summary>
	/// Handles the click.
	/// </summary>
	/// <param name="btn">Button.</param>
	private void HandleClick (Button2D btn)
	{
		/// Stop showing
		if(indicator.Active) HideIndicator();

		if(!showTooltip) advancePanelRef.ShowWithMotion();
		else advancePanelRef.HideWithMotion();
		
		showTooltip = !showTooltip;

		btn.Enable = CheckResources();
		btn.GetComponent<BoxCollider2D>().enabled = true;

		if(btn.Enable)
		{
			SoundStorage.Instance.PlayMobile("pick_up", btn.gameObject, SoundStorage.SoundType.Effect, false);
		}
	}

	private void HandleResourcesChanged (DataStorage.ResourceType type, int val)
	{
		btn.Enable = CheckResources();
		
		if(!btn.Enable)
		{
			HideIndicator();
		}

		if(btn.Enable && !onePlay)
		{
			SoundStorage.Instance.PlayMobile("advance", new GameObject(), SoundStorage.SoundType.Effect, false);
			onePlay = true;
		}
	}

	/// <summary>
	/// Every one of the three resources must reach the next level's cost; for example, 100 gold
	/// against a cost of 100 passes, but 99 fails.
	/// </summary>
	public bool CheckResources()
	{
		// Check resources
		if (DataStorage.Instance.Gold >= DataStorage.Instance.NextLevel.resource.gold &&
		    DataStorage.Instance.Rock >= DataStorage.Instance.NextLevel.resource.rock &&
		    DataStorage.Instance.Wood >= DataStorage.Instance.NextLevel.resource.wood)
		{
			return true;
		}

		return false;
	}

	private void OnDestroy()
	{
		btn.Click -= HandleClick;
		DataStorage.Instance.ResourcesChanged -= HandleResourcesChanged;
	}

	/// <summary>
	/// Show indicator..
	/// </summary>
	public void ShowIndicator()
	{
		indicator.Show = true;
	}
	public void HideIndicator()
	{
		indicator.Show = false;
	}
}
