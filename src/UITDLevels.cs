/*
 * Shows the five level buttons for the season picked in the seasons carousel and starts the chosen
 * level. While enabled it follows the seasons screen's Show and Hide events and the carousel's
 * LevelChanged event. Show slides in five locked and five unlocked buttons and hooks the unlocked
 * ones. A button's state depends on how its season compares with the furthest level reached,
 * DataManager.TopBastion. A click stores the level, fades the screen and, once the fade completes,
 * loads the story scene of the selected season.
 */
using UnityEngine;
using System.Collections;

public class UITDLevels : UITDParent
{
	public delegate void click();
	public event click Click;

	// The currently selected level.
	public static int selectedLevel;
	
    public UITDRoot rootRef;
    public UITDButton[] lockedBtns; // The 5 button objects that represent locked levels.
    public UITDButton[] unlockedBtns; // The 5 button objects that represent unlocked levels.

	// Subscribes to delegates.
    void OnEnable()
    {
        // Paired with the removals in OnDisable; delegates built on the same method compare equal,
        // so -= removes them.
        rootRef.seasonsRef.carouselRef.LevelChanged += new UITDCarousel.levelChanged(HandleLevelChanged);
        rootRef.seasonsRef.Show += new UITDSeasons.show(HandleShow);
        rootRef.seasonsRef.Hide += new UITDSeasons.hide(HandleHide);
    }

	// Animates objects into appropriate position. Calls function HandleLevelChanged.
    void HandleShow()
    {
        // Both button arrays need at least five entries.
        for (int i = 0; i < 5; i++)
        {
            iTween.MoveTo(lockedBtns[i].gameObject, iTween.Hash("position", lockedBtns[i].InitPosition, "time", 0.5f, "islocal", true));
            iTween.MoveTo(unlockedBtns[i].gameObject, iTween.Hash("position", unlockedBtns[i].InitPosition, "time", 0.5f, "islocal", true));
            // One handler is added per show, and HandleHide removes one per button.
            unlockedBtns[i].Click += new UITDButton.click(HandleClick);
        }
        // When the screen opens, the carousel's first child is used as the current season.
        HandleLevelChanged(rootRef.seasonsRef.carouselRef.transform.GetChild(0).GetComponent<UITDSeason>());
    }

	// Stores the clicked level and fades the screen out.
    void HandleClick(UITDButton btn)
    {
        // The level and season are stored, both statically and in DataManager, before the fade
        // begins.
        selectedLevel = btn.Index;
        FadeScreen.Instance.FadeIn();
        DataManager.Instance.Season = UITDSeasons.selectedSeason;
        DataManager.Instance.Level = selectedLevel;
        // HandleFadeComplete removes itself; a tap before the fade completes replaces the earlier subscription.
        FadeScreen.Instance.FadeComplete -= new FadeScreen.fadeComplete(HandleFadeComplete);
        FadeScreen.Instance.FadeComplete += new FadeScreen.fadeComplete(HandleFadeComplete);
    }

    IEnumerator ShowIntro()
    {
        yield return new WaitForSeconds(1f);

        DataStorage.Instance.LoadScene("1_intro");
    }

	// Loads the appropriate story scene.
    void HandleFadeComplete()
    {
        FadeScreen.Instance.FadeComplete -= new FadeScreen.fadeComplete(HandleFadeComplete);

        // The scene name is built from the season number, so season 2 loads "3_story_season_2".
        DataStorage.Instance.LoadScene("3_story_season_" + UITDSeasons.selectedSeason);
    }

	// Sets up the level buttons for the given season.
    void HandleLevelChanged(UITDSeason season)
    {
        // Integer division already truncates, so the rounding has no effect. With TopBastion 8:
        // MaxIndex = 7/5 = 1 and LevelIndex = 7%5 = 2, so season 0 is fully open, season 1 opens
        // levels 6–8 and locks 9–10, and season 2 and later are locked. TopBastion 0 gives
        // MaxIndex 0 and LevelIndex -1, so even season 0 is all locked.
        int MaxIndex = Mathf.RoundToInt((DataManager.Instance.TopBastion - 1) / 5);
        int LevelIndex = (DataManager.Instance.TopBastion - 1) % 5;

        int seasonIndex = season.Index;

        // Seasons before the reached one have all five levels open, labelled seasonIndex*5+a+1, so
        // season 1 shows 6 to 10.
        if (seasonIndex < MaxIndex)
        {
            for (int a = 0; a < 5; a++)
            {
                lockedBtns[a].Active = false;
                unlockedBtns[a].Active = true;
                unlockedBtns[a].Label = (seasonIndex * 5 + a + 1).ToString();
                // A shake is added only when no iTween is present, so a button still moving gets
                // no shake on top.
                if (unlockedBtns[a].GetComponent<iTween>() == null)
                    iTween.ShakePosition(unlockedBtns[a].gameObject, iTween.Hash("amount", new Vector3(0.01f, 0.01f, 0f), "time", 0.5f));
            }
        }
        else if (seasonIndex == MaxIndex)
        {
            // Levels up to LevelIndex in the reached season are open; the rest show their locked
            // twins.
            for (int a = 0; a < 5; a++)
            {
                if (a <= LevelIndex)
                {
                    lockedBtns[a].Active = false;
                    unlockedBtns[a].Active = true;
                    unlockedBtns[a].Label = (seasonIndex * 5 + a + 1).ToString();
                    if (unlockedBtns[a].GetComponent<iTween>() == null)
                        iTween.ShakePosition(unlockedBtns[a].gameObject, iTween.Hash("amount", new Vector3(0.01f, 0.01f, 0f), "time", 0.5f));
                }
                else
                {
                    lockedBtns[a].Active = true;
                    unlockedBtns[a].Active = false;
                }
            }
        }
        else
        {
            // Seasons beyond the reached one are fully locked.
            for (int a = 0; a < 5; a++)
            {
                lockedBtns[a].Active = true;
                unlockedBtns[a].Active = false;
            }
        }

    }

	// Animates level buttons out of view.
    void HandleHide()
    {
        for (int i = 0; i < 5; i++)
        {
            unlockedBtns[i].Click -= HandleClick;
            // This two-argument Vector3 has z = 0 and sends each button just below the bottom
            // edge.
            iTween.MoveTo(lockedBtns[i].gameObject, iTween.Hash("position", new Vector3(Screen.width * 0.5f, -lockedBtns[i].itemHeight), "time", 0.5f, "islocal", true));
            iTween.MoveTo(unlockedBtns[i].gameObject, iTween.Hash("position", new Vector3(Screen.width * 0.5f, -unlockedBtns[i].itemHeight), "time", 0.5f, "islocal", true));
        }
    }

	// Unsubscribes to delegates.
    void OnDisable()
    {
        rootRef.seasonsRef.carouselRef.LevelChanged -= new UITDCarousel.levelChanged(HandleLevelChanged);
        rootRef.seasonsRef.Show -= new UITDSeasons.show(HandleShow);
        rootRef.seasonsRef.Hide -= new UITDSeasons.hide(HandleHide);
    }
}
