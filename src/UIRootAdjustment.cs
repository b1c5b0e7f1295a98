/*
 * Each frame, keeps the UI root's manual height at targetHeight in landscape and scales it by
 * height over width in portrait; e.g. a 720x1280 screen gives 1280.
 */
using UnityEngine;
 
[RequireComponent(typeof(UIRoot))]
public class UIRootAdjustment : MonoBehaviour
{
    private UIRoot mRoot;
    public int targetHeight = 720;
 
    void Awake()
    {
        mRoot = GetComponent<UIRoot>();       
    }
 
    void Update()
    {
        if (Screen.width > Screen.height)
            mRoot.manualHeight = targetHeight;
        else
            mRoot.manualHeight = Mathf.RoundToInt(targetHeight * ((float)Screen.height / (float)Screen.width));
    }
}
