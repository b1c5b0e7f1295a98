/*
 * Shows a localized placeholder, chosen by type, in a text field until the user types. Start puts
 * the placeholder in the label and remembers it as initTxt. Clicking or typing strips the
 * placeholder out of the text, and losing focus with empty text or text containing "|" restores
 * it. isChanged reports real input, highlight turns the label red or white, and activ switches the
 * collider.
 */
using UnityEngine;

public class UITDInput : MonoBehaviour 
{
    public enum Type
    {
        Email,
        Name,
        Town    
    }

    public Type type = Type.Email;

    string initTxt = string.Empty;

    //--------------------------------------
    public string text
    {
        // Every read and write looks up the child "Label" and its UILabel again; nothing is
        // cached.
        get { return  gameObject.transform.FindChild("Label").GetComponent<UILabel>().text; }
        set { 
            gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = value;
        }
    }

    bool _highlight = false;
    public bool highlight
    {
        get { return _highlight; }
        set { 
            _highlight = value;
            if (value) 
                gameObject.transform.FindChild("Label").GetComponent<UILabel>().color = Color.red;
            else
                gameObject.transform.FindChild("Label").GetComponent<UILabel>().color = Color.white;
        }
    }

    public bool activ
    {
        get {return collider.enabled; }
        set { collider.enabled = value; }
    }

    public bool isChanged
    {
        get { 
            // Empty text and untouched placeholder both count as unchanged, so an untouched "Name"
            // field gives false.
            if (text != string.Empty && text != initTxt) return true;
            return false;
        }
    }

    //--------------------------------------
    void Start()
    {
        switch (type)
        {
            case Type.Email:
                text = Messages.Instance.ingame_BTN_EMAIL;
                initTxt = Messages.Instance.ingame_BTN_EMAIL;
                break;
            case Type.Name:
                text = Messages.Instance.ingame_BTN_NAME;
                initTxt = Messages.Instance.ingame_BTN_NAME;
                break;
            case Type.Town:
                text = Messages.Instance.ingame_BTN_TOWN;
                initTxt = Messages.Instance.ingame_BTN_TOWN;
                break;
        }
    }

    //--------------------------------------
    public void OnInput(string txt)
    {
        // Removes every occurrence of the placeholder, so "Emaila" becomes "a".
        text = text.Replace(initTxt, string.Empty);
    }

    //--------------------------------------
    void OnClick()
    {
        text = text.Replace(initTxt, string.Empty);
    }

    //--------------------------------------
    void OnSelect(bool selected)
    {
        if (!selected)
        {
            // Text containing a "|" is treated the same as empty text.
            if(text == string.Empty || text.Contains("|"))
                text = initTxt;
        }

        // This runs on both select and deselect. Right after a reset the text equals initTxt and
        // is left alone; otherwise any placeholder text is stripped.
        if (text != initTxt)
            text = text.Replace(initTxt, string.Empty);
    }
}
