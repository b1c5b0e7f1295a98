using UnityEngine;

/// <summary>
/// Counts frames over windows of about one second of level time. The static FPS exposes the last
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
        timeA = Time.timeSinceLevelLoad;
        DontDestroyOnLoad(this);
    }
    void Update()
    {
        if (Time.timeSinceLevelLoad - timeA <= 1f)
        {
            fps += 1;
        }
        else
        {
            // The +1 counts the frame that closes the window, which the branch above skips.
            lastFPS = fps + 1;
            timeA = Time.timeSinceLevelLoad;
            fps = 0;
        }
        
        FPS = lastFPS;
    }

    void OnGUI()
    {
        GUI.Box(new Rect(10, 100, 200, 25), "FPS: " + FPS);
    }
}
