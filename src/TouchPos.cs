using UnityEngine;

// Tells whether the menu's tutorial may still play: true until play starts.
public class TouchPos : MonoBehaviour
{
    public static TouchPos instance;
    public bool isTutorial = true;

    void Awake()
    {
        instance = this;
    }
}
