/*
 * Lays out a 2D object against the screen reported by Camera2D.Instance. Awake can scale it from a
 * design resolution of defaultWidth by defaultHeight, anchor it to one of nine screen points, and
 * then record the result as its start position. SetScale must run before itemWidth and itemHeight
 * are overwritten, because it multiplies their previous values into cSizePx; it also pushes scaled
 * sizes down to direct child GameObject2D components. Pixel-based properties convert to world
 * units through pixelsPerUnit, and Enable pairs the collider state with a dimmed sprite.
 */
using UnityEngine;

public class GameObject2D : MonoBehaviour
{
    /// <summary>
    /// Chooses how SetScale turns the screen size into scale factors.
    /// </summary>
    public enum ScreenConstraints
    {
        None,
        FitToScreen,
        Width,
        Height
    }
    public enum ScreenPosition { ButtomLeft, ButtomCenter, ButtomRight, MiddleLeft,MiddleCenter, MiddleRight, TopLeft, TopCenter, TopRight }

    public ScreenConstraints constrain = ScreenConstraints.Height;
    public ScreenPosition pivotScreen = ScreenPosition.MiddleCenter;
    /// <summary>
    /// Percent added to both scale factors after the constraint is applied, so 10 turns a factor of
    /// 0.5 into 0.55 and a negative value shrinks.
    /// </summary>
    public float offsetScale;
    /// <summary>
    /// Percent of screen width and height, converted to world units, that SetPosition adds to the
    /// anchor point.
    /// </summary>
    public Vector2 offsetPosition;
    public int pixelsPerUnit = 100;   // the number of pixels in this sprite that correspond to one unit in world space
    /// <summary>
    /// Design resolution that SetScale divides the screen size by; each child also multiplies these
    /// by its parent's scale to get its item size.
    /// </summary>
    public int defaultWidth = 2000;
    public int defaultHeight = 2500;

    /// <summary>
    /// Checked in Awake and when the object is selected in the editor; when false, the transform is
    /// left as authored.
    /// </summary>
    public bool Resize;
    public bool Reposition;


    // Scale/Position Properties
    private Size sizePx;
    /// <summary>
    /// Pixel size produced by SetScale; Awake copies it into itemWidth and itemHeight.
    /// </summary>
    [SerializeField]
    private Size cSizePx;
    /// <summary>
    /// Reference pixel size for Width and Height; stays -1 until this object's SetScale, a parent's
    /// SetScale or the inspector sets it.
    /// </summary>
    public int itemWidth = -1;
    public int itemHeight = -1;

    // Enable/Active Properties
    private bool _enable = true;
    /// <summary>
    /// Reads false whenever no 2D collider is attached, whatever was last assigned. The setter sets
    /// an attached sprite to half alpha when disabling, resets it to opaque white when enabling,
    /// and toggles the collider.
    /// </summary>
    public bool Enable
    {
        get
        {
            if(this.collider2D==null)
            {
                Debug.LogWarning("Button " + name + " dosen't have collider.");
                return false;
            }
            
            return _enable;
        }

        set
        {
            // Enable/disable activate/deactivate highlighting on sprite if sprite is attached
            if(this.GetComponent<SpriteRenderer>()!=null)
            {
                if(value)
                {
                    this.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                }
                else
                {
                    this.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
                }
            }
            
            if(this.collider2D==null)
            {
                Debug.LogWarning("Button " + name + " dosen't have collider.");
            }
            else
            {
                this.collider2D.enabled = value;
            }
            
            _enable = value;
        }
    }
    public bool Active
    {
        get
        {
            return this.gameObject.activeSelf;   
        }

        set
        {
            this.gameObject.SetActive(value);
        }
    }

    // Position Data Members
    private Vector2 _startPosition;
    private Vector3 _startPosition3D;
    /// <summary>
    /// Set once at the end of Awake, after any resize and reposition, so it holds the laid-out
    /// position rather than the authored one.
    /// </summary>
    public Vector2 StartPosition
    {
        get { return _startPosition; }
    }
    public Vector3 StartPosition3D
    {
        get { return _startPosition3D; }
    }
    /// <summary>
    /// World position converted through pixelsPerUnit: with 100, a world x of 1.5 reads as 150, and
    /// writing 150 sets 1.5 again; z is kept.
    /// </summary>
    public Vector2 Position
    {
        get
        {
            return new Vector2(transform.position.x * pixelsPerUnit, transform.position.y * pixelsPerUnit);
        }
        set
        {
            transform.position = new Vector3(value.x / pixelsPerUnit, value.y / pixelsPerUnit, this.transform.position.z);
        }
    }
    public float X
    {
        get { return Position.x; }
        set { Position = new Vector2(value, Position.y); }
    }
    public float Y
    {
        get { return Position.y; }
        set { Position = new Vector2(Position.x, value); }
    }

