/*
 * Drag carousel of seasons. It follows horizontal mouse drags, and on release it snaps so the
 * season nearest the screen centre sits at the centre. Each item is scaled by its distance from
 * the centre. When the centred season changes, it stores the index in the static
 * UITDSeasons.selectedSeason and raises LevelChanged. A drag is turned into track movement through
 * itemWidth / Screen.width, and posX is clamped to the track before the snap is applied.
 */
using UnityEngine;

public class UITDCarousel : UITDSlide {
	
	public delegate void levelChanged(UITDSeason season);
	public event levelChanged LevelChanged;
	
	private UITDSeason highlightedSeason;
	
	// Use this for initialization
	void OnEnable () 
	{
		base.OnEnable();
		// The track is 2.2 screen widths wide. On a 1000 px screen that gives 2200, so posX is
		// clamped between -1200 and 0.
		itemWidth = Screen.width * 2.2f; 
	}
	
	void SetScale()
	{
		// Start value larger than any on-screen distance, so the first item always becomes the
		// candidate.
		float distanceMin = 9999;
		
		foreach(UITDItem item in infoBtns)
        {
            float itemPosX = item.transform.localPosition.x + transform.localPosition.x;
            float itemDist = Mathf.Abs(Screen.width / 2 - itemPosX);
			
			if(itemDist < distanceMin)
			{
				distanceMin = itemDist;
				highlightedSeason = item.GetComponent<UITDSeason>();
			}
			item.transform.localScale = (item.InitSize) * Mathf.Abs(1 - itemDist / longestDistance);
		}
	}
	
	// ------------------------------
	void NextSeason()
	{
		// Stays on the last entry: the highest index it reaches is Length - 1.
		if(highlightedSeason.Index < infoBtns.Length - 1)
		{
			highlightedSeason = infoBtns[highlightedSeason.Index + 1].GetComponent<UITDSeason>();
		}
		else
		{
			highlightedSeason = infoBtns[highlightedSeason.Index].GetComponent<UITDSeason>();
		}
	}
	
	// ------------------------------
	void PrevSeason()
	{
		// Clamps at the first entry.
		if(highlightedSeason.Index > 0)
		{
			highlightedSeason = infoBtns[highlightedSeason.Index - 1].GetComponent<UITDSeason>();
		}
		else
		{
			highlightedSeason = infoBtns[0].GetComponent<UITDSeason>();
		}
	}

	// ------------------------------------
	void LateUpdate () 
	{
		if(!Enable) return;
		
		if(Input.GetMouseButtonDown(0))
        {
            lastPosX = Input.mousePosition.x;
        }
        else if(Input.GetMouseButton(0))
        {
            float dist = Input.mousePosition.x - lastPosX;
            // Drag distance is scaled to the track: a 100 px drag on a 1000 px screen with
            // itemWidth 2200 moves posX by 220.
            posX += dist / Screen.width * itemWidth;
            lastPosX = Input.mousePosition.x;
        }
		
		if(posX > 0){
			posX = 0;
		}
		if(posX < -(itemWidth - Screen.width)){
			// Clamped 0.1 inside the lower bound rather than exactly onto it.
			posX = -(itemWidth - Screen.width) + 0.1f;
		}
		
		// After release, the target is whatever puts the highlighted season's local x at the
		// screen centre; this overrides the clamp above.
		if(!Input.GetMouseButton(0) && highlightedSeason != null)
		{
			posX = Screen.width/2 - highlightedSeason.transform.localPosition.x;
		}
		
		// Moves 30 % of the remaining distance each frame, so the track eases into place.
		transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(posX, 0, 0), 0.3f);
		
		float distanceMin = 9999;
		
		foreach(UITDItem item in infoBtns)
        {
            float itemPosX = item.transform.localPosition.x + transform.localPosition.x;
            float itemDist = Mathf.Abs(Screen.width / 2 - itemPosX);
			
			if(itemDist < distanceMin)
			{
				distanceMin = itemDist;
				highlightedSeason = item.GetComponent<UITDSeason>();
			}
			// An item at the centre keeps its InitSize, and items shrink as itemDist approaches
			// longestDistance.
			item.transform.localScale = (item.InitSize) * Mathf.Abs(1 - itemDist / longestDistance);
		}

		if(LevelChanged != null)
		{
			// Fires only when the centred index differs from the stored one, so it does not fire
			// every frame.
			if(highlightedSeason != null && UITDSeasons.selectedSeason != highlightedSeason.Index)
			{
				UITDSeasons.selectedSeason = highlightedSeason.Index;
				LevelChanged(highlightedSeason);
			}
		}
	}
}
