/*
 * Keeps one persistent audio manager with separate sources for music, effects, rain and snow.
 * Short sounds all play as one-shots on the shared SfxSource, so they can overlap. Music and
 * weather are switched on or off by enabling or disabling whole sources.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioSource BackgroundSource;
    public AudioSource SfxSource;
    public AudioSource RainSource;
    public AudioSource SnowSource;

    [Header("clips")]
    public AudioClip coinclip;
    public AudioClip dashclip,GameoverClip,
                AIBusHorn;
    public AudioClip PlayerBusHorn;
    public AudioClip ButtonSound;

    // Start is called before the first frame update
    void Start()
    {

        // The instance is assigned in Start rather than Awake, so AudioManager.instance is null
        // for any code that runs before this object's first Start.
        if (instance == null)
        {
            instance = this;
        }else if (instance != null)
         {
            Destroy(gameObject);
         }
        DontDestroyOnLoad(gameObject);
    }
    public void PlayCoinSound()
    {
        SfxSource.PlayOneShot(coinclip);
    }
    public void PlayGameOverSound()
    {
        SfxSource.PlayOneShot(GameoverClip);
    }

    /// <summary>
    /// Disabling SfxSource also silences every later PlayOneShot call until EnableMusic runs.
    /// </summary>
    public void DisbaleMusic()
    {
        BackgroundSource.enabled = false;
        SfxSource.enabled = false;
    }

    public void EnableMusic()
    {
        BackgroundSource.enabled = true;
        SfxSource.enabled = true;
    }
    public void AIHornSound()
    {
        SfxSource.PlayOneShot(AIBusHorn);
    }
    public void PlayplayerBusHorn()
    {
        SfxSource.PlayOneShot(PlayerBusHorn);
    }
    public void DashSound()
    {
        SfxSource.PlayOneShot(dashclip);
    }

    /// <summary>
    /// The snow and rain toggles enable or disable only their own source and leave music and
    /// effects untouched.
    /// </summary>
    public void playSnowSFXon()
    {
        SnowSource.enabled = true;
    }

    public void playSnowSFXoff()
    {
        SnowSource.enabled = false;
    }

    public void playRainSFXon()
    {
        RainSource.enabled = true;
    }

    public void playRainSFXoff()
    {
        RainSource.enabled = false;
    }


    public void playButtonSound()
    {
        SfxSource.PlayOneShot(ButtonSound);
    }



}