    // Scale Data Members
    public Size Scale
    {
        // This is localScale times pixelsPerUnit, so a scale of 0.5 at 100 gives 50.
        get
        {
            return new Size(transform.localScale.x * pixelsPerUnit,transform.localScale.y * pixelsPerUnit);
        }
    }

    /// <summary>
    /// The getter returns the stored reference width. The setter sets localScale.x to value divided
    /// by itemWidth, so with itemWidth 200, writing 300 gives 1.5 while itemWidth stays 200. Both
    /// setters force the z scale to 1.
    /// </summary>
    public float Width
    {
        get { return itemWidth; }
        set
        {
            transform.localScale = new Vector3(value / itemWidth, transform.localScale.y, 1);
        }
    }
    public float Height
    {
        get { return itemHeight; }
        set
        {
            transform.localScale = new Vector3(transform.localScale.x, value / itemHeight, 1);
        }
    }

    public bool IsPlayable
    {
        get { return _isEditorPlayable; }
    }

    /// <summary>
    /// Writing the rotation clears any local x or y rotation.
    /// </summary>
    public float Rotation
    {
        get
        {
            return transform.localEulerAngles.z;
        }

        set
        {
            transform.localEulerAngles = new Vector3(0, 0, value);
        }
    }

    /// <summary>
    /// Stays false until Awake runs, so the editor preview in OnDrawGizmosSelected only works
    /// before play starts.
    /// </summary>
    private bool _isEditorPlayable;


    /// <summary>
    /// Scale is reset to one first so the factors are absolute rather than compounded on an
    /// authored scale, and the item size is replaced only after SetScale has used its previous
    /// value.
    /// </summary>
    private void Awake()
    {
        _isEditorPlayable = true;
        if (Resize)
        {
            transform.localScale = Vector3.one;
            SetScale();
            this.itemWidth = (int)cSizePx.Width;
            this.itemHeight = (int)cSizePx.Height;
        }
        if (Reposition)
            SetPosition();

        _startPosition = Position;
        _startPosition3D = this.transform.position;
    }    

    /// <summary>
    /// Once Awake has run this returns at once; before that, selecting the object reruns the layout
    /// so inspector changes show in the scene view.
    /// </summary>
    protected void OnDrawGizmosSelected()
    {
        if (_isEditorPlayable)
            return;

        if (Resize)
            SetScale();
        if (Reposition)
            SetPosition();
    }

