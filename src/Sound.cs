using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Central audio player. Each group of clips shares one AudioSource, so a new clip on a source cuts
/// off the one already playing there.
/// </summary>
public class Sound : MonoBehaviour
{
    [Header("Sounds")]
    public AudioClip[] punches;

    public AudioClip[] weapon_punches;

    public AudioClip[] lightSaber_punches;

    public AudioClip[] deaths;

    public AudioClip coin_get;
    public AudioClip coin_counting;

    public AudioClip buttons;

    public AudioClip rebriefing_pop_up;

    public AudioClip store_swipe;
    public AudioClip store_opening;
    public AudioClip store_purchasing;
    public AudioClip round_starting;
    public AudioClip store_no_coins;

    public AudioClip prize_pulse;
    public AudioClip achievement;
    public AudioClip prize_falling;
    public AudioClip prize_opening;
    public AudioClip prize_picking;
    public AudioClip prize_picking_coin;

    public AudioClip bonus_freeze;
    public AudioClip bonus_combo;
    public AudioClip bonus_adrenalin;

    [Header("Components")]
    public AudioSource audioSourceBonus;

    public AudioSource audioSourceCharacterComponent;
    public AudioSource audioSourceCoinsComponent;
    public AudioSource audioSourceButtonsComponent;
    public AudioSource audioSourceTransitionsComponent;
    public AudioSource audioSourcePurchasingComponent;
    public AudioSource audioSourceMusicComponent;

    public AudioSource audioSourceSpecialMusicComponent;

    private int indexOfPunch;
    private int indexOfDeath;
    private int limitOfPunches;
    private int limitOfDeaths;
    private int indexOfSaberPunch;
    private int indexOfWeaponPunch;
    private int limitOfWeaponPunches;
    private int limitOfSaberPunches;

    [Header("Audio Mixer Snapshots")]
    public AudioMixerSnapshot UI_Snapshot;

    public AudioMixerSnapshot Gameplay_Snapshot;
    public AudioMixerSnapshot Store_Snapshot;

    [Header("Music")]
    public AudioClip[] music;

    public int[] musicQueue;
    private int indexOfMusic;

    private float timerOfMusic;
    private float intervalOfCheckingMusic = 1f;
    public GameObject musicObject;

    private bool character_special_music;

    [Header("Character music")]
    public AudioClip PPAP_music;

    //*********Monobehaviour********
    private void Start()
    {
        musicQueue = new int[music.Length];

        Generate_Playlist();

        indexOfPunch = 0;
        indexOfWeaponPunch = 0;
        indexOfSaberPunch = 0;
        indexOfDeath = 0;

        // Limits are last valid indices. Counters wrap past them, so clips cycle in array order:
        // with 3 punches the order is 0, 1, 2, 0.
        limitOfDeaths = deaths.Length - 1;
        limitOfPunches = punches.Length - 1;
        limitOfWeaponPunches = weapon_punches.Length - 1;
        limitOfSaberPunches = lightSaber_punches.Length - 1;

        // Collector.GameComponent and its gameData must exist before this Start runs.
        Collector.soundComponent = this;
        Music_Enable(Collector.GameComponent.gameData.isMusicEnabled);
        Sounds_Enabled(Collector.GameComponent.gameData.isSoundEnabled);

        Music_ForceStart();
    }

    public void Music_Enable (bool enable)
    {
        musicObject.SetActive(enable);
        this.audioSourceSpecialMusicComponent.gameObject.SetActive(enable);
        if (enable == true)
        {
            // Re-enabling music resumes the special clip only while special mode is on and a clip
            // is still loaded.
            if (this.character_special_music == true)
            {
                if (this.audioSourceSpecialMusicComponent.clip != null)
                {
                    this.audioSourceSpecialMusicComponent.Play();
                }
            }
        }
    }

    /// <summary>
    /// Only effect sources are muted here. Music sources are switched by Music_Enable.
    /// </summary>
    public void Sounds_Enabled (bool enable)
    {
        audioSourceButtonsComponent.mute = !enable;
        audioSourceCharacterComponent.mute = !enable;
        audioSourceCoinsComponent.mute = !enable;
        audioSourcePurchasingComponent.mute = !enable;
        audioSourceTransitionsComponent.mute = !enable;
        audioSourceBonus.mute = !enable;
    }

