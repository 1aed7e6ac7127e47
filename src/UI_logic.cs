/*
 * Mirrors player state into the HUD every frame and handles the pause, win and scene buttons.
 * Update copies lives, bombs, bombs used and lives lost from player_script, plus its own score
 * field, into text and icon arrays. It checks the Cancel key through Pause and shows the game-over
 * or win screen from the flags on player_script and respawn_script. All three managers are found
 * by object name in Start, so objects with those names must exist in the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class UI_logic : MonoBehaviour
{
    [SerializeField]
    private TMP_Text _scoreText;
    
    public float _numberScore;
    public string _currentScore;
    [SerializeField]
    private TMP_Text[] _finalScoreText;

    

    public int lives;
    public UnityEngine.UI.Image[] hearts;
    public Sprite heartEmpty;
    public Sprite heartFull;

    public int bombs;
    public UnityEngine.UI.Image[] bombsImage;
    public Sprite bombEmpty;
    public Sprite bombFull;

    private pause_game pauseManager;

    public GameObject pauseMenu;

    [SerializeField]
    private GameObject quitWarning;

    private respawn_script spawnManager;

    private player_script _player;

    [SerializeField]
    private GameObject _gameOver;
    [SerializeField]
    private GameObject winScreen;

    private int bombsUsed;
    private int livesLost;
    public string _numberBombsUsed;
    public string _numberLivesLost;

    [SerializeField]
    private TMP_Text[] _bombsUsedText;
    [SerializeField]
    private TMP_Text[] _livesLostText;

    // Start is called before the first frame update
    void Start()
    {
        pauseManager = GameObject.Find("PauseManager").GetComponent<pause_game>();
        _player = GameObject.Find("player").GetComponent<player_script>();
        spawnManager = GameObject.Find("SpawnManager").GetComponent<respawn_script>();

        _scoreText.text = "0";
        _scoreText.textStyle = TMP_Style.NormalStyle;
        _scoreText.fontStyle = FontStyles.Bold;
        _scoreText.color = Color.white;
        _scoreText.fontSize = 20;


        

    }

    // Update is called once per frame
    void Update()
    {
        lives = _player.lives;
        bombs = _player.bombs;

        _currentScore = _numberScore.ToString();
        _scoreText.text = _currentScore;

        // Each final-score label gets the same running score.
        for(int i = 0; i < _finalScoreText.Length; i++)
        {
            _finalScoreText[i].text = _currentScore;
        }

        bombsUsed = _player.bombsUsed;
        livesLost = _player.livesLost;
        _numberBombsUsed = bombsUsed.ToString();
        _numberLivesLost = livesLost.ToString();

        for(int i = 0; i < _bombsUsedText.Length; i++)
        {
            _bombsUsedText[i].text = _numberBombsUsed;
        }
        for(int i = 0; i < _livesLostText.Length; i++)
        {
            _livesLostText[i].text = _numberLivesLost;
        }

        Pause();


        // Heart i is full when i < lives: with 2 lives and 5 hearts, hearts 0-1 are full and 2-4
        // are empty. The bomb icons below follow the same rule.
        for(int i = 0; i < hearts.Length; i++)
        {
            if(i < lives)
            {
                hearts[i].sprite = heartFull;
            } else
            {
                hearts[i].sprite = heartEmpty;
            } 
        }

        for(int i = 0; i < bombsImage.Length; i++)
        {
            if(i < bombs)
            {
                bombsImage[i].sprite = bombFull;
            } else
            {
                bombsImage[i].sprite = bombEmpty;
            }
        }

        if(_player.gameOver == true)
        {
            _gameOver.SetActive(true);
        }

        // The flag stays true until PlayGame clears it, so the win screen and the pause are
        // reapplied every frame.
        if(spawnManager.bossKilled == true)
        {
            winScreen.SetActive(true);
            pauseManager.paused();
        }


    }



    public void PlayGame()
    {
        // LoadScene completes on the next frame, so the lines below still act on the current
        // scene's managers: the boss flag is cleared and the game is unpaused before the new scene
        // runs.
        SceneManager.LoadScene(1);
        if(spawnManager.bossKilled == true)
        {
            spawnManager.bossKilled = false;
        }
        pauseManager.unpaused();
        
    }
    public void MainMenu()
    {
        SceneManager.LoadScene(0);
        pauseManager.unpaused();
    }

    public void Pause()
    {
        
        // Cancel toggles pause only while optionsLock is false; unpausing also hides the pause
        // menu and the quit warning.
        if(Input.GetButtonDown("Cancel") && pauseManager.pause == false && pauseManager.optionsLock == false)
        {
            pauseManager.paused();
            pauseMenu.SetActive(true);
        }else if(Input.GetButtonDown("Cancel") && pauseManager.pause == true && pauseManager.optionsLock == false)
        {
            pauseManager.unpaused();
            pauseMenu.SetActive(false);
            quitWarning.SetActive(false);
        }
    }

    

    
    
}
