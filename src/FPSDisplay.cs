using UnityEngine;

/// <summary>
/// Counts frames over windows of about one second of game time. The static FPS exposes the last
/// finished window to other scripts.
/// </summary>
public class FPSDisplay : MonoBehaviour
{
    public float timeA;
    public int fps;
    public int lastFPS;
    public static int FPS = 0;
    void Start()
    {
        timeA = Time.time;
        DontDestroyOnLoad(this);
    }
    void Update()
    {
        if (Time.time - timeA <= 1f)
        {
            fps += 1;
        }
        else
        {
            // The +1 counts the frame that closes the window, which the branch above skips.
            lastFPS = fps + 1;
            timeA = Time.time;
            fps = 0;
        }
        
        FPS = lastFPS;
    }

    void OnGUI()
    {
        GUI.Box(new Rect(10, 100, 200, 25), "FPS: " + FPS);
    }
}