    public void Generate_Playlist()
    {
        for (int i = 0; i < musicQueue.Length; i++)
        {
            musicQueue[i] = -1;
        }

        // Each slot redraws until its value appears in no other slot. With n slots and n clips,
        // the queue ends up as an ordering of all the clips.
        for (int i = 0; i < musicQueue.Length; i++)
        {
            bool newSongFounded = false;
            while (!newSongFounded)
            {
                Random.seed = (int)System.DateTime.Now.Ticks;
                musicQueue[i] = Random.Range(0, music.Length);
                newSongFounded = true;
                // Slots not yet filled still hold -1, which never equals a drawn index. Only slots
                // already filled can reject a draw.
                for (int j = 0; j < musicQueue.LongLength; j++)
                {
                    if (j != i)
                    {
                        if (musicQueue[i] == musicQueue[j])
                        {
                            newSongFounded = false;
                        }
                    }
                }
                if (i == 0)
                {
                    //Dont start with the third track
                    if (musicQueue[i] == 2)
                    {
                        newSongFounded = false;
                    }
                }
            }
        }
    }

    public void Check_Music()
    {
        // The timer keeps growing while special music plays. Once that mode ends, the next check
        // fires on the very next frame.
        timerOfMusic += Time.deltaTime;
        if (character_special_music == false)
        {
            // Polls once per intervalOfCheckingMusic (1 s), so a finished track can be followed by
            // up to a second of silence.
            if (timerOfMusic > intervalOfCheckingMusic)
            {
                timerOfMusic = 0;
                if (audioSourceMusicComponent != null)
                {
                    // A source that is inactive or disabled is skipped, so the queue does not
                    // advance while music is switched off.
                    if (!audioSourceMusicComponent.isPlaying && audioSourceMusicComponent.isActiveAndEnabled)
                    {
                        audioSourceMusicComponent.clip = music[musicQueue[indexOfMusic]];
                        audioSourceMusicComponent.Play();
                        // indexOfMusic points at the next slot to play. After the last slot it
                        // returns to 0 and replays the same order, since the playlist is not
                        // regenerated.
                        indexOfMusic++;
                        if (indexOfMusic > musicQueue.Length - 1)
                        {
                            indexOfMusic = 0;
                        }
                    }
                }
            }
        }
    }

    public void StopMusicBeforeGameplayEnd()
    {
        // The flag stops Check_Music from restarting the regular track after it is stopped here.
        character_special_music = true;
        audioSourceMusicComponent.Stop();
    }

    public void ResumeDefaultMusic ()
    {
        character_special_music = false;
        audioSourceSpecialMusicComponent.Stop();
        // Clearing the clip lets PlayPPAPMusic load it again. It also keeps Music_Enable from
        // replaying it.
        audioSourceSpecialMusicComponent.clip = null;
    }

    public void PlayPPAPMusic()
    {
        // Plays only when a different clip is loaded and the special source is idle. Repeated
        // calls while it is loaded do nothing.
        if (audioSourceSpecialMusicComponent.clip != PPAP_music)
        {
            if (!audioSourceSpecialMusicComponent.isPlaying)
            {
                audioSourceSpecialMusicComponent.clip = PPAP_music;
                audioSourceSpecialMusicComponent.Play();
            }
        }
    }

    public void Music_ForceStart()
    {
        if (audioSourceMusicComponent != null)
        {
            if (!audioSourceMusicComponent.isPlaying)
            {
                audioSourceMusicComponent.clip = music[musicQueue[indexOfMusic]];
                audioSourceMusicComponent.Play();
                indexOfMusic++;
                if (indexOfMusic > musicQueue.Length - 1)
                {
                    indexOfMusic = 0;
                }
            }
        }
    }

    public void Play_Punch()
    {
        audioSourceCharacterComponent.clip = punches[indexOfPunch];
        audioSourceCharacterComponent.Play();
        indexOfPunch++;
        if (indexOfPunch > limitOfPunches)
        {
            indexOfPunch = 0;
        }
    }

    public void PlayWeaponPunch(WeaponSound weaponSound)
    {
        // Any other WeaponSound value plays nothing.
        switch (weaponSound)
        {
            case WeaponSound.Standart:
                Play_WeaponPunch();
                break;
            case WeaponSound.LightSaber:
                Play_LightSaberPunch();
                break;
        }
    }

