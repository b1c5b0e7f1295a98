/*
 * On Awake, checks the chosen camera type against the DataManager platform, adds the matching
 * controller component, then removes itself.
 */
using UnityEngine;

public class TDCameraManager : MonoBehaviour {
    public enum CameraType
    {
        Desktop,
        Mobile
    };

    public CameraType type;

    void Awake()
    {
        // Mobile platforms require Mobile and desktop platforms require Desktop. On a mismatch it
        // logs and returns, adding no controller and leaving itself attached.
        if ((DataManager.Instance.PlatformType == DataManager.Platform.Android || DataManager.Instance.PlatformType == DataManager.Platform.iOS)
            && type != CameraType.Mobile
            || (DataManager.Instance.PlatformType == DataManager.Platform.WIN || DataManager.Instance.PlatformType == DataManager.Platform.OSX) && type != CameraType.Desktop)
        {
            Debug.LogError("Level manager platform is different from camera type!");
            return;
        }

        switch (type)
        {
            case CameraType.Desktop:
                gameObject.AddComponent<TDCameraPC>();
                break;
            case CameraType.Mobile:
                gameObject.AddComponent<TDCameraTouch>();
                break;
        }

        Destroy(this);
    }
}
