/*
 * Plays the game's sound effects and background music, giving each sound its own AudioSource,
 * which Start adds to this object. Two player levels drive loudness, the music level and the
 * effects level, and both are read from and saved to PlayerPrefs. setVolumes multiplies each
 * sound's base volume by the effects level into a cached volume that the play methods read, so a
 * level change applies on the next play or volume call. Positional sounds scale that cached volume
 * by (soundRadius − distance to the camera) / soundRadius. FixedUpdate rescans faucets and awake
 * bombs to set the volume of their always-running loops, and it steps any requested music fade.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

[Serializable]
public class SoundController : MonoBehaviour
{
    /// <summary>
    /// Player effects level, 1 when nothing is saved and changed in steps of 0.05; setVolumes
    /// multiplies it into every cached effect volume.
    /// </summary>
    float sfxVolume;
    float musicVolume;

    /// <summary>
    /// Fade requests set by musicFadeOut and musicFadeHalf and carried out in FixedUpdate;
    /// fadeSpeed and halfMusic are derived from the music level in set_musicVol.
    /// </summary>
    bool fadeMusicOut = false;
    bool fadeMusicHalf = false;
    float fadeSpeed;
    float halfMusic;

    /// <summary>
    /// Distance in world units at which the positional ratio reaches zero: at 15, a sound 6 units
    /// from the camera plays at (15 − 6) / 15 = 0.6 of its cached volume.
    /// </summary>
    public float soundRadius = 15;

    /// <summary>
    /// Each sound below has a private source created in Start, a clip and base volume set in the
    /// inspector, and a private effective volume; for this track that is base × musicVolume, and
    /// for the effects it is base × sfxVolume.
    /// </summary>
    private AudioSource inGameBackgroundMusic;
    public AudioClip inGameBackground;
    public float inGameBackgroundBaseVolume = 1;
    private float inGameBackgroundVolume = 1;

    private AudioSource vacuumAudio;
    public AudioClip vacuumStart;
    public AudioClip vacuumLoop;
    public AudioClip vacuumEnd;
    public float vacuumBaseVolume = 1;
    private float vacuumVolume = 1;

    private AudioSource airPushAudio;
    public AudioClip airPushStart;
    public AudioClip airPushLoop;
    public AudioClip airPushEnd;
    public float airPushBaseVolume = 1;
    private float airPushVolume = 1;

    private AudioSource meltAudio;
    public AudioClip meltStart;
    public AudioClip meltLoop;
    public AudioClip meltEnd;
    public float meltBaseVolume = 1;
    private float meltVolume = 1;

    private AudioSource shootAudio;
    public AudioClip shootSound;
    public float shootBaseVolume = 1;
    private float shootVolume = 1;

    private AudioSource shootEmptyAudio;
    public AudioClip shootEmptySound;
    public float shootEmptyBaseVolume = 1;
    private float shootEmptyVolume = 1;

    private AudioSource switchAmmoAudio;
    public AudioClip switchAmmoSound;
    public float switchAmmoBaseVolume = 1;
    private float switchAmmoVolume = 1;

    private AudioSource jumpAudio;
    public AudioClip jumpSound;
    public float jumpBaseVolume = 1;
    private float jumpVolume = 1;

    private AudioSource landAudio;
    public AudioClip landSound;
    public float landBaseVolume = 1;
    private float landVolume = 1;

    private AudioSource walkAudio;
    public AudioClip walkLoop;
    public float walkBaseVolume = 1;
    private float walkTimingOffset = 0.1f; //prevents spamming for fast footsteps
    private float walkTimer = 0;
    private float walkVolume = 1;
    private bool walkStarted = false;

    private AudioSource redAudio; //red signal
    public AudioClip redLoop;
    public float redBaseVolume = 1;
    private float redVolume = 1;

    private AudioSource deathAudio;
    public AudioClip deathSound;
    public float deathBaseVolume = 1;
    private float deathVolume = 1;

    private AudioSource completeAudio;
    public AudioClip completeSound;
    public float completeBaseVolume = 1;
    private float completeVolume = 1;

    private AudioSource dingAudio;
    public AudioClip dingSound;
    public float dingBaseVolume = 1;
    private float dingVolume = 1;
    /// <summary>
    /// Raised by 0.1 on every ding and changed nowhere else, so successive dings play at pitch 1.1,
    /// 1.2, 1.3 and so on.
    /// </summary>
    private float dingPitch = 1;

    private AudioSource objectPopAudio;
    public AudioClip objectPopSound;
    public float objectPopBaseVolume = 1;
    private float objectPopVolume = 1;

    private AudioSource drainAudio;
    public AudioClip drainSound;
    public float drainBaseVolume = 1;
    private float drainVolume = 1;

    private AudioSource faucetAudio;
    public AudioClip faucetLoop;
    public float faucetBaseVolume = 1;
    private float faucetVolume = 1;

    private AudioSource meltedAudio;
    public AudioClip meltedSound;
    public float meltedBaseVolume = 1;
    private float meltedVolume = 1;

    private AudioSource stickAudio;
    public AudioClip stickSound;
    public float stickBaseVolume = 1;
    private float stickVolume = 1;

    //Doors and switches too
    private AudioSource doorOpenAudio;
    public AudioClip doorOpenSound;
    public float doorOpenBaseVolume = 1;
    private float doorOpenVolume = 1;

    private AudioSource doorShutAudio;
    public AudioClip doorShutSound;
    public float doorShutBaseVolume = 1;
    private float doorShutVolume = 1;

    private AudioSource switchOnAudio;
    public AudioClip switchOnSound;
    public float switchOnBaseVolume = 1;
    private float switchOnVolume = 1;

    private AudioSource switchOffAudio;
    public AudioClip switchOffSound;
    public float switchOffBaseVolume = 1;
    private float switchOffVolume = 1;

    private AudioSource bombSpawnAudio;
    public AudioClip bombSpawnSound;
    public float bombSpawnBaseVolume = 1;
    private float bombSpawnVolume = 1;

    private AudioSource toySpawnAudio;
    public AudioClip toySpawnSound;
    public float toySpawnBaseVolume = 1;
    private float toySpawnVolume = 1;

    private AudioSource checkpointAudio;
    public AudioClip checkpointSound;
    public float checkpointBaseVolume = 1;
    private float checkpointVolume = 1;

    /// <summary>
    /// Filled by find_faucets; fIndex counts the filled entries and bounds the loop in
    /// mm_scanFaucets.
    /// </summary>
    private GameObject[] faucetArray;
    private int fIndex;

    private AudioSource bombAudio;
    public AudioClip bombLoop;
    public float bombBaseVolume = 1;
    private float bombVolume = 1;

    private AudioSource turretAudio;
    public AudioClip turretLoop;
    public float turretBaseVolume = 1;
    private float turretVolume = 1;

    private AudioSource explosionAudio;
    public AudioClip explosionSound;
    public float explosionBaseVolume = 1;
    private float explosionVolume = 1;

    private AudioSource enemyShootAudio;
    public AudioClip enemyShootSound;
    public float enemyShootBaseVolume = 1;
    private float enemyShootVolume = 1;

    private AudioSource projectileDeathAudio;
    public AudioClip projectileDeathSound;
    public float projectileDeathBaseVolume = 1;
    private float projectileDeathVolume = 1;

    /// <summary>
    /// One source per drip clip, matched by index, so different drip clips can overlap while the
    /// same clip cannot restart over itself.
    /// </summary>
    private AudioSource[] dripAudios;
    public AudioClip[] dripSounds;
    public float dripBaseVolume = 1;
    private float dripVolume = 1;

    private AudioSource[] sloshAudios;
    public AudioClip[] sloshSounds;
    public float sloshBaseVolume = 1;
    private float sloshVolume = 1;

    /// <summary>
    /// vacuumStarted is set once the start clip begins and vacuumLoopRunning once the looping clip
    /// takes over; the timer adds up frame time between the two, and the swap happens after
    /// vacuumLoopTimerMax seconds.
    /// </summary>
    private bool vacuumStarted = false;
    private bool vacuumLoopRunning = false;
    private float vacuumLoopTimer = 0;
    private float vacuumLoopTimerMax = 0.8f;

    private bool airPushStarted = false;
    private bool airPushLoopRunning = false;
    private float airPushLoopTimer = 0;
    private float airPushLoopTimerMax = 0.6f;

    private bool meltStarted = false;
    private bool meltLoopRunning = false;
    private float meltLoopTimer = 0;
    private float meltLoopTimerMax = 0.48f;

    /// <summary>
    /// Listener position for every distance calculation; found by name in Start.
    /// </summary>
    private GameObject cameraObj;

    /// <summary>
    /// Reset to 100 at the start of each bomb scan, so a bomb farther than 100 units never counts.
    /// </summary>
    private float nearestBomb = 100;
    private float nearestProj = 100;

    /// <summary>
    /// While true, FixedUpdate skips the faucet and bomb scans, so those loops keep the last volume
    /// the scans gave them.
    /// </summary>
    public bool gameEnded = false;

    /// <summary>
    /// Order matters here: the sources must exist before set_musicVol writes the music volume and
    /// before the loops start, and set_sfxVol must fill the cached volumes before any play method
    /// reads them.
    /// </summary>
    public virtual void Start()
    {
        cameraObj = GameObject.Find("Camera");

        inGameBackgroundMusic = gameObject.AddComponent<AudioSource>();

        vacuumAudio = gameObject.AddComponent<AudioSource>();

        airPushAudio = gameObject.AddComponent<AudioSource>();

        meltAudio = gameObject.AddComponent<AudioSource>();

        shootAudio = gameObject.AddComponent<AudioSource>();

        shootEmptyAudio = gameObject.AddComponent<AudioSource>();

        jumpAudio = gameObject.AddComponent<AudioSource>();

        landAudio = gameObject.AddComponent<AudioSource>();

        walkAudio = gameObject.AddComponent<AudioSource>();

        redAudio = gameObject.AddComponent<AudioSource>();

        deathAudio = gameObject.AddComponent<AudioSource>();

        completeAudio = gameObject.AddComponent<AudioSource>();

        dingAudio = gameObject.AddComponent<AudioSource>();

        objectPopAudio = gameObject.AddComponent<AudioSource>();

        drainAudio = gameObject.AddComponent<AudioSource>();

        faucetAudio = gameObject.AddComponent<AudioSource>();

        meltedAudio = gameObject.AddComponent<AudioSource>();

        stickAudio = gameObject.AddComponent<AudioSource>();

        doorOpenAudio = gameObject.AddComponent<AudioSource>();

        doorShutAudio = gameObject.AddComponent<AudioSource>();

        switchOnAudio = gameObject.AddComponent<AudioSource>();

        switchOffAudio = gameObject.AddComponent<AudioSource>();

        bombSpawnAudio = gameObject.AddComponent<AudioSource>();

        toySpawnAudio = gameObject.AddComponent<AudioSource>();

        checkpointAudio = gameObject.AddComponent<AudioSource>();

        bombAudio = gameObject.AddComponent<AudioSource>();

        turretAudio = gameObject.AddComponent<AudioSource>();

        explosionAudio = gameObject.AddComponent<AudioSource>();

        enemyShootAudio = gameObject.AddComponent<AudioSource>();

        projectileDeathAudio = gameObject.AddComponent<AudioSource>();

        // Sized from the clip arrays, so an index valid for dripSounds or sloshSounds is also
        // valid for its source array.
        dripAudios = new AudioSource[dripSounds.Length];
        for (int i = 0; i < dripSounds.Length; i++) {
            dripAudios[i] = gameObject.AddComponent<AudioSource>();
        }

        sloshAudios = new AudioSource[sloshSounds.Length];
        for (int i = 0; i < sloshSounds.Length; i++) {
            sloshAudios[i] = gameObject.AddComponent<AudioSource>();
        }

        // A level missing from PlayerPrefs defaults to 1, which is full volume.
        if (PlayerPrefs.HasKey("musicVolume")) musicVolume = PlayerPrefs.GetFloat("musicVolume");
        else musicVolume = 1;
        if (PlayerPrefs.HasKey("sfxVolume")) sfxVolume = PlayerPrefs.GetFloat("sfxVolume");
        else sfxVolume = 1;

        // Both setters also write the loaded values straight back to PlayerPrefs.
        set_musicVol(musicVolume);
        set_sfxVol(sfxVolume);

        mm_inGameBackgroundMusic();

        // The red, bomb and faucet loops start here and keep playing; later code changes only
        // their volume, and 0 keeps them silent until needed.
        mm_redSound();
        mm_redVol(0);

        mm_bombSound();
        mm_bombVol(0);

        // Up to 100 faucets can be recorded, so find_faucets must run after this allocation.
        faucetArray = new GameObject[100];
        find_faucets();
        mm_faucetSound();
        mm_faucetVol(0);
    }

    public virtual void FixedUpdate()
    {
        // These scans run every fixed step and set the bomb and faucet loop volumes from the
        // nearest active source.
        if (!gameEnded) { mm_scanFaucets(); mm_scanBombs(); }

        // One step per fixed update: at a level of 0.8, fadeSpeed is 0.008, so the music reaches 0
        // after 100 steps.
        if (fadeMusicOut) {
            if (musicVolume > 0) {
                musicVolume -= fadeSpeed;
                inGameBackgroundVolume = inGameBackgroundBaseVolume * musicVolume;
                inGameBackgroundMusic.volume = inGameBackgroundVolume;
            }
            else {
                // Once the level is at or below 0 it is pinned to 0; fadeMusicOut stays set, so
                // the music stays down.
                musicVolume = 0;
            }
        }

        // At a level of 0.8, halfMusic is 0.4, and 50 steps of 0.008 bring the level there; the
        // flag is then cleared and the level holds.
        if (fadeMusicHalf) {
            if (musicVolume > halfMusic) {
                musicVolume -= fadeSpeed;
                inGameBackgroundVolume = inGameBackgroundBaseVolume * musicVolume;
                inGameBackgroundMusic.volume = inGameBackgroundVolume;
            }
            else {
                fadeMusicHalf = false;
            }
        }
    }

    /// <summary>
    /// Besides saving the level and applying it to the music source, this recalculates the fade
    /// step and the half target, so a fade always takes about 100 fixed steps from whatever level
    /// was last set.
    /// </summary>
    public virtual void set_musicVol(float newVal)
    {
        musicVolume = newVal;
        PlayerPrefs.SetFloat("musicVolume", musicVolume);
        PlayerPrefs.Save();
        inGameBackgroundVolume = inGameBackgroundBaseVolume * musicVolume;
        inGameBackgroundMusic.volume = inGameBackgroundVolume;
        fadeSpeed = musicVolume / 100;
        halfMusic = musicVolume / 2;
    }

    public virtual void musicFadeOut()
    {
        if (!fadeMusicOut) fadeMusicOut = true;
    }

    public virtual void musicFadeHalf()
    {
        if (!fadeMusicHalf) fadeMusicHalf = true;
    }

    /// <summary>
    /// This halves only the source volume, and setMusicFull restores it; musicVolume and the saved
    /// value are left unchanged.
    /// </summary>
    public virtual void setMusicHalf()
    {
        inGameBackgroundVolume = inGameBackgroundBaseVolume * musicVolume * 0.5f;
        inGameBackgroundMusic.volume = inGameBackgroundVolume;
    }

    public virtual void setMusicFull()
    {
        inGameBackgroundVolume = inGameBackgroundBaseVolume * musicVolume;
        inGameBackgroundMusic.volume = inGameBackgroundVolume;
    }

    /// <summary>
    /// Silences effects by zeroing the level and recomputing the cached volumes without saving
    /// them, so the stored setting survives. The bool argument is not read.
    /// </summary>
    public virtual void stopSFX(bool rekt)
    {
        sfxVolume = 0;
        setVolumes();
    }

    public virtual void set_sfxVol(float newVal)
    {
        sfxVolume = newVal;
        PlayerPrefs.SetFloat("sfxVolume", sfxVolume);
        PlayerPrefs.Save();
        setVolumes();
    }

    /// <summary>
    /// For example, a base of 0.5 at an effects level of 0.8 caches 0.4. Sources already playing
    /// keep their current volume; only the next play or volume call picks up the new value.
    /// </summary>
    public virtual void setVolumes()
    {
        vacuumVolume = vacuumBaseVolume * sfxVolume;
        airPushVolume = airPushBaseVolume * sfxVolume;
        meltVolume = meltBaseVolume * sfxVolume;
        shootVolume = shootBaseVolume * sfxVolume;
        shootEmptyVolume = shootEmptyBaseVolume * sfxVolume;
        jumpVolume = jumpBaseVolume * sfxVolume;
        landVolume = landBaseVolume * sfxVolume;
        walkVolume = walkBaseVolume * sfxVolume;
        redVolume = redBaseVolume * sfxVolume;
        deathVolume = deathBaseVolume * sfxVolume;
        completeVolume = completeBaseVolume * sfxVolume;
        dingVolume = dingBaseVolume * sfxVolume;
        objectPopVolume = objectPopBaseVolume * sfxVolume;
        drainVolume = drainBaseVolume * sfxVolume;
        faucetVolume = faucetBaseVolume * sfxVolume;
        meltedVolume = meltedBaseVolume * sfxVolume;
        stickVolume = stickBaseVolume * sfxVolume;

        doorOpenVolume = doorOpenBaseVolume * sfxVolume;
        doorShutVolume = doorShutBaseVolume * sfxVolume;
        switchOnVolume = switchOnBaseVolume * sfxVolume;
        switchOffVolume = switchOffBaseVolume * sfxVolume;
        bombSpawnVolume = bombSpawnBaseVolume * sfxVolume;
        toySpawnVolume = toySpawnBaseVolume * sfxVolume;
        checkpointVolume = checkpointBaseVolume * sfxVolume;
        
        bombVolume = bombBaseVolume * sfxVolume;
        turretVolume = turretBaseVolume * sfxVolume;
        explosionVolume = explosionBaseVolume * sfxVolume;
        enemyShootVolume = enemyShootBaseVolume * sfxVolume;
        projectileDeathVolume = projectileDeathBaseVolume * sfxVolume;

        dripVolume = dripBaseVolume * sfxVolume;
        sloshVolume = sloshBaseVolume * sfxVolume;
    }

    /// <summary>
    /// Call this every frame while the vacuum is held. The first call plays the one-shot start
    /// clip. Later calls add frame time until 0.8 s has passed, then switch to the looping clip
    /// once. Calls after that do nothing until mm_vacuumSound_stop resets the state.
    /// </summary>
    public virtual void mm_vacuumSound()
    {
        if (!vacuumStarted)
        {
            vacuumLoopTimer = 0;

            vacuumAudio.Stop();
            vacuumAudio.loop = false;
            vacuumAudio.clip = vacuumStart;
            vacuumAudio.volume = vacuumVolume;
            vacuumAudio.Play();
            vacuumStarted = true;
        }

        else if (vacuumStarted && !vacuumLoopRunning) {
            if (vacuumLoopTimer < vacuumLoopTimerMax)
            {
                vacuumLoopTimer = vacuumLoopTimer + Time.deltaTime;
            }

            else {
                vacuumAudio.Stop();
                vacuumAudio.loop = true;
                vacuumAudio.clip = vacuumLoop;
                vacuumAudio.volume = vacuumVolume;
                vacuumAudio.Play();
                vacuumLoopRunning = true;
            }
        }
    }

    /// <summary>
    /// Replaces whatever is playing with the one-shot end clip and clears both flags, so the next
    /// mm_vacuumSound starts over from the start clip.
    /// </summary>
    public virtual void mm_vacuumSound_stop()
    {
        vacuumAudio.Stop();
        vacuumAudio.loop = false;
        vacuumAudio.clip = vacuumEnd;
        vacuumAudio.volume = vacuumVolume;
        vacuumAudio.Play();
        vacuumStarted = false;
        vacuumLoopRunning = false;
    }

    public virtual void mm_shootSound()
    {
        shootAudio.loop = false;
        shootAudio.clip = shootSound;
        shootAudio.volume = shootVolume;
        shootAudio.Play();
    }

    public virtual void mm_checkpointSound()
    {
        checkpointAudio.loop = false;
        checkpointAudio.clip = checkpointSound;
        checkpointAudio.volume = checkpointVolume;
        checkpointAudio.Play();
    }

    /// <summary>
    /// Skipped while a landing is still sounding; vScalar scales the cached volume, so 0.5 plays at
    /// half.
    /// </summary>
    public virtual void mm_landSound(float vScalar)
    {
        if (!landAudio.isPlaying)
        {
            landAudio.loop = false;
            landAudio.clip = landSound;
            landAudio.volume = landVolume * vScalar;
            landAudio.Play();
        }
    }

    /// <summary>
    /// The music is stopped first, so the death sound plays alone over the effects.
    /// </summary>
    public virtual void mm_deathSound()
    {
        mm_inGameBackgroundMusic_stop();
        deathAudio.loop = false;
        deathAudio.clip = deathSound;
        deathAudio.volume = deathVolume;
        deathAudio.Play();
    }

    /// <summary>
    /// The clip loops until mm_jumpSound_stop is called.
    /// </summary>
    public virtual void mm_jumpSound()
    {
        jumpAudio.loop = true;
        jumpAudio.clip = jumpSound;
        jumpAudio.volume = jumpVolume;
        jumpAudio.Play();
    }

    public virtual void mm_jumpSound_stop() => jumpAudio.Stop();

    /// <summary>
    /// Scaled by distance from the camera: at a distance of 3 with a radius of 15, the ratio is 0.8
    /// of the cached volume.
    /// </summary>
    public virtual void mm_explosionSound(Vector2 proximity)
    {
         explosionAudio.loop = false;
         explosionAudio.clip = explosionSound;
         float distanceFrom = getDistance(proximity);
         explosionAudio.volume = explosionVolume * ((soundRadius - distanceFrom) / soundRadius);
         explosionAudio.Play();
    }

    public virtual void mm_bombSpawnSound(Vector2 proximity)
    {
        bombSpawnAudio.loop = false;
        bombSpawnAudio.clip = bombSpawnSound;
        float distanceFrom = getDistance(proximity);
        bombSpawnAudio.volume = bombSpawnVolume * ((soundRadius - distanceFrom) / soundRadius);
        bombSpawnAudio.Play();
    }

    public virtual void mm_toySpawnSound(Vector2 proximity)
    {
        toySpawnAudio.loop = false;
        toySpawnAudio.clip = toySpawnSound;
        float distanceFrom = getDistance(proximity);
        toySpawnAudio.volume = toySpawnVolume * ((soundRadius - distanceFrom) / soundRadius);
        toySpawnAudio.Play();
    }

    /// <summary>
    /// Same start-then-loop sequence as the vacuum, with a 0.6 s start phase.
    /// </summary>
    public virtual void mm_airPushSound()
    {
        if (!airPushStarted)
        {
            airPushLoopTimer = 0;

            airPushAudio.Stop();
            airPushAudio.loop = false;
            airPushAudio.clip = airPushStart;
            airPushAudio.volume = airPushVolume;
            airPushAudio.Play();
            airPushStarted = true;
        }

        else if (airPushStarted && !airPushLoopRunning) {
            if (airPushLoopTimer < airPushLoopTimerMax)
            {
                airPushLoopTimer = airPushLoopTimer + Time.deltaTime;
            }

            else {
                airPushAudio.Stop();
                airPushAudio.loop = true;
                airPushAudio.clip = airPushLoop;
                airPushAudio.volume = airPushVolume;
                airPushAudio.Play();
                airPushLoopRunning = true;
            }
        }
    }

    /// <summary>
    /// Stops the air push outright, with no end clip, and resets the state so the next call replays
    /// the start clip.
    /// </summary>
    public virtual void mm_airPushSound_stop()
    {
        airPushAudio.Stop();
        airPushStarted = false;
        airPushLoopRunning = false;
    }

    /// <summary>
    /// Same start-then-loop sequence with a 0.48 s start phase; mm_meltSound_stop plays the end
    /// clip.
    /// </summary>
    public virtual void mm_meltSound()
    {
        if (!meltStarted)
        {
            meltLoopTimer = 0;

            meltAudio.Stop();
            meltAudio.loop = false;
            meltAudio.clip = meltStart;
            meltAudio.volume = meltVolume;
            meltAudio.Play();
            meltStarted = true;
        }

        else if (meltStarted && !meltLoopRunning) {
            if (meltLoopTimer < meltLoopTimerMax)
            {
                meltLoopTimer = meltLoopTimer + Time.deltaTime;
            }

            else {
                meltAudio.Stop();
                meltAudio.loop = true;
                meltAudio.clip = meltLoop;
                meltAudio.volume = meltVolume;
                meltAudio.Play();
                meltLoopRunning = true;
            }
        }
    }

    public virtual void mm_meltSound_stop()
    {
        meltAudio.Stop();
        meltAudio.loop = false;
        meltAudio.clip = meltEnd;
        meltAudio.volume = meltVolume;
        meltAudio.Play();
        meltStarted = false;
        meltLoopRunning = false;
    }

    /// <summary>
    /// The first call only arms the timer. Footsteps begin after 0.1 s of continued calls and then
    /// loop; later calls leave a playing loop alone.
    /// </summary>
    public virtual void mm_walkSound()
    {
        if (!walkStarted) {
            walkStarted = true;
            walkTimer = 0;
        }

        else if (walkTimer < walkTimingOffset) {
            walkTimer = walkTimer + Time.deltaTime;
        }

        else if (!walkAudio.isPlaying){
            walkAudio.loop = true;
            walkAudio.clip = walkLoop;
            walkAudio.volume = walkVolume;
            walkAudio.Play();
        }
    }

    /// <summary>
    /// Clearing walkStarted means the next walk waits the full delay again.
    /// </summary>
    public virtual void mm_walkSound_stop() { 
        walkAudio.Stop(); 
        walkStarted = false;
    }

    public virtual void mm_bombSound()
    {
        bombAudio.loop = true;
        bombAudio.clip = bombLoop;
        bombAudio.volume = bombVolume;
        bombAudio.Play();
    }

    /// <summary>
    /// Looks for the nearest bomb among objects tagged "enemy" and named exactly "bombEnemy",
    /// counting one only if its bombenemy component reports it not dead and awakeCheck returns
    /// true.
    /// </summary>
    public virtual void mm_scanBombs()
    {
        nearestBomb = 100; //reasonable upper bounds

        float dist;
        foreach (GameObject bomb in GameObject.FindGameObjectsWithTag("enemy")) {
            if (bomb.name == "bombEnemy") {
                dist = getDistance(bomb.transform.position);
                if (dist < nearestBomb) {
                    // The distance test runs first, so the two component lookups happen only for
                    // bombs closer than the current nearest.
                    if (!((bombenemy)bomb.GetComponent(typeof(bombenemy))).dead) { //check dead
                        if (((bombenemy)bomb.GetComponent(typeof(bombenemy))).awakeCheck()) {
                            nearestBomb = dist;
                        }
                    }
                }
            } 
        }
        // A bomb 6 units away gives (15 − 6) / 15 = 0.6, which mm_bombVol multiplies by the cached
        // bomb volume.
        mm_bombVol((soundRadius-nearestBomb) / soundRadius);
    }

    public virtual void mm_bombVol(float input) => bombAudio.volume = input * bombVolume;

    public virtual void mm_faucetSound()
    {
        faucetAudio.loop = true;
        faucetAudio.clip = faucetLoop;
        faucetAudio.volume = faucetVolume;
        faucetAudio.Play();
    }

    /// <summary>
    /// Records stationary-tagged objects whose lower-cased name contains "faucet", so "Faucet_2"
    /// matches. The scene must hold no more than 100 matches, because faucetArray has that many
    /// slots.
    /// </summary>
    public virtual void find_faucets()
    {
        fIndex = 0;
        string name;
        foreach (GameObject statObj in GameObject.FindGameObjectsWithTag("stationary")) {
            name = statObj.name.ToLower();
            if (name.Contains("faucet")) {
                faucetArray[fIndex] = statObj;
                fIndex++;
            }
        }
    }

    /// <summary>
    /// Only faucets whose gooGenerator component has faucetRunning set count toward the loop
    /// volume, and the nearest of them decides it.
    /// </summary>
    public virtual void mm_scanFaucets()
    {
        int nearestFaucet = 100;
        float dist;

        for (int i = 0; i < fIndex; i++) {
            dist = getDistance(faucetArray[i].transform.position);
            if (dist < nearestFaucet) {
                if (((gooGenerator)faucetArray[i].GetComponent("gooGenerator")).faucetRunning == true) {
                   // The nearest distance is kept as an int, so 6.7 becomes 6, and the volume is
                   // then (15 − 6) / 15 = 0.6 of the cached faucet volume.
                   nearestFaucet = (int)dist;
                }
            }
        }

        mm_faucetVol((soundRadius-nearestFaucet) / soundRadius);
    }

    public virtual void mm_faucetVol(float input) => faucetAudio.volume = input * faucetVolume;
    public virtual void mm_bombSound_stop() => bombAudio.Stop();
    public virtual void mm_inGameBackgroundMusic()
    {
        inGameBackgroundMusic.loop = true;
        inGameBackgroundMusic.clip = inGameBackground;
        inGameBackgroundMusic.volume = inGameBackgroundVolume;
        inGameBackgroundMusic.Play();
    }
    public virtual void mm_inGameBackgroundMusic_stop() => inGameBackgroundMusic.Stop();

    public virtual void mm_shootEmptySound()
    {
        shootEmptyAudio.loop = false;
        shootEmptyAudio.clip = shootEmptySound;
        shootEmptyAudio.volume = shootEmptyVolume;
        shootEmptyAudio.Play();
    }

    public virtual void mm_enemyShootSound()
    {
        enemyShootAudio.loop = false;
        enemyShootAudio.clip = enemyShootSound;
        enemyShootAudio.volume = enemyShootVolume;
        enemyShootAudio.Play();
    }

    public virtual void mm_completeSound()
    {
        completeAudio.loop = false;
        completeAudio.clip = completeSound;
        completeAudio.volume = completeVolume;
        completeAudio.Play();
    }

    /// <summary>
    /// The pitch is raised before playing, so the first ding already sounds at 1.1.
    /// </summary>
    public virtual void mm_dingSound()
    {
        dingAudio.loop = false;
        dingAudio.clip = dingSound;
        dingAudio.volume = dingVolume;
        dingPitch = dingPitch + 0.1f;
        dingAudio.pitch = dingPitch;
        dingAudio.Play();
    }

    public virtual void mm_redSound()
    {
        redAudio.loop = true;
        redAudio.clip = redLoop;
        redAudio.volume = redVolume;
        redAudio.Play();
    }
    /// <summary>
    /// input is a 0–1 scale on the cached volume, and Start sets it to 0 so the red loop is silent.
    /// </summary>
    public virtual void mm_redVol(float input) => redAudio.volume = input * redVolume;
    public virtual void mm_redSound_stop() => redAudio.Stop();

    /// <summary>
    /// Skipped while the previous melted sound is still playing, so rapid calls cannot stack.
    /// </summary>
    public virtual void mm_meltedSound(Vector2 proximity)
    {
        if (!meltedAudio.isPlaying)
        {
            meltedAudio.loop = false;
            meltedAudio.clip = meltedSound;
            float distanceFrom = getDistance(proximity);
            meltedAudio.volume = meltedVolume * ((soundRadius - distanceFrom) / soundRadius);
            meltedAudio.Play();
        }
    }

    public virtual void mm_objectPopSound(Vector2 proximity)
    {
        objectPopAudio.loop = false;
        objectPopAudio.clip = objectPopSound;
        float distanceFrom = getDistance(proximity);
        objectPopAudio.volume = objectPopVolume * ((soundRadius - distanceFrom) / soundRadius);
        objectPopAudio.Play();
    }

    /// <summary>
    /// This positional overload skips while the shot is sounding; the overload without a position
    /// always restarts at the full cached volume.
    /// </summary>
    public virtual void mm_enemyShootSound(Vector2 proximity)
    {
        if (!enemyShootAudio.isPlaying)
        {
            enemyShootAudio.loop = false;
            enemyShootAudio.clip = enemyShootSound;
            float distanceFrom = getDistance(proximity);
            enemyShootAudio.volume = enemyShootVolume * ((soundRadius - distanceFrom) / soundRadius);
            enemyShootAudio.Play();
        }
    }

    public virtual void mm_projectileDeathSound(Vector2 proximity)
    {
        projectileDeathAudio.loop = false;
        projectileDeathAudio.clip = projectileDeathSound;
        float distanceFrom = getDistance(proximity);
        projectileDeathAudio.volume = projectileDeathVolume * ((soundRadius - distanceFrom) / soundRadius);
        projectileDeathAudio.Play();
    }

    public virtual void mm_stickSound(Vector2 proximity)
    {
        stickAudio.loop = false;
        stickAudio.clip = stickSound;
        float distanceFrom = getDistance(proximity);
        stickAudio.volume = stickVolume * ((soundRadius - distanceFrom) / soundRadius);
        stickAudio.Play();
    }

    /// <summary>
    /// index selects both the source and the clip, so it must be within dripSounds; each clip has
    /// its own source.
    /// </summary>
    public virtual void mm_dripSound(int index, Vector2 proximity)
    {
        if (!dripAudios[index].isPlaying)
        {
            dripAudios[index].loop = false;
            dripAudios[index].clip = dripSounds[index];
            float distanceFrom = getDistance(proximity);
            dripAudios[index].volume = dripVolume * ((soundRadius - distanceFrom) / soundRadius);
            dripAudios[index].Play();
        }
    }

    public virtual void mm_sloshSound(int index, Vector2 proximity)
    {
        if (!sloshAudios[index].isPlaying)
        {
            sloshAudios[index].loop = false;
            sloshAudios[index].clip = sloshSounds[index];
            float distanceFrom = getDistance(proximity);
            sloshAudios[index].volume = sloshVolume * ((soundRadius - distanceFrom) / soundRadius);
            sloshAudios[index].Play();
        }
    }

    /// <summary>
    /// true plays the on sound and false plays the off sound; they use separate sources, so a quick
    /// toggle can let both be heard.
    /// </summary>
    public virtual void mm_switchSound(bool signal)
    {
        if (signal)
        {
            switchOnAudio.loop = false;
            switchOnAudio.clip = switchOnSound;
            switchOnAudio.volume = switchOnVolume;
            switchOnAudio.Play();
        }
        else
        {
            switchOffAudio.loop = false;
            switchOffAudio.clip = switchOffSound;
            switchOffAudio.volume = switchOffVolume;
            switchOffAudio.Play();
        }
    }

    public virtual void mm_drainSound(Vector2 proximity)
    {
        if (!drainAudio.isPlaying)
        {
            drainAudio.loop = false;
            drainAudio.clip = drainSound;
            float distanceFrom = getDistance(proximity);
            drainAudio.volume = drainVolume * ((soundRadius - distanceFrom) / soundRadius);
            drainAudio.Play();
        }
    }

    /// <summary>
    /// Uses only x and y. For a point at (3, 4) with the camera at the origin, the result is 5.
    /// Without a camera, both offsets stay 0.1, so every sound is treated as about 0.141 away.
    /// </summary>
    public virtual float getDistance(Vector2 location)
    {
        float calcX = 0.1f;
        float calcY = 0.1f;
        if (cameraObj != null)
        {
            calcX = location.x - cameraObj.transform.position.x;
            calcY = location.y - cameraObj.transform.position.y;
        }
        return Mathf.Sqrt((calcX * calcX) + (calcY * calcY));
    }

    /// <summary>
    /// Steps of 0.05 (0.5 becomes 0.55); set_musicVol then saves the new level and reapplies it.
    /// </summary>
    public virtual void musicVolumeUp()
    {
        if (musicVolume < 1)
        {
            musicVolume = musicVolume + 0.05f;
            set_musicVol(musicVolume);
        }
    }

    public virtual void musicVolumeDown()
    {
        if (musicVolume > 0)
        {
            musicVolume = musicVolume - 0.05f;
            set_musicVol(musicVolume);
        }
    }

    public virtual void sfxVolumeUp()
    {
        if (sfxVolume < 1)
        {
            sfxVolume = sfxVolume + 0.05f;
            set_sfxVol(sfxVolume);
        }
    }

    /// <summary>
    /// Same step downward; set_sfxVol saves the level and recomputes every cached effect volume.
    /// </summary>
    public virtual void sfxVolumeDown()
    {
        if (sfxVolume > 0)
        {
            sfxVolume = sfxVolume - 0.05f;
            set_sfxVol(sfxVolume);
        }
    }

    /// <summary>
    /// Return the current levels, which hold any unsaved stopSFX zero or any fade progress rather
    /// than the saved setting.
    /// </summary>
    public virtual float getSFXVolume() => sfxVolume;
    public virtual float getMusicVolume() => musicVolume;
}
