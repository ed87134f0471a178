using UnityEngine;

// The music and the sounds; a flag set by the game plays its sound once.
public class MusicAndSoundsController : MonoBehaviour
{
    public static MusicAndSoundsController instance;
    public AudioSource AudioSourceMusic;
    public AudioSource AudioSourceSounds;
    [HideInInspector] public bool isSoundButton;
    [HideInInspector] public bool isSoundWin;
    [SerializeField] private AudioClip SoundButton;
    [SerializeField] private AudioClip SoundWin;

    void Awake()
    {
        // Like LoadJsonData: only the first one stays across scene loads.
        if (instance != null)
            Destroy(gameObject);
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void Update()
    {
        if (isSoundButton)
        {
            isSoundButton = false;
            AudioSourceSounds.PlayOneShot(SoundButton);
        }
        if (isSoundWin)
        {
            isSoundWin = false;
            AudioSourceSounds.PlayOneShot(SoundWin);
        }
    }
}