    /// <summary>
    /// Does nothing when Camera2D.Instance is null. Otherwise it applies the factors as localScale,
    /// stores the resulting pixel size in cSizePx, and sets each direct child's item size to that
    /// child's default size times this object's scale.
    /// </summary>
    private void SetScale()
    {
        float x = 1;
        float y = 1;

        if (Camera2D.Instance == null) return;

        // Height and Width keep the aspect ratio by using one factor for both axes. FitToScreen
        // stretches each axis on its own. None leaves both at 1.
        if (constrain == ScreenConstraints.Height)
        {
            y = Camera2D.Instance.Screen2D.Height / defaultHeight;
            x = y;
        }
        else if (constrain == ScreenConstraints.Width)
        {
            x = Camera2D.Instance.Screen2D.Width / defaultWidth;
            y = x;
        }
        else if (constrain == ScreenConstraints.FitToScreen)
        {
            x = Camera2D.Instance.Screen2D.Width / defaultWidth;
            y = Camera2D.Instance.Screen2D.Height / defaultHeight;
        }

        //Add off set to scale item
        x += x * offsetScale/100;
        y += y * offsetScale/100;

        transform.localScale = new Vector3(x, y, 1);
        this.cSizePx = new Size(Mathf.RoundToInt(transform.localScale.x * this.itemWidth), Mathf.RoundToInt(transform.localScale.y * this.itemHeight));

        // Find all child inside and scale it
        foreach (Transform t in transform)
        {
            // Only direct children are visited, and their localScale is not touched here.
            if (t.GetComponent<GameObject2D>() != null)
            {
                t.GetComponent<GameObject2D>().itemWidth = Mathf.RoundToInt(t.GetComponent<GameObject2D>().defaultWidth * transform.localScale.x);
                t.GetComponent<GameObject2D>().itemHeight = Mathf.RoundToInt(t.GetComponent<GameObject2D>().defaultHeight * transform.localScale.y);
            }
        } 
    }
    /// <summary>
    /// Starts from the chosen Camera2D anchor and adds offsetPosition as a percentage of the screen
    /// in world units. For example, a screen width of 1000 at 100 pixels per unit is 10 units, so
    /// an x offset of 20 moves 2 units. Returns without moving when Camera2D.Instance is null.
    /// </summary>
    private void SetPosition()
    {
        Vector3 position = Vector3.zero;
        if (Camera2D.Instance == null) return;
        switch (this.pivotScreen)
        {
            case ScreenPosition.ButtomLeft:
                position = new Vector3(Camera2D.Instance.ButtomLeft.x + Camera2D.Instance.Screen2D.Width / pixelsPerUnit * (offsetPosition.x / 100), Camera2D.Instance.ButtomLeft.y + Camera2D.Instance.Screen2D.Height / pixelsPerUnit * (offsetPosition.y / 100), this.transform.localPosition.z);
                break;
            case ScreenPosition.ButtomCenter:
                position = new Vector3(Camera2D.Instance.ButtomCenter.x + Camera2D.Instance.Screen2D.Width / pixelsPerUnit * (offsetPosition.x / 100), Camera2D.Instance.ButtomCenter.y + Camera2D.Instance.Screen2D.Height / pixelsPerUnit * (offsetPosition.y / 100), this.transform.localPosition.z);
                break;
            case ScreenPosition.ButtomRight:
                position = new Vector3(Camera2D.Instance.ButtomRight.x + Camera2D.Instance.Screen2D.Width / pixelsPerUnit * (offsetPosition.x / 100), Camera2D.Instance.ButtomRight.y + Camera2D.Instance.Screen2D.Height / pixelsPerUnit * (offsetPosition.y / 100), this.transform.localPosition.z);
                break;
            case ScreenPosition.MiddleLeft:
                position = new Vector3(Camera2D.Instance.MiddleLeft.x + Camera2D.Instance.Screen2D.Width / pixelsPerUnit * (offsetPosition.x / 100), Camera2D.Instance.MiddleLeft.y + Camera2D.Instance.Screen2D.Height / pixelsPerUnit * (offsetPosition.y / 100), this.transform.localPosition.z);
                break;
            case ScreenPosition.MiddleCenter:
                position = new Vector3(Camera2D.Instance.MiddleCenter.x + Camera2D.Instance.Screen2D.Width / pixelsPerUnit * (offsetPosition.x / 100), Camera2D.Instance.MiddleCenter.y + Camera2D.Instance.Screen2D.Height / pixelsPerUnit * (offsetPosition.y / 100), this.transform.localPosition.z);
                break;
            case ScreenPosition.MiddleRight:
                position = new Vector3(Camera2D.Instance.MiddleRight.x + Camera2D.Instance.Screen2D.Width / pixelsPerUnit * (offsetPosition.x / 100), Camera2D.Instance.MiddleRight.y + Camera2D.Instance.Screen2D.Height / pixelsPerUnit * (offsetPosition.y / 100), this.transform.localPosition.z);
                break;
            case ScreenPosition.TopLeft:
                position = new Vector3(Camera2D.Instance.TopLeft.x + Camera2D.Instance.Screen2D.Width / pixelsPerUnit * (offsetPosition.x / 100), Camera2D.Instance.TopLeft.y + Camera2D.Instance.Screen2D.Height / pixelsPerUnit * (offsetPosition.y / 100), this.transform.localPosition.z);
                break;
            case ScreenPosition.TopCenter:
                position = new Vector3(Camera2D.Instance.TopCenter.x + Camera2D.Instance.Screen2D.Width / pixelsPerUnit * (offsetPosition.x / 100), Camera2D.Instance.TopCenter.y + Camera2D.Instance.Screen2D.Height / pixelsPerUnit * (offsetPosition.y / 100), this.transform.localPosition.z);
                break;
            case ScreenPosition.TopRight:
                position = new Vector3(Camera2D.Instance.TopRight.x + Camera2D.Instance.Screen2D.Width / pixelsPerUnit * (offsetPosition.x / 100), Camera2D.Instance.TopRight.y + Camera2D.Instance.Screen2D.Height / pixelsPerUnit * (offsetPosition.y / 100), this.transform.localPosition.z);
                break;
        }

        // Assigned as a local position, keeping the current local z, so a parent's transform still
        // applies.
        this.transform.localPosition = position;
    }
}
