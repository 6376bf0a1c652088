/*
 * Plays the game's audio as a singleton that other scripts reach through Instance, which Awake
 * assigns. Two sources are used: the required AudioSource on this object carries background music
 * and one-shot effects, and _AudioSourceLoop carries the crowd, search and coin sounds. Start
 * loads the MUSIC and SOUND preferences into Constance flags, and most play methods check
 * Constance.PlaySoundGame before making any sound. Music volume is changed in steps by coroutines
 * whose handles are kept in fields, so starting a ramp can stop the one already running.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Guarantees the AudioSource that Awake fetches with GetComponent.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Music and effects share this source, and PlayOneShot volume is scaled by the source's
    /// volume, so music fades and ramps also make effects quieter or louder.
    /// </summary>
    AudioSource audioSource;

    public static SoundManager Instance;

    /// <summary>
    /// Shared by the crowd, opponent-search and coin sounds; a Stop from any of their methods stops
    /// whatever is playing on it.
    /// </summary>
    [SerializeField] private AudioSource _AudioSourceLoop;

    // OUR SOUND CLIPS
    public Sound ShowWindow;
    public Sound Background;
    public Sound ClickOnTheButtonLevel;
    public Sound ClickPlayLevelButton;
    public Sound CloseWindow;
    public Sound OpenWindowWinLevel;

    public Sound SoundStarOne;
    public Sound SoundStarTwo;
    public Sound SoundStarThree;

    public Sound DriblingStar_1;
    public Sound DriblingStar_2;
    public Sound DriblingStar_3;

    public Sound Merge_bets;
    public Sound Chose_button;
    public Sound Buy_the_cue;
    public Sound Game_Lose;
    public Sound Game_win;
    public Sound Spin_loop;
    public Sound GameStart;
    public Sound MoveNewStageTourney;
    public Sound WinScale_1;
    public Sound WinScale_2;
    public Sound CoinsStartFlyInSearchPanel;

    public Sound ClickButtonSimple;
    public Sound ClickButtonHappy;

    public Sound CreateDrop;
    public Sound CreateMove;
    public Sound CreateOpen;
    public Sound CreateUnlock;
    public Sound YellowLight;

    public Sound CardStartToFly;
    public Sound CardTurnOver;
    public Sound CoinsFly;
    public Sound RubinsFlySound;
    public Sound XPFly;
    public Sound CueCardTurnOver;
    public Sound WatchCardTurnOver;

    public Sound CueCaseFlyIn;
    public Sound CueCaseFlyOut;
    public Sound CueCaseOpen;

    public Sound PlaySearchOpponentLoop;
    public Sound FlyOneMonet;

    public Sound Tick;
    public Sound Tack;

    public Sound CollisionBallWidthBall;
    public Sound BallInPocket_1;
    public Sound BallInPocket_2;
    public Sound BallInPocket_3;
    public Sound BallInPocket_4;
    public Sound SlowAim;
    public Sound ClickOnTheBall;
    public Sound Coins_50;
    public Sound Coins_100;
    public Sound Coins_150;
    public Sound Coins_250;
    public Sound Coins_450;
    public Sound Coins_1000;
    public Sound Coins_1500;
    public Sound ShowPointStrike;
    public Sound CrashHeart;
    public Sound FlyCoins;

    public Sound Show_Star_In_Star_Progress;
    public Sound StrikeCue;

    public Sound NegativeStrike;
    public Sound TolpaFon;

    public Sound CollisionBallWidthBumpper;

    public Sound CloseStarInStarProgress;
    public Sound ShowCombo;
    public Sound ShowAmazing;
    public Sound ShowTrickShot;
    public Sound ShowPrizeInPocket;
    public Sound HeartStartFlyOnPocket;

    public Sound StarProgressVverx;
    public Sound StarProgressVniz;

    public Sound Tic;
    public Sound Tac;

    public Sound ONE_COINS;

    /// <summary>
    /// Handles of running coroutines, kept so a method can stop an earlier run before starting
    /// another.
    /// </summary>
    Coroutine AddVolumeCoroutine;
    Coroutine StopPlayCoroutine;
    Coroutine MinValuePlayMusicSearchCoroutine;
    Coroutine MaxValuePlayMusicSearchCoroutine;
    Coroutine TickTackCoroutine;

    /// <summary>
    /// Scales volume by the impact strength in two bands: volumes = 3 gives 0.9, while volumes = 1
    /// gives 0.1; PlaySound checks the sound flag again.
    /// </summary>
    public void PlayCollisionBallWidthBumpper (float volumes)
    {
        if (Constance.PlaySoundGame)
        {
            float volume = 1; //смена громкости по громкости удара шаров
            if (volumes >= 2)
            {
                volume = 0.3f * volumes;
                PlaySound(CollisionBallWidthBumpper, volume);
            }
            else
            {
                volume = 0.1f * volumes;
                PlaySound(CollisionBallWidthBumpper, volume);
            }
        }
    }

    /// <summary>
    /// Plays BallInPocket_2 at full scale whatever value volumes has.
    /// </summary>
    public void BallInPocket(float volumes)
    {
        if (Constance.PlaySoundGame)
        {
            PlaySound(BallInPocket_2, 1f);
            if (volumes <= 1.5f)
            {
            }
            if (volumes > 1.5f & volumes <= 3)
            {

            }
            if (volumes > 3 & volumes <= 4.5f)
            {
            }

            if (volumes >= 4.5f)
            {

            }

        }

    }

    /// <summary>
    /// Quieter than the bumper sound: volumes = 4 gives 0.4, volumes = 1 gives 0.05.
    /// </summary>
    public void PlayCollisionBallWidthBall(float volumes)
    {
        if (Constance.PlaySoundGame)
        {
            float volume = 1; //смена громкости по громкости удара шаров
            if (volumes >= 2)
            {
                volume = 0.1f * volumes;
                PlaySound(CollisionBallWidthBall, volume);
            }
            else
            {
                volume = 0.05f * volumes;
                PlaySound(CollisionBallWidthBall, volume);
            }
        }
    }

    /// <summary>
    /// Set in Awake so other scripts can use Instance, and play through it, from their own Start.
    /// </summary>
    void Awake()
    {
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        // PlayerPrefs defaults to 1, so on a first launch music and sound are on; any stored value
        // other than 1 counts as off.
        int musicStatus = PlayerPrefs.GetInt("MUSIC", 1);
        if (musicStatus == 1)
        {
            Constance.PlayMusicGame = true;
            // Background music starts only when the preference allows it.
            PlayMusic(true);
        }
        else
        {
            Constance.PlayMusicGame = false;
        }

        int soundStatus = PlayerPrefs.GetInt("SOUND", 1);
        if (soundStatus == 1)
        {
            Constance.PlaySoundGame = true;
        }
        else
        {
            Constance.PlaySoundGame = false;
        }

    }

    // Play simple sound
    public void PlaySound(Sound sound, float Volume = 1.0f)
    {
        if (Constance.PlaySoundGame)
        {
            float playVolume = Volume;

            if (sound == ClickOnTheButtonLevel)
            {
                playVolume = 0.5f;
            }
            if (sound == CoinsStartFlyInSearchPanel)
            {
                playVolume = 0.8f;
            }
            if (sound == OpenWindowWinLevel)
            {
                // This raises the shared source to full volume, which also lifts the background
                // music playing on it.
                audioSource.volume = 1;
            }
            audioSource.PlayOneShot(sound.clip, playVolume);
        }
    }

    /// <summary>
    /// Stopping works whatever the sound flag is set to; starting loops the crowd clip at 0.7.
    /// </summary>
    public void PlayTolpaFon(bool state)
    {
        if (state==true)
        {
            if (Constance.PlaySoundGame)
            {
                _AudioSourceLoop.clip = TolpaFon.clip;
                _AudioSourceLoop.loop = true;
                _AudioSourceLoop.volume = 0.7f;
                _AudioSourceLoop.Play();
            }
        } else
        {
            _AudioSourceLoop.Stop();
        }
    }

    /// <summary>
    /// Starting plays Spin_loop once on the loop source instead of looping it.
    /// </summary>
    public void PlaySearchPlayer(bool state)
    {
        if (state)
        {
            if (Constance.PlaySoundGame)
            {
                _AudioSourceLoop.PlayOneShot(Spin_loop.clip, 0.5f);
            }
        }
        else
        {
            _AudioSourceLoop.Stop();
        }
    }


    // Play Background music
    public void PlayMusic(bool StartOrStop)
    {
   
        if (StartOrStop)
        {
            audioSource.clip = Background.clip;
            audioSource.loop = true;
            audioSource.volume = 0.1f;
            audioSource.Play();
            // Stops a ramp still running before it starts the new one.
            MaxVolumeGlobalFon();
        }
        else
        {
            if (AddVolumeCoroutine != null)
            {
                StopCoroutine(AddVolumeCoroutine);
            }
            audioSource.Stop();
        }
    }

    /// <summary>
    /// Lowers the volume by 0.1 every 0.3 s and stops the source once volume reaches 0; it ends
    /// only through the StopPlayCoroutine handle.
    /// </summary>
    IEnumerator StopPlay()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.3f);
            audioSource.volume -= 0.1f;
            if (audioSource.volume <= 0)
            {
                audioSource.Stop();
                if (StopPlayCoroutine != null)
                {
                    StopCoroutine(StopPlayCoroutine);
                }
            }
        }
    }

    /// <summary>
    /// Adds 0.1 every 0.5 s; from the 0.1 that PlayMusic sets it climbs to about 0.5 in roughly 2
    /// s, and stopping its own handle ends it at the next yield.
    /// </summary>
    IEnumerator AddVolumeMusicGlobal()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            audioSource.volume += 0.1f;
            if (audioSource.volume >= 0.5 && AddVolumeCoroutine != null)
            {
                StopCoroutine(AddVolumeCoroutine);
            }
          
        }
    }

    /// <summary>
    /// True ramps music toward full volume; false lowers it to 0.4. Either call stops a ramp still
    /// running, so the last call sets the level.
    /// </summary>
    public void EditValueMusicGame(bool state)
    {
        if (MaxValuePlayMusicSearchCoroutine != null)
        {
            StopCoroutine(MaxValuePlayMusicSearchCoroutine);
        }
        if (MinValuePlayMusicSearchCoroutine != null)
        {
            StopCoroutine(MinValuePlayMusicSearchCoroutine);
        }

        if (state)
        {
            MaxValuePlayMusicSearchCoroutine = StartCoroutine (MaxValuePlayMusicSearch());
        }
        else
        {
          MinValuePlayMusicSearchCoroutine =   StartCoroutine(MinValuePlayMusicSearch());
        }

    }

    /// <summary>
    /// Lowers by 0.1 every 0.3 s until volume is at or below 0.3, then snaps it to 0.4: starting at
    /// 1.0 it passes 0.9 down to 0.3 before settling at 0.4, while starting at 0.35 it goes to 0.25
    /// and then up to 0.4.
    /// </summary>
    IEnumerator MinValuePlayMusicSearch()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.3f);
            audioSource.volume -= 0.1f;
            if (audioSource.volume <= 0.3)
            {
                audioSource.volume = 0.4f;
                if (MinValuePlayMusicSearchCoroutine != null)
                {
                    StopCoroutine(MinValuePlayMusicSearchCoroutine);
                }
            }
        }
     
       
    }

    /// <summary>
    /// Adds 0.1 every 0.5 s until the volume is at least 0.99; from 0.4 that takes about six steps,
    /// roughly 3 s.
    /// </summary>
    IEnumerator MaxValuePlayMusicSearch()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            audioSource.volume += 0.1f;
            if (audioSource.volume >= 0.99 && MaxValuePlayMusicSearchCoroutine != null)
            {
                StopCoroutine(MaxValuePlayMusicSearchCoroutine);
            }

        }
    }

    /// <summary>
    /// Sets the volume straight to 0 without stopping a running ramp, which would keep adding 0.1
    /// each step.
    /// </summary>
    public void MinVolumeGlobalFon()
    {
        audioSource.volume = 0;
    }
    /// <summary>
    /// Restarts the upward ramp from whatever the current volume is.
    /// </summary>
    public void MaxVolumeGlobalFon()
    {
        if (AddVolumeCoroutine != null)
        {
            StopCoroutine(AddVolumeCoroutine);
        }
        AddVolumeCoroutine = StartCoroutine(AddVolumeMusicGlobal());
    }

    /// <summary>
    /// Every call starts a new sequence with no stored handle, so calls made close together
    /// overlap.
    /// </summary>
    public void PlayRubinsFly()
    {
        if (Constance.PlaySoundGame)
        {
            StartCoroutine(RubinsFly());
        }
    }

    /// <summary>
    /// Plays the clip five times, 0.2 s apart, about 1 s in all.
    /// </summary>
    IEnumerator RubinsFly()
    {
        float TimeFlyOne = 0.2f;
        
        audioSource.PlayOneShot(RubinsFlySound.clip, 1f);
        yield return new WaitForSeconds(TimeFlyOne);
        audioSource.PlayOneShot(RubinsFlySound.clip, 1f);
        yield return new WaitForSeconds(TimeFlyOne);
        audioSource.PlayOneShot(RubinsFlySound.clip, 1f);
        yield return new WaitForSeconds(TimeFlyOne);
        audioSource.PlayOneShot(RubinsFlySound.clip, 1f);
        yield return new WaitForSeconds(TimeFlyOne);
        audioSource.PlayOneShot(RubinsFlySound.clip, 1f);
        yield return new WaitForSeconds(TimeFlyOne);
   
    }

    /// <summary>
    /// One cycle lasts 2 s: tick at 0.5 s, tack at 1.5 s, then a 0.5 s pause before the next tick.
    /// </summary>
    IEnumerator TickTack()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            audioSource.PlayOneShot(Tick.clip, 0.4f);
            yield return new WaitForSeconds(1f);
            audioSource.PlayOneShot(Tack.clip, 0.4f);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Starting needs sound enabled; stopping works whatever the setting, so turning sound off
    /// mid-tick does not leave the loop running.
    /// </summary>
    public void PlayTimeTickTack (bool status)
    {
        if (Constance.PlaySoundGame || !status)
        {
            if (status)
            {
                if (TickTackCoroutine != null)
                {
                    StopCoroutine(TickTackCoroutine);
                }
                TickTackCoroutine = StartCoroutine(TickTack());
            }
            else
            {
                if (TickTackCoroutine != null)
                {
                    StopCoroutine(TickTackCoroutine);
                }
            }
        }

    }


    /// <summary>
    /// The loop flag is not set here, so the clip repeats only if _AudioSourceLoop.loop is already
    /// true, as PlayTolpaFon leaves it.
    /// </summary>
    public void PlaySearchOpponentLoopLOL (bool status)
    {
        if (Constance.PlaySoundGame || !status)
        {
            if (status)
            {
                 _AudioSourceLoop.clip = PlaySearchOpponentLoop.clip;
                _AudioSourceLoop.Play();
                _AudioSourceLoop.volume = 0.8f;

            }
            else
            { 
            _AudioSourceLoop.Stop();
            }
        }
    }

    /// <summary>
    /// Starting needs sound enabled; stopping halts everything on the loop source, not only this
    /// clip.
    /// </summary>
    public void PlayFlyOneMonet (bool play)
    {
        if (Constance.PlaySoundGame || !play)
        {
            if (play)
            {
                _AudioSourceLoop.PlayOneShot(FlyOneMonet.clip, 1f);
            } else { 
            _AudioSourceLoop.Stop();
            }
        }
    }

    /// <summary>
    /// Serializable so each Sound field is edited in the inspector as a nested clip slot.
    /// </summary>
    [System.Serializable]
    public class Sound
    {
        public AudioClip clip;

        [HideInInspector]
        public int simultaneousPlayCount;
    }
}
