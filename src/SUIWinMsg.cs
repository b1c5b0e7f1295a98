/*
 * Shows a short message: setting Message activates this window and sets the text, then the parent
 * box hides three seconds later.
 */
using UnityEngine;



public class SUIWinMsg : MonoBehaviour
{
    public SUIMsgBoxWin parentRef;
    public Label2D txt;
    
    public bool Active
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }


    public string Message
    {
        set {
            Active = true;

            txt.LengthMax = 30;
            txt.Text = value;

            // Each set schedules its own hide.
            Invoke("Deactivate", 3);
        }
    }

    void Deactivate()
    {
        parentRef.HideWithMotion();
    }


}
