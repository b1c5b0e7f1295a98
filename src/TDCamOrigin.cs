/*
 * Slides an invisible pivot across the ground plane in response to screen-edge mouse hover, arrow
 * keys or WASD, moving relative to the main camera's yaw. Each LateUpdate copies that yaw and
 * picks one of eight directions or none. It then moves only if a point ten units ahead stays
 * inside a fixed XZ rectangle. Space toggles an iTween move between a fixed overview spot and the
 * saved previous position, and isComplete blocks further toggles until the tween calls
 * CompleteAnim.
 */
using UnityEngine;

public class TDCamOrigin : MonoBehaviour {

    /// <summary>
    /// Edge strips are 10 pixels wide and are sized from the screen when the component is created.
    /// Only a 10x10 corner square lies in two strips at once.
    /// </summary>
    Rect rectDown = new Rect(0, 0, Screen.width, 10);
    Rect rectUp = new Rect(0, Screen.height - 10, Screen.width, 10);
    Rect rectLeft = new Rect(0, 0, 10, Screen.height);
    Rect rectRight = new Rect(Screen.width - 10, 0, 10, Screen.height);
    /// <summary>
    /// Allowed pivot area in world XZ: x from 0 to 20, z from -10 to 30.
    /// </summary>
    Rect rangePlatform = new Rect(0, -10, 20, 40);

    bool toogle = false;

    public float slidingSpeed = 10f;
    public bool isSlideActive = true;

    private Vector3 dir = Vector3.zero;
    private Vector3 lastPos = Vector3.zero;
    private bool isComplete = true;
    // Use this for initialization
    void Awake () 
    {
        if (DataManager.Instance.PlatformType == DataManager.Platform.OSX || DataManager.Instance.PlatformType == DataManager.Platform.WIN)
            transform.position = new Vector3(17.5f, 0f, 1f);
        else if (DataManager.Instance.PlatformType == DataManager.Platform.Android || DataManager.Instance.PlatformType == DataManager.Platform.iOS)
            transform.position = new Vector3(10.5f, 0f, 10.5f);

        renderer.enabled = false;
    }
	
    /// <summary>
    /// iTween oncomplete callback for the Space move, which re-arms the toggle.
    /// </summary>
    void CompleteAnim()
    {
        isComplete = true;
    }
	// Update is called once per frame
	void LateUpdate () 
    {
        if (Input.GetKeyDown(KeyCode.Space) && isComplete)
        {
            Vector3 origin = new Vector3(18f, 0f, -5f);
            // The first press saves the current spot before flying to the overview, and the next
            // press flies back to it.
            if (!toogle)
            {
                lastPos= transform.position;
                origin = new Vector3(18f, 0f, -5f);
            }
            else
            {
                origin = lastPos;
            }

            isComplete = false;
            iTween.MoveTo(gameObject, iTween.Hash("position", origin, "time", 0.25f, "oncomplete", "CompleteAnim"));
            toogle = !toogle;
        }

        // Yaw is copied before moving so that Translate, which works in local space, follows the
        // camera's heading.
        transform.localEulerAngles = new Vector3(0f, Camera.main.transform.localEulerAngles.y, 0f);

        // Diagonals are tested first, or a single key or edge would always win. Diagonal vectors
        // are not normalised, so they move about 1.41 times faster.
        if ((rectUp.Contains(Input.mousePosition) && rectLeft.Contains(Input.mousePosition)) 
            || (Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.LeftArrow))
            || (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.A)))
            dir = new Vector3(-1f, 0f, 1f);
        else if ((rectUp.Contains(Input.mousePosition) && rectRight.Contains(Input.mousePosition))
            || (Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.RightArrow))
            || (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.D)))
            dir = new Vector3(1f, 0f, 1f);
        else if ((rectDown.Contains(Input.mousePosition) && rectLeft.Contains(Input.mousePosition))
            || (Input.GetKey(KeyCode.DownArrow) && Input.GetKey(KeyCode.LeftArrow))
            || (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.A)))
            dir = new Vector3(-1f, 0f, -1f);
        else if ((rectDown.Contains(Input.mousePosition) && rectRight.Contains(Input.mousePosition))
            || (Input.GetKey(KeyCode.DownArrow) && Input.GetKey(KeyCode.RightArrow))
            || (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.D)))
            dir = new Vector3(1f, 0f, -1f);
        else if (rectUp.Contains(Input.mousePosition) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
            dir = Vector3.forward;
        else if (rectDown.Contains(Input.mousePosition) || Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
            dir = Vector3.back;
        else if (rectLeft.Contains(Input.mousePosition) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
            dir = Vector3.left;
        else if (rectRight.Contains(Input.mousePosition) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            dir = Vector3.right;
        else
            dir = Vector3.zero;

        Vector3 lookAheadPoint = this.transform.TransformPoint(dir * 10f);
        Vector2 lookAheadXZ = new Vector2(lookAheadPoint.x, lookAheadPoint.z);

        Debug.DrawLine(transform.position, lookAheadPoint);

        // Example: at (17.5,0,1) with yaw 0 and right held, the look-ahead is (27.5,1) in XZ,
        // which is outside x<20, so the pivot stays put.
        if (rangePlatform.Contains(lookAheadXZ))
            transform.Translate(dir * Time.deltaTime * slidingSpeed);
        else
            dir = Vector3.zero;

	}
}
