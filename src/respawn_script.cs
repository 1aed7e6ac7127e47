/*
 * Runs a scripted level: Start loads the saved music volume and graphics quality into the UI,
 * places the first star background and begins wave one. Each frame, Update adds a background when
 * one was requested, and enemyDeathCheck moves the level through fixed stages. The stages run:
 * wave one, a wait until no mademoji-tagged object remains, a spawn from index 13, a wait until no
 * devilemoji-tagged object remains, then wave two. After that it waits for no enemy-tagged object,
 * then switches to the boss theme and spawns from index 15. Each stage sits behind bool flags, so
 * it starts once even though the checks run every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Audio;

public class respawn_script : MonoBehaviour
{
    /// <summary>
    /// Prefabs picked by index in the spawn routines; index 15 is used, so the array needs at least
    /// 16 entries.
    /// </summary>
    [SerializeField]
    private GameObject[] enemies;
    [SerializeField]
    private GameObject _containerTypeEnemy;
    [SerializeField]
    private GameObject _containerTypeMine;

    GameObject madEmoji;
    /// <summary>
    /// Set at the end of wave one; madEmojiKilled then keeps the devil spawn from starting more
    /// than once.
    /// </summary>
    private bool madEmojiSpawned = false;
    private bool madEmojiKilled = false;
    GameObject devilEmoji;
    private bool devilEmojiSpawned = false;
    /// <summary>
    /// Both starts wave two once and forms part of that routine's loop condition.
    /// </summary>
    private bool wave2Start = false;
    /// <summary>
    /// clearEnemies marks the end of wave two; noEnemies keeps the music switch and boss spawn to a
    /// single run.
    /// </summary>
    private bool clearEnemies = false;
    private bool noEnemies = false;
    private bool bossSpawned = false;
    /// <summary>
    /// Public, and set once: when the boss object is gone after having been spawned.
    /// </summary>
    public bool bossKilled = false;

    /// <summary>
    /// Starts true, so the first Update already places a second background at y 15 above the one
    /// made in Start.
    /// </summary>
    private bool _spawnNewBackground = true;
    [SerializeField]
    private GameObject _starsBackground;

    [SerializeField]
    private bool _stopSpawning = false;
    bool _stopSpawning2 = false;

    public AudioSource stageTheme;
    public AudioSource bossTheme;

    [SerializeField]
    private Slider volumeSlider;
    [SerializeField]
    private TMP_Dropdown graphicDropdown;

    void Start()
    {
        // PlayerPrefs gives 0 for keys never saved, so the slider and dropdown start at 0 before
        // any setting is stored.
        volumeSlider.value = PlayerPrefs.GetFloat("musicVolume");
        graphicDropdown.value = PlayerPrefs.GetInt("Quality");
        Instantiate(_starsBackground, transform.position = new Vector3(0, 0, 0), Quaternion.identity);
        StartCoroutine(EnemySpawnRoutine());
    }

    void Update()
    {
        SpawnBackground();
        enemyDeathCheck();
    }

    void enemyDeathCheck()
    {
        if (madEmojiSpawned == true)
        {
            // FindGameObjectWithTag returns null only when no active object carries the tag, so
            // any mademoji-tagged object left holds back the next stage.
            madEmoji = GameObject.FindGameObjectWithTag("mademoji");
            if (madEmoji == null && devilEmojiSpawned == false && madEmojiKilled == false)
            {
                // devilEmojiSpawned turns true only three seconds later, so madEmojiKilled is what
                // stops this coroutine from starting again every frame in between.
                StartCoroutine(devilSpawn());
                madEmojiKilled = true;
            }
        }
        if(devilEmojiSpawned == true)
        {
            devilEmoji = GameObject.FindGameObjectWithTag("devilemoji");
            if (devilEmoji == null && wave2Start == false)
            {
                wave2Start = true;
                StartCoroutine(EnemySpawnRoutine2());
            }
        }
        // Needs wave two to be finished and every enemy-tagged object to be gone.
        if (clearEnemies == true && GameObject.FindGameObjectWithTag("enemy") == null && noEnemies == false)
        {
            noEnemies = true;
            stageTheme.Stop();
            bossTheme.Play();
            StartCoroutine(bossSpawn());
        }
        // Matches the boss by object name rather than tag; Unity names an instantiated copy after
        // its prefab followed by (Clone).
        if (bossSpawned == true && GameObject.Find("moaiEmoji(Clone)") == null && bossKilled == false)
        {
            bossKilled = true;
        }
    }
    IEnumerator EnemySpawnRoutine()
    {
        // The pass sets _stopSpawning at its end, so the loop runs once.
        while (_stopSpawning == false)
        {
            yield return new WaitForSeconds(5f);

            // Timings add up from Start: the index 12 spawn comes about 89 seconds in.
            Instantiate(enemies[2], new Vector3(-13, 8, 0), Quaternion.identity);
            yield return new WaitForSeconds(1f);
            Instantiate(enemies[2], new Vector3(-12, 8, 0), Quaternion.identity);
            yield return new WaitForSeconds(1f);
            Instantiate(enemies[2], new Vector3(-11, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(5f);

            Instantiate(enemies[2], new Vector3(5, 8, 0), Quaternion.identity);
            yield return new WaitForSeconds(1f);
            Instantiate(enemies[2], new Vector3(4, 8, 0), Quaternion.identity);
            yield return new WaitForSeconds(1f);
            Instantiate(enemies[2], new Vector3(3, 8, 0), Quaternion.identity);
            
            yield return new WaitForSeconds(4f);

            Instantiate(enemies[3], new Vector3(-3, 8, 0), Quaternion.identity);
            Instantiate(enemies[1], new Vector3(0, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(8f);

            Instantiate(enemies[4], new Vector3(5, 8, 0), Quaternion.identity);
            
            yield return new WaitForSeconds(3f);
            
            Instantiate(enemies[4], new Vector3(-13, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(1f);

            Instantiate(enemies[0], new Vector3(-3, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);
            
            Instantiate(enemies[3], new Vector3(4, 8, 0), Quaternion.identity);
            Instantiate(enemies[3], new Vector3(-11, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(10f);

            Instantiate(enemies[6], new Vector3(7, 6, 0), Quaternion.identity);

            yield return new WaitForSeconds(2f);

            Instantiate(enemies[7], new Vector3(-14, 6, 0), Quaternion.identity);

            yield return new WaitForSeconds(10f);

            Instantiate(enemies[8], new Vector3(-3.25f, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(2f);

            Instantiate(enemies[1], new Vector3(3, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(8f);

            Instantiate(enemies[9], new Vector3(-3.25f, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(1f);
            
            Instantiate(enemies[2], new Vector3(-10, 8, 0), Quaternion.identity);
            Instantiate(enemies[2], new Vector3(5, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(8f);

            Instantiate(enemies[11], new Vector3(5, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(1f);

            Instantiate(enemies[0], new Vector3(4, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(1f);

            Instantiate(enemies[11], new Vector3(-12, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(5f);

            Instantiate(enemies[6], new Vector3(7, 6, 0), Quaternion.identity);
            Instantiate(enemies[7], new Vector3(-14, 6, 0), Quaternion.identity);

            yield return new WaitForSeconds(8f);

            Instantiate(enemies[12], new Vector3(-3.25f, 8, 0), Quaternion.identity);

            // Hands control to enemyDeathCheck, which waits for the mademoji-tagged object to be
            // gone.
            madEmojiSpawned = true;
            _stopSpawning = true;
        }
    }
    IEnumerator devilSpawn()
    {
        yield return new WaitForSeconds(3f);
        Instantiate(enemies[13], new Vector3(-3.25f, 9, 0), Quaternion.identity);
        // Once this is set, enemyDeathCheck looks for a devilemoji-tagged object and starts wave
        // two when none remains.
        devilEmojiSpawned = true;
    }
    IEnumerator EnemySpawnRoutine2()
    {
        // wave2Start is set by enemyDeathCheck before this routine starts; the pass sets
        // _stopSpawning2 at its end, so like wave one it runs once.
        while (_stopSpawning2 == false && wave2Start == true)
        {
            // About 61.5 seconds pass before the index 14 spawn, and clearEnemies is set five
            // seconds later, at about 66.5.
            yield return new WaitForSeconds(2f);

            Instantiate(enemies[3], new Vector3(-8, 8, 0), Quaternion.identity);
            Instantiate(enemies[4], new Vector3(5, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(5f);

            Instantiate(enemies[2], new Vector3(-13f, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);

            Instantiate(enemies[2], new Vector3(5, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);

            Instantiate(enemies[2], new Vector3(3, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);

            Instantiate(enemies[2], new Vector3(-10, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);

            Instantiate(enemies[2], new Vector3(6, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);

            Instantiate(enemies[2], new Vector3(-1, 8, 0), Quaternion.identity);
            Instantiate(enemies[2], new Vector3(-10, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);
            
            Instantiate(enemies[2], new Vector3(-3, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);

            Instantiate(enemies[2], new Vector3(-12, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);

            Instantiate(enemies[2], new Vector3(-9, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);

            Instantiate(enemies[2], new Vector3(7, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);

            Instantiate(enemies[2], new Vector3(-10, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);

            Instantiate(enemies[2], new Vector3(-2, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);

            Instantiate(enemies[2], new Vector3(-13, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);

            Instantiate(enemies[2], new Vector3(5, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(2f);

            Instantiate(enemies[1], new Vector3(4, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(8f);

            // Six copies of the same prefab at the same point, half a second apart.
            Instantiate(enemies[6], new Vector3(7, 6, 0), Quaternion.identity);

            yield return new WaitForSeconds(0.5f);

            Instantiate(enemies[6], new Vector3(7, 6, 0), Quaternion.identity);

            yield return new WaitForSeconds(0.5f);

            Instantiate(enemies[6], new Vector3(7, 6, 0), Quaternion.identity);

            yield return new WaitForSeconds(0.5f);

            Instantiate(enemies[6], new Vector3(7, 6, 0), Quaternion.identity);

            yield return new WaitForSeconds(0.5f);

            Instantiate(enemies[6], new Vector3(7, 6, 0), Quaternion.identity);

            yield return new WaitForSeconds(0.5f);

            Instantiate(enemies[6], new Vector3(7, 6, 0), Quaternion.identity);

            yield return new WaitForSeconds(3f);

            Instantiate(enemies[14], new Vector3(-3.25f, 8, 0), Quaternion.identity);

            yield return new WaitForSeconds(5f);

            _stopSpawning2 = true;
            // Lets enemyDeathCheck wait for no enemy-tagged object before the boss phase.
            clearEnemies = true;
        }
    }
    IEnumerator bossSpawn()
    {
        // The boss theme, already started by enemyDeathCheck, plays through this seven-second
        // wait.
        yield return new WaitForSeconds(7f);
        Instantiate(enemies[15], new Vector3(-3.25f, 9, 0), Quaternion.identity);
        bossSpawned = true;
    }
    /// <summary>
    /// Sets both stop flags, but a wave pass already under way runs to its end, since the flags are
    /// read only at the top of each loop.
    /// </summary>
    public void OnPlayerDeath()
    {
        _stopSpawning = true;
        _stopSpawning2 = true;
    }

    void SpawnBackground()
    {
        // Each request yields one new background at y 15, placed on the next Update after the flag
        // is set.
        if(_spawnNewBackground == true)
        {
            Instantiate(_starsBackground, transform.position = new Vector3(0, 15, 0), Quaternion.identity);
            _spawnNewBackground = false;
        }
    }

    /// <summary>
    /// Requests the next background; several calls before the next Update still yield only one.
    /// </summary>
    public void BottomScrollReached()
    {
        _spawnNewBackground = true;
    }
}