    private void Play_WeaponPunch()
    {
        audioSourceCharacterComponent.clip = weapon_punches[indexOfWeaponPunch];
        audioSourceCharacterComponent.Play();
        indexOfWeaponPunch++;
        if (indexOfWeaponPunch > limitOfWeaponPunches)
        {
            indexOfWeaponPunch = 0;
        }
    }

    private void Play_LightSaberPunch()
    {
        audioSourceCharacterComponent.clip = lightSaber_punches[indexOfSaberPunch];
        audioSourceCharacterComponent.Play();
        indexOfSaberPunch++;
        if (indexOfSaberPunch > limitOfSaberPunches)
        {
            indexOfSaberPunch = 0;
        }
    }

    public void Play_Death()
    {
        audioSourceCharacterComponent.clip = deaths[indexOfDeath];
        audioSourceCharacterComponent.Play();
        indexOfDeath++;
        if (indexOfDeath > limitOfDeaths)
        {
            indexOfDeath = 0;
        }
    }

    public void Play_Coin_Get()
    {
        audioSourceCoinsComponent.clip = coin_get;
        audioSourceCoinsComponent.Play();
    }

    public void Play_Bonus_Freeze()
    {
        audioSourceBonus.clip = bonus_freeze;
        audioSourceBonus.Play();
    }

    public void Play_Bonus_Combo()
    {
        audioSourceBonus.clip = bonus_combo;
        audioSourceBonus.Play();
    }

    public void Play_Bonus_Adrenalin()
    {
        audioSourceBonus.clip = bonus_adrenalin;
        audioSourceBonus.Play();
    }

    public void Play_Achievement()
    {
        audioSourceCoinsComponent.clip = achievement;
        audioSourceCoinsComponent.Play();
    }

    public void Play_Coin_Counting()
    {
        audioSourceCoinsComponent.clip = coin_counting;
        audioSourceCoinsComponent.Play();
    }

    public void Play_Button()
    {
        audioSourceButtonsComponent.clip = buttons;
        audioSourceButtonsComponent.Play();
    }

    public void Play_Swipe()
    {
        audioSourceButtonsComponent.clip = store_swipe;
        audioSourceButtonsComponent.Play();
    }

    public void Play_Round_Start()
    {
        audioSourceTransitionsComponent.clip = round_starting;
        audioSourceTransitionsComponent.Play();
    }

    public void Play_Rebriefing_Popup()
    {
        audioSourceTransitionsComponent.clip = rebriefing_pop_up;
        audioSourceTransitionsComponent.Play();
    }

    public void Play_Store_Opening()
    {
        audioSourceTransitionsComponent.clip = store_opening;
        audioSourceTransitionsComponent.Play();
    }

    public void Play_Purchasing()
    {
        audioSourcePurchasingComponent.clip = store_purchasing;
        audioSourcePurchasingComponent.Play();
    }

    public void Play_Prize_Pulse()
    {
        audioSourcePurchasingComponent.clip = prize_pulse;
        audioSourcePurchasingComponent.Play();
    }

    public void Play_Prize_Falling()
    {
        audioSourcePurchasingComponent.clip = prize_falling;
        audioSourcePurchasingComponent.Play();
    }

    public void Play_Prize_Opening()
    {
        audioSourcePurchasingComponent.clip = prize_opening;
        audioSourcePurchasingComponent.Play();
    }

    public void Play_Prize_Picking()
    {
        audioSourcePurchasingComponent.clip = prize_picking;
        audioSourcePurchasingComponent.Play();
    }

    public void Play_Prize_Picking_Coin()
    {
        audioSourcePurchasingComponent.clip = prize_picking_coin;
        audioSourcePurchasingComponent.Play();
    }

    public void Play_No_Coins()
    {
        audioSourcePurchasingComponent.clip = store_no_coins;
        audioSourcePurchasingComponent.Play();
    }

    public void Transition_to_UI()
    {
        // The UI snapshot blends in 0.1 s; the gameplay and store snapshots take 0.3 s.
        UI_Snapshot.TransitionTo(.1f);
    }

    public void Transition_to_Gameplay()
    {
        Gameplay_Snapshot.TransitionTo(.3f);
    }

    public void Transition_to_Store()
    {
        Store_Snapshot.TransitionTo(.3f);
    }

    //*********Update************
    private void Update()
    {
        Check_Music();
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Stopping the track does not end the music. Check_Music starts the next queued track
            // within about a second.
            audioSourceMusicComponent.Stop();
        }
    }
}
