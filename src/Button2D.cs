/*
 * Raises Click, Over and Out events, each passing the button itself, from Unity mouse messages; a
 * press also punches the scale and plays any attached audio.
 */
using UnityEngine;

public class Button2D : GameObject2D
{
	//====MEMBERS=============================================
	public delegate void mouseClick( Button2D btn );
	public delegate void mouseOver( Button2D btn );
	public delegate void mouseOut( Button2D btn );
	//====PROPERTIES=============================================
	//====EVENTS=================================================
	public event mouseClick Click;
	public event mouseOver Over;
	public event mouseOut Out;
	//====PUBLIC=================================================
	protected void OnMouseDown()
	{
		// Punches the scale by 0.5 on each axis over 0.25 seconds.
		iTween.PunchScale(gameObject, iTween.Hash("amount",(Vector3.one * 0.5f), "time",0.25f));
		if( audio != null ) audio.Play();
		// An event with no subscribers is null, so it is checked before raising.
		if( Click != null ) Click(this);
		
	}
	
	protected void OnMouseOver()
	{
		if( Over != null ) Over(this);
	}
	
	protected void OnMouseExit()
	{
		if( Out != null ) Out(this);
	}

    private void OnDrawGizmosSelected()
    {
        // Unity mouse messages need a collider, so a BoxCollider2D is added when the object is
        // selected in the editor.
        if (collider2D == null)
        {
            gameObject.AddComponent<BoxCollider2D>();
        }

        base.OnDrawGizmosSelected();
    }
}
