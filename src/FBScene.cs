/*
 * Shares a game result to Facebook, then returns to the scene named by DataStorage.LastScene.
 * Start initialises the SDK unless DataStorage reports that already done. The init callback logs
 * in if needed, and both an existing session and a completed login lead to PostOnFB. PostOnFB
 * picks the feed description and picture from substrings of LastScene. The feed callback, a failed
 * login and the game being shown again all end in GoBack, which loads LastScene.
 */
using UnityEngine;
public class FBScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        // When FBInit is set, Start does nothing here: no init, no post and no scene change.
        if (DataStorage.Instance.FBInit)
            return;

        FbDebug.Error("**** FB INIT DONE!!!!!!");
        FB.Init(SetInitFB, OnHideUnity);
	}
    private void SetInitFB()
    {
        FbDebug.Error("**** CLICK USER IS LOGGED: " + FB.IsLoggedIn);
        if (!FB.IsLoggedIn)
        {
            // The permissions are one comma-separated string, and the outcome arrives in
            // LoginCallback.
            FB.Login("email,basic_info,publish_actions", LoginCallback);
        }
        else
        {
            PostOnFB();
        }
    }
    private void OnHideUnity(bool isGameShown)
    {
        FbDebug.Error("**** ON HIDE UNITY: " + isGameShown);

        // When focus returns to the game, any pending Invoke of GoBack is cancelled and GoBack
        // runs at once, so the scene is loaded by this call and not again by a scheduled one.
        if (isGameShown)
        {
            CancelInvoke("GoBack");
            GoBack();
        }
    }
    private void PostOnFB()
    {
        string _link ="";
        // Matching is by substring in two separate chains: main or story first, then survival or
        // map. A name that matches one test in each chain calls FB.Feed twice. A name that matches
        // none posts nothing, so FeedCallback does not run.
        if (DataStorage.Instance.LastScene.Contains("main")) {
            _link = DataStorage.Instance.linkGooglePlay;
            FB.Feed(
                     toId:          string.Empty,
                     link:          _link,
                     linkName:      Messages.Instance.social_TITLE,
                     linkCaption:   Messages.Instance.social_CAPTION,
                     linkDescription: Messages.Instance.social_DESCRIPTION_MAIN,
                     picture:       "http://games.example/3dGames/lumnia/fb_share_imgs/main.png",
                     mediaSource:   string.Empty,
                     actionName:    string.Empty,
                     actionLink:    string.Empty,
                     reference:     string.Empty,
                     properties:    null,
                     callback:      FeedCallback
            );
        }
        else if (DataStorage.Instance.LastScene.Contains("story"))
        {
            _link = DataStorage.Instance.linkGooglePlay;
            // The description's XlevelX marker becomes Bastion - 1, so Bastion 5 shows 4. The
            // picture file name carries Season, so Season 2 picks the season_2 image.
            FB.Feed(
                    toId: string.Empty,
                    link: _link,
                    linkName: Messages.Instance.social_TITLE,
                    linkCaption: Messages.Instance.social_CAPTION,
                    linkDescription: Messages.Instance.social_DESCRIPTION_STORY.Replace("XlevelX", ( DataManager.Instance.Bastion - 1).ToString()),
                    picture: "http://games.example/3dGames/lumnia/fb_share_imgs/season_" + DataManager.Instance.Season + ".png",
                    mediaSource: string.Empty,
                    actionName: string.Empty,
                    actionLink: string.Empty,
                    reference: string.Empty,
                    properties: null,
                    callback: FeedCallback
           );
        }


        if (DataStorage.Instance.LastScene.Contains("survival"))
        {
            _link = DataStorage.Instance.linkGooglePlay;
            FB.Feed(
                                toId: string.Empty,
                                link: _link,
                                linkName: Messages.Instance.social_TITLE,
                                linkCaption: Messages.Instance.social_CAPTION,
                                linkDescription: Messages.Instance.social_DESCRIPTION_SURVIVAL,
                                picture: "http://games.example/3dGames/lumnia/fb_share_imgs/survival.png",
                                mediaSource: string.Empty,
                                actionName: string.Empty,
                                actionLink: string.Empty,
                                reference: string.Empty,
                                properties: null,
                                callback: FeedCallback
                       );
        }
        else if (DataStorage.Instance.LastScene.Contains("map"))
        {
            _link = DataStorage.Instance.linkGooglePlay;
            // Uses the same level and season rules as the story branch, with the map description
            // instead.
            FB.Feed(
                                toId: string.Empty,
                                link: _link,
                                linkName: Messages.Instance.social_TITLE,
                                linkCaption: Messages.Instance.social_CAPTION,
                                linkDescription: Messages.Instance.social_DESCRIPTION_MAP.Replace("XlevelX", (DataManager.Instance.Bastion - 1).ToString()),
                                picture: "http://games.example/3dGames/lumnia/fb_share_imgs/season_" + DataManager.Instance.Season + ".png",
                                mediaSource: string.Empty,
                                actionName: string.Empty,
                                actionLink: string.Empty,
                                reference: string.Empty,
                                properties: null,
                                callback: FeedCallback
                       );
        }
    }
    void LoginCallback(FBResult result)
    {
        // IsLoggedIn is checked rather than the result, so any login that leaves a session posts.
        // Otherwise the user goes straight back to LastScene.
        if (FB.IsLoggedIn)
        {
            PostOnFB();
        }
        else
        {
            FbDebug.Error("**** USER IS NOT LOGGED: " + result);
            DataStorage.Instance.LoadScene(DataStorage.Instance.LastScene);
        }
    }
    void FeedCallback(FBResult result)
    {
        FbDebug.Error("**** RESULT AFTER POST: " + result);
        // Every result, whether posted or cancelled, takes the same return path; the result itself
        // is only logged.
        HandleOnFeedRequest();
    }
    void HandleOnFeedRequest()
    {
        FbDebug.Error("**** FEED REQUEST SUCCESS: ");
        CancelInvoke("GoBack");
        GoBack();
    }
    void GoBack()
    {
        // Reads LastScene at call time and loads that scene.
        DataStorage.Instance.LoadScene(DataStorage.Instance.LastScene);
    }
    void OnDestroy()
    {
       
    }
}
