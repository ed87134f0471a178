using System.Collections.Generic;
using UnityEngine;

// The background layers and the list of backgrounds to pick from.
public class RandomBG : MonoBehaviour
{
    public static RandomBG instance;
    public UI2DSprite SprBG;
    public UI2DSprite SprBG1;
    public UI2DSprite SprBG2;
    public TweenAlpha TwABG1;
    public TweenAlpha TwABG2;
    [SerializeField] private List<Sprite> Backgrounds;

    void Awake()
    {
        instance = this;
    }

    public Sprite RdBG()
    {
        return Backgrounds[Random.Range(0, Backgrounds.Count)];
    }
}
