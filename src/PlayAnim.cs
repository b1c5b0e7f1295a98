/*
 * Plays the object's default legacy animation when the scene starts.
 */
using UnityEngine;

public class PlayAnim : MonoBehaviour
{
    private void Start()
    {
        gameObject.animation.Play();
    }
}
