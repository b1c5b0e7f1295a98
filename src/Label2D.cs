/*
 * Adds text handling through the attached TextMesh. The Text setter wraps long lines at spaces and
 * its getter strips the breaks again, while Highlight and Blink flash a color and then fall back
 * to the default captured in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class Label2D : GameObject2D
{
    private int _lengthMax = 100;
    public int LengthMax
    {
        get { return _lengthMax; }
        set { _lengthMax = value; }
    }

    // Text colors
    private Color _defaultTextColor = Color.white;
    public Color TextColorDefault
    {
        get { return _defaultTextColor; }
        set { _defaultTextColor = value; }
    }
    /// <summary>
    /// Reading removes every newline, including any in the assigned text, but keeps the space that
    /// followed each inserted break.
    /// </summary>
    public string Text
    {
        get
        {
            string str = this.GetComponent<TextMesh>().text;
            str = str.Replace("\n", string.Empty);
            return str;
        }

        set
        {
            // set lables boundry
            string str = string.Empty;
            int prevIdx = 0;
            for(int i=0;i<value.Length;i++)
            {
                // A break goes just before a space, so a line runs past LengthMax until a space
                // appears. With 100, the first break falls before the first space at index 99 or
                // later, and the next before the first space at least 99 characters after that.
                if (value[i].ToString() == " " && i >= prevIdx + _lengthMax-1)  // (_lengthMax - 1)to avoid the previous new line from newline count
                {
                    prevIdx = i;
                    str += "\n";
                }
                str += value[i];
            }
            this.GetComponent<TextMesh>().text = str;
        } 
    }

    public Color TextColor
    {
        get
        {
            return this.GetComponent<TextMesh>().color;
        }

        set
        {
            this.GetComponent<TextMesh>().color = value;
        }
    }
    /// <summary>
    /// Counts inserted newlines, so this can exceed the length of Text.
    /// </summary>
    public int Length
    {
        get
        {
            return this.GetComponent<TextMesh>().text.Length;
        }
    }

    protected void OnDrawGizmosSelected()
    {
        base.OnDrawGizmosSelected();
    }

    private void Awake()
    {
        _defaultTextColor = this.GetComponent<TextMesh>().color;
    }
    public void Clear()
    {
        this.GetComponent<TextMesh>().text = string.Empty;
    }
    /// <summary>
    /// Stopping by name before restarting keeps repeated calls from running overlapping flashes.
    /// </summary>
    public void Highlight(Color highlightColor)
    {
        TextColor = highlightColor;

        StopCoroutine("HighlightTxt");
        StartCoroutine("HighlightTxt");
    }
    public void Blink(Color highlightColor)
    {
        TextColor = highlightColor;

        StopCoroutine("BlinkTxt");
        StartCoroutine("BlinkTxt");
    }

    #region[CO-Routine]

    private System.Collections.IEnumerator BlinkTxt()
    {
        Color cColor = TextColor;
        TextColor = cColor;
        yield return new WaitForSeconds(0.1f);
        TextColor = TextColorDefault;
    }
    /// <summary>
    /// Alternates the highlight and default colors five times with waits of 0.5, 0.4, 0.3, 0.2 and
    /// 0.1 seconds each, about 3 seconds in all, and ends on the default.
    /// </summary>
    private System.Collections.IEnumerator HighlightTxt()
    {
        Color cColor = TextColor;

        for (int i = 0; i < 5; i++)
        {
            TextColor = cColor;
            yield return new WaitForSeconds(0.5f-i*0.1f);
            TextColor = TextColorDefault;
            yield return new WaitForSeconds(0.5f - i * 0.1f);
        }
    } 

    #endregion[/Co-Routines]

    private void OnDisable()
    {
        StopAllCoroutines();   // to avoid colouring tranform objects 
    }
}
