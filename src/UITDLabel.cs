/*
 * Fills in a text label on the same GameObject once at startup, choosing which string from the
 * shared Messages.Instance object to show according to the type picked in the inspector. SetColor
 * lets other code recolor that same label at any time.
 */
using UnityEngine;

public class UITDLabel : MonoBehaviour
{
    /// <summary>
    /// Unity stores an enum field as its integer value, so inserting or reordering values here
    /// shifts what existing components hold.
    /// </summary>
    public enum Type
    {
        None,
        Resume,
        NewGame,
        Options,
        Quit,
        Story,
        Survival,
        TitleAudio,
        TitleResolution,
        TitleVideo,
        SubtitleEff,
        SubtitleMusic,
        SubtitleQuality,
        WinTitleNewGame,
        WinTitleOptions,
        Gameplay
    }

    /// <summary>
    /// Left as None, the label keeps whatever text it already had.
    /// </summary>
    public Type type;

    /// <summary>
    /// Messages.Instance is read only once, here, so later changes to it do not update the label. A
    /// UILabel must be on this GameObject, or the assignment throws a NullReferenceException.
    /// </summary>
    void Start()
    {
        if (type == Type.None)
        {
            return;
        }

        // Matching is by value, so the case order need not follow the enum order.
        switch (type)
        {
            case Type.Resume:
                GetComponent<UILabel>().text = Messages.Instance.menu_RESUME;
                break;
            case Type.NewGame:
                GetComponent<UILabel>().text = Messages.Instance.menu_NEW_GAME;
                break;
            case Type.Options:
                GetComponent<UILabel>().text = Messages.Instance.menu_OPTIONS;
                break;
            case Type.Quit:
                GetComponent<UILabel>().text = Messages.Instance.menu_QUIT;
                break;
            case Type.Story:
                GetComponent<UILabel>().text = Messages.Instance.menu_STORY;
                break;
            case Type.Survival:
                GetComponent<UILabel>().text = Messages.Instance.menu_SURVIVAL;
                break;
            case Type.TitleResolution:
                GetComponent<UILabel>().text = Messages.Instance.menu_RESOLUTION;
                break;
            case Type.TitleAudio:
                GetComponent<UILabel>().text = Messages.Instance.menu_AUDIO;
                break;
            case Type.TitleVideo:
                GetComponent<UILabel>().text = Messages.Instance.menu_VIDEO;
                break;
            
            case Type.SubtitleEff:
                GetComponent<UILabel>().text = Messages.Instance.menu_EFFECTS;
                break;
            case Type.SubtitleMusic:
                GetComponent<UILabel>().text = Messages.Instance.menu_MUSIC;
                break;
            case Type.SubtitleQuality:
                GetComponent<UILabel>().text = Messages.Instance.menu_QUALITY;
                break;

            case Type.WinTitleNewGame:
                GetComponent<UILabel>().text = Messages.Instance.menu_WIN_NEW_GAME;
                break;
            case Type.WinTitleOptions:
                GetComponent<UILabel>().text = Messages.Instance.menu_WIN_OPTIONS;
                break;
            case Type.Gameplay:
                GetComponent<UILabel>().text = Messages.Instance.menu_GAMEPLAY;
                break;
        }
    }

    /// <summary>
    /// Looks up the UILabel on each call and works whatever the type is, including None.
    /// </summary>
    public void SetColor(Color _color)
    {
        GetComponent<UILabel>().color = _color;
    }
}
