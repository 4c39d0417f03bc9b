/*
 * Plays named sound effects through one shared AudioSource, which other scripts reach through the
 * static Instance. PlaySound maps a name to one of the assigned clips and starts it with a
 * slightly randomized pitch, but only when the source is idle.
 */
using UnityEngine;

public class SFXController : MonoBehaviour
{

    public AudioClip EnemyBomb;
    public AudioClip EnemyGumbo;

    public AudioClip Jump;
    public AudioClip Land;

    public AudioClip Death;
    public AudioClip Death2;
    public AudioClip Death3;
    public AudioClip Death4;

    public AudioClip Heavy;
    public AudioClip Light;

    public AudioClip Spawn;

    public AudioClip Wacked;

    public AudioClip Win;
    public AudioClip Pickup;
    public AudioClip CountDown;
    public AudioClip Startup;

    /// <summary>
    /// The single source every sound goes through; its isPlaying state gates all requests.
    /// </summary>
    public AudioSource SoundPlayer;

    /// <summary>
    /// Assigned in Start, so callers must not use it before this component's Start has run.
    /// </summary>
    public static SFXController Instance;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }



    public void PlaySound(string SFXname)
    {
        // A request made while another clip is still playing is dropped, not queued, so
        // overlapping events produce only the first sound.
        if(!SoundPlayer.isPlaying)
        {
            // A pitch between 0.96 and 1.04 varies repeated sounds by up to about 4%.
            SoundPlayer.pitch = Random.Range(0.96f, 1.04f);
            // An unknown name matches no case: the pitch is still changed but nothing plays.
            switch(SFXname)
            {
                case "EnemyBomb":
                    SoundPlayer.clip = EnemyBomb;
                    SoundPlayer.Play();
                    break;
                case "EnemyGumbo":
                    SoundPlayer.clip = EnemyGumbo;
                    SoundPlayer.Play();
                    break;
                case "Jump":
                    SoundPlayer.clip = Jump;
                    SoundPlayer.Play();
                    break;
                case "Land":
                    SoundPlayer.clip = Land;
                    SoundPlayer.Play();
                    break;
                case "Death":
                    // Integer Random.Range excludes 4, so each of the four death clips is picked
                    // with equal chance.
                    int ind = Random.Range(0, 4);
                    switch (ind)
                    {
                        case 0:
                            SoundPlayer.clip = Death;
                            SoundPlayer.Play();
                            break;
                        case 1:
                            SoundPlayer.clip = Death2;
                            SoundPlayer.Play();
                            break;
                        case 2:
                            SoundPlayer.clip = Death3;
                            SoundPlayer.Play();
                            break;
                        case 3:
                            SoundPlayer.clip = Death4;
                            SoundPlayer.Play();
                            break;
                    }
                    break;
                case "Heavy":
                    SoundPlayer.clip = Heavy;
                    SoundPlayer.Play();
                    break;
                case "Light":
                    SoundPlayer.clip = Light;
                    SoundPlayer.Play();
                    break;
                case "Spawn":
                    SoundPlayer.clip = Spawn;
                    SoundPlayer.Play();
                    break;
                case "Wacked":
                    SoundPlayer.clip = Wacked;
                    SoundPlayer.Play();
                    break;
                case "Win":
                    SoundPlayer.clip = Win;
                    SoundPlayer.Play();
                    break;
                case "Pickup":
                    SoundPlayer.clip = Pickup;
                    SoundPlayer.Play();
                    break;
                case "CountDown":
                    SoundPlayer.clip = CountDown;
                    SoundPlayer.Play();
                    break;
                case "Startup":
                    SoundPlayer.clip = Startup;
                    SoundPlayer.Play();
                    break;
            }
        }
    }
}
