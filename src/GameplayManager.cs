/*
 * Runs one round of a block-stacking game. It keeps a three-block preview queue and spawns placed
 * and first-row blocks under the "Szala" object. Every 0.05 s it scans all Block objects for
 * orthogonally connected groups of three or more of one type, then clears and scores them. Each
 * frame it sums every block's PercentValue times a difficulty-scaled weight into szalaAngle and
 * wskazowkaAngle. Player placements drive the level counter and the moves slider; when the slider
 * runs out, all blocks are lifted one unit and the first row is refilled. The round ends when 66
 * or more blocks remain with no active TouchBlock collider, or when GameOver is called.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameplayManager : MonoBehaviour
{   
    /// <summary>
    /// Snapshot of one settled block for a single CheckBlocks pass: its object, its local position
    /// rounded to whole units, and its blockId used as the match type.
    /// </summary>
    public class BlockContainer
    {
        public GameObject gameObject;
        public int xPos;
        public int yPos;
        public int type;

        public BlockContainer(GameObject _gameObject, int _xPos, int _yPos, int _type)
        {
            this.gameObject = _gameObject;
            this.xPos = _xPos;
            this.yPos = _yPos;
            this.type = _type;
        }
    }

    /// <summary>
    /// Looked up in Awake and used only by GameOverIE to show an interstitial after the game-over
    /// panel appears.
    /// </summary>
    private Admob admob;

    [SerializeField] private GameObject pausePanel;
    [SerializeField] private GameObject helpPanel;
    /// <summary>
    /// Prefabs indexed by block type. Indexes up to 11 are reached (preview ids, ReplaceBlock with
    /// maxInt 12, CreateMistery), so at least 12 entries are needed.
    /// </summary>
    [SerializeField] private GameObject[] blocks;
    [SerializeField] private Image firstBlockImage;
    [SerializeField] private Image secondBlockImage;
    [SerializeField] private Image thirdBlockImage;
    /// <summary>
    /// Preview sprites indexed the same way as blocks, so they also need at least 12 entries.
    /// </summary>
    [SerializeField] private Sprite[] blockFaces;
    /// <summary>
    /// Each entry must carry a TouchBlock, whose CreateBlock is called when the board empties or a
    /// new row is pushed in.
    /// </summary>
    [SerializeField] private Transform[] firstRow;

    [SerializeField] private GameObject puffAnimation;
    [SerializeField] private GameObject bonusText;

    private float looseAngle = 12f;

    /// <summary>
    /// Rebuilt at the start of every CheckBlocks pass; the CheckAbove/Left/Right/Bottom methods
    /// search this list for neighbours.
    /// </summary>
    private List<BlockContainer> blockContainer = new List<BlockContainer>();
    /// <summary>
    /// Type-12 blocks found next to a cleared group during a pass; they are replaced only after all
    /// groups in that pass are processed.
    /// </summary>
    private List<GameObject> blocksToChange = new List<GameObject>();
    GameObject[,] blocksArray = new GameObject[11,11];

    private Rigidbody2D blockBody;
    private float blockWeight;
    private int blockCount;
    /// <summary>
    /// Three-slot preview queue of block types; firstBlockId is the type used by the next
    /// SpawnBlock call that is not a first-row spawn.
    /// </summary>
    private int firstBlockId = -1;
    private int secondBlockId;
    private int thirdBlockId;
    /// <summary>
    /// Cycles 0..maxInt-1 so consecutive first-row blocks take consecutive types.
    /// </summary>
    private int firstRowSwitcher;
    /// <summary>
    /// Placements since the last level up, compared against Level * nextLevelBrake.
    /// </summary>
    private int clicks;
    private int baseBlockScore;
    private int baseBonus;

    /// <summary>
    /// Group grown from one start block; it also acts as the visited set that stops the flood fill
    /// from revisiting blocks.
    /// </summary>
    private List<GameObject> chosenBlocks = new List<GameObject>();
    private int checkSwitcher = 1;

    private GameObject gameOverPanel;
    private GameObject canvas;

    [SerializeField] private AudioClip[] matchSounds = null;
    [SerializeField] private AudioClip nextLevelSound = null;

    [SerializeField] private Slider MovesToNextRowSlider = null;
    /// <summary>
    /// movesToNextRow is the current interval length, starting at 20 and growing by 20 each time;
    /// movesToNextRowLeft counts down within it.
    /// </summary>
    private int movesToNextRow;
    private int movesToNextRowLeft;


    /// <summary>
    /// Exclusive upper bound for random types: Level + 1, capped at 12.
    /// </summary>
    private int maxInt = 2;
    private int nextLevelBrake = 10;
    /// <summary>
    /// Stays true until the first non-first-row spawn, so the empty-board refill at round start
    /// pays no super bonus.
    /// </summary>
    private bool gameJustStarted = true;

    private string lang;

    public bool IsPlayerLost { get; private set; }

    public float szalaAngle { get; private set; }
    public float wskazowkaAngle { get; private set; }

    public int Score { get; private set; }
    public int Level { get; private set; }

    public bool IsGamePaused { get; private set; }



    void Awake()
    {
        // Loaded as a prefab from Resources; GameOverIE instantiates it under the canvas found on
        // the next line.
        this.gameOverPanel = (GameObject)Resources.Load("Prefabs/GameOverPanel");
        this.canvas = GameObject.Find("Canvas");

        lang = LanguageDetect.GetLanguage();

        this.admob = FindObjectOfType<Admob>();
    }

    // Start is called before the first frame update
    void Start()
    {
        this.IsPlayerLost = false;
        // The coroutine waits 0.1 s before its first check. When the board has no Block objects,
        // that check calls ManageBlocks(true), which builds the first row and fills the preview
        // queue.
        StartCoroutine(CheckAllBlocksIE());
        this.clicks = 0;
        this.Score = 0;
        this.Level = 1;
        this.pausePanel.SetActive(false);

        // The difficulty divides the weight and, with integer division, the scores: difficulty 1
        // gives 0.5, 10 and 50; difficulty 2 gives 0.25, 5 and 25. The difficulty must be
        // non-zero.
        this.blockWeight = 0.5f / PlayerPrefsManager.GetDifficulty();
        this.baseBlockScore = 10 / PlayerPrefsManager.GetDifficulty();
        this.baseBonus = 50 / PlayerPrefsManager.GetDifficulty();
        // The first new row is pushed in after 20 placements.
        this.movesToNextRow = movesToNextRowLeft = 20;
        this.MovesToNextRowSlider.maxValue = this.movesToNextRow;
        this.MovesToNextRowSlider.value = this.movesToNextRow;

        this.helpPanel.SetActive(false);

        // Until help is marked done, the round opens with IsGamePaused set and the help panel
        // shown; SetHelpDone clears both.
        if (PlayerPrefsManager.GetHelpDone() != 1)
        {
            this.IsGamePaused = true;
            this.helpPanel.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        ManageBalance();
    }

    /// <summary>
    /// Loops for the object's lifetime. WaitForSeconds uses scaled time, so the checks stop while
    /// ShowPause holds Time.timeScale at 0.
    /// </summary>
    IEnumerator CheckAllBlocksIE()
    {
        yield return new WaitForSeconds(0.1f);

        while (true)
        {
            CheckBlocks();
            yield return new WaitForSeconds(0.05f);
            this.checkSwitcher++;

            if (this.checkSwitcher > 4)
            {
                this.checkSwitcher = 1;
            }
        }
    }

    /// <summary>
    /// Updates the type range from Level, optionally asks the first row to create blocks, then
    /// advances the preview queue and refreshes the three preview images.
    /// </summary>
    private void ManageBlocks(bool _isFirstRow)
    {
        if (this.IsPlayerLost == true)
        {
            return;
        }

        // Level 1 gives maxInt 2, so Random.Range(0, 2) yields type 0 or 1. From Level 11 on,
        // maxInt stays at 12, giving types 0 to 11.
        this.maxInt = this.Level + 1;

        if (this.maxInt > 12)
        {
            this.maxInt = 12;
        }

        if (_isFirstRow == true)
        {
            foreach (Transform item in this.firstRow)
            {
                item.GetComponent<TouchBlock>().CreateBlock();
               
            }
        }

        // firstBlockId starts at -1, so the first call draws all three ids fresh.
        if (this.firstBlockId >= 0)
        {

            this.firstBlockId = this.secondBlockId;
            this.secondBlockId = this.thirdBlockId;

            // About one draw in ten sets the third slot to type 11 whatever the level; otherwise
            // it gets a type in 0..maxInt-1.
            if (UnityEngine.Random.Range(0f, 1f) > 0.9f)
            {
                this.thirdBlockId = 11;
            }
            else
            {
                this.thirdBlockId = UnityEngine.Random.Range(0, this.maxInt);
            }
        }
        else
        {
            this.firstBlockId = UnityEngine.Random.Range(0, this.maxInt);
            this.secondBlockId = UnityEngine.Random.Range(0, this.maxInt);
            this.thirdBlockId = UnityEngine.Random.Range(0, this.maxInt);
        }

        this.firstBlockImage.sprite = this.blockFaces[this.firstBlockId];
        this.secondBlockImage.sprite = this.blockFaces[this.secondBlockId];
        this.thirdBlockImage.sprite = this.blockFaces[this.thirdBlockId];
    }


    /// <summary>
    /// Stops further placement and hands the board to physics: every TouchBlock object is destroyed
    /// and every Block's Rigidbody2D becomes Dynamic.
    /// </summary>
    public void SlideAllBlocks()
    {
        TouchBlock[] allTouchBlocks = FindObjectsOfType<TouchBlock>();

        foreach (TouchBlock item in allTouchBlocks)
        {
            Destroy(item.gameObject);
        }

        Block[] allBlocks = FindObjectsOfType<Block>();

        foreach (Block item in allBlocks)
        {
            this.blockBody = item.GetComponent<Rigidbody2D>();
            this.blockBody.bodyType = RigidbodyType2D.Dynamic;
        }
    }


    public void SpawnBlock(Vector2 _pos, Quaternion _rot, int _percentValue, bool _isFirstRow)
    {
        GameObject block;

        // First-row blocks rotate through types via firstRowSwitcher and do not count as moves.
        if (_isFirstRow == true)
        {
            block = Instantiate(blocks[this.firstRowSwitcher], _pos, _rot);
            block.GetComponent<Block>().SetPercentValue(_percentValue);
            block.transform.SetParent(GameObject.Find("Szala").transform);
            block.name = "Block" + this.blockCount;
            this.blockCount++;
            this.firstRowSwitcher++;

            if (this.firstRowSwitcher >= this.maxInt)
            {
                this.firstRowSwitcher = 0;
            }
        }
        else
        {
            // The instantiate must come before ManageBlocks(false), because that call shifts the
            // queue; this order makes the placed block the one shown first.
            block = Instantiate(blocks[this.firstBlockId], _pos, _rot);
            ManageBlocks(false);
            block.GetComponent<Block>().SetPercentValue(_percentValue);
            block.transform.SetParent(GameObject.Find("Szala").transform);
            block.name = "Block" + this.blockCount;
            this.blockCount++;
            // Only non-first-row spawns advance clicks, level and the moves slider, and clear
            // gameJustStarted.
            this.clicks++;
            this.gameJustStarted = false;
            ManageLevels();
            ManageMovesToNextRowSlider();
        }
    }

    private void ManageLevels()
    {
        // Level 1 needs 11 placements (clicks > 10), then clicks resets; Level 2 then needs 21
        // more.
        if (this.clicks > this.Level * this.nextLevelBrake)
        {
            this.Level++;
            this.clicks = 0;
            string levelText;
            if (this.lang == "pl")
            {
                levelText = "POZIOM ";
            }
            else
            {
                levelText = "LEVEL ";
            }
            // The label is parented to the Canvas without keeping its world position and is
            // removed after 2 s.
            GameObject bonusObject = Instantiate(this.bonusText, transform.position, transform.rotation);
            bonusObject.transform.SetParent(GameObject.Find("Canvas").transform, false);
            bonusObject.GetComponent<BonusTextManager>().SetText(levelText + this.Level + "!", Color.yellow, 60);
            Destroy(bonusObject, 2f);

            if (PlayerPrefsManager.GetSoundState() == 1)
            {
                AudioSource.PlayClipAtPoint(nextLevelSound, transform.position);
            }
        }
    }

    /// <summary>
    /// Puts a random type from 0..maxInt-1 at the given pose, keeping the PercentValue passed in
    /// from the block it replaces.
    /// </summary>
    private void ReplaceBlock(Vector2 _pos, Quaternion _rot, int _percentValue)
    {
        GameObject block = Instantiate(blocks[UnityEngine.Random.Range(0, this.maxInt)], _pos, _rot);
        block.GetComponent<Block>().SetPercentValue(_percentValue);
        block.transform.SetParent(GameObject.Find("Szala").transform);
        block.name = "Block" + this.blockCount;
        this.blockCount++;
    }

    private void CreateMistery(Vector2 _pos, Quaternion _rot, int _percentValue)
    {
        GameObject block = Instantiate(blocks[11], _pos, _rot);
        block.GetComponent<Block>().SetPercentValue(_percentValue);
        block.transform.SetParent(GameObject.Find("Szala").transform);
        block.name = "Block" + this.blockCount;
        this.blockCount++;
    }

    private void CheckBlocks()
    {
        int bonus = 0;
        this.blockContainer = new List<BlockContainer>();
        Block[] allBlocks = FindObjectsOfType<Block>();
        blocksToChange = new List<GameObject>();

        // An empty board refills the first row. After the first placement, and while the round is
        // not lost, it also pays 11 × baseBonus (550 on difficulty 1) as a super bonus.
        if (allBlocks.Length == 0)
        {
            ManageBlocks(true);


            if (this.gameJustStarted == false && this.IsPlayerLost == false)
            {
                AddScore(11 * baseBonus);
                GameObject bonusObject = Instantiate(this.bonusText, transform.position, transform.rotation);
                bonusObject.transform.SetParent(GameObject.Find("Canvas").transform, false);
                bonusObject.GetComponent<BonusTextManager>().SetText("SUPER BONUS!", Color.red, 80);
                Destroy(bonusObject, 2f);
            }

            return;
        }

        foreach (Block item in allBlocks)
        {
            // Only blocks that are ready and not moving take part, so blocks still in motion are
            // ignored for matching in this pass.
            if (item.isReady == true && item.isMoving == false)
            {
                // Rounding the local position lets neighbours be found by plain ±1 integer
                // comparisons.
                this.blockContainer.Add(new BlockContainer(item.gameObject, Mathf.RoundToInt(item.transform.localPosition.x), Mathf.RoundToInt(item.transform.localPosition.y), item.blockId));
            }
        }
        List<GameObject> clearedBlocks = new List<GameObject>();
        foreach (BlockContainer _block in this.blockContainer)
        {

            // Type 12 never starts a match. It is only converted when it touches a cleared group.
            // A block cleared earlier in this pass starts no new group.
            if (_block.type != 12 && clearedBlocks.Contains(_block.gameObject) == false)
            {
                this.chosenBlocks = new List<GameObject>();
                this.chosenBlocks.Add(_block.gameObject);

                // Example: type-2 blocks at (0,0), (1,0) and (1,1). Starting from (0,0),
                // CheckRight adds (1,0), its recursive CheckAbove adds (1,1), and the group
                // reaches 3.
                CheckAllSides(_block.xPos, _block.yPos, _block.gameObject, _block.type);

                this.chosenBlocks = this.chosenBlocks.Distinct().ToList();

                // Groups of three or more are cleared; smaller groups stay and are checked again
                // on the next pass.
                if (this.chosenBlocks.Count >= 3)
                {
                    clearedBlocks.AddRange(this.chosenBlocks);
                    foreach (var matchedBlock in this.chosenBlocks)
                    {
                        // Any type-12 block exactly one unit left, right, above or below a cleared
                        // block is queued for replacement.
                        foreach (BlockContainer mistery in this.blockContainer)
                        {
                            if (mistery.type == 12)
                            {
                                if (mistery.xPos == matchedBlock.transform.localPosition.x + 1f && mistery.yPos == matchedBlock.transform.localPosition.y)
                                {
                                    this.blocksToChange.Add(mistery.gameObject);

                                }
                                else if (mistery.xPos == matchedBlock.transform.localPosition.x - 1f && mistery.yPos == matchedBlock.transform.localPosition.y)
                                {
                                    this.blocksToChange.Add(mistery.gameObject);

                                }
                                else if (mistery.yPos == matchedBlock.transform.localPosition.y - 1f && mistery.xPos == matchedBlock.transform.localPosition.x)
                                {
                                    this.blocksToChange.Add(mistery.gameObject);

                                }
                                else if (mistery.yPos == matchedBlock.transform.localPosition.y + 1f && mistery.xPos == matchedBlock.transform.localPosition.x)
                                {
                                    this.blocksToChange.Add(mistery.gameObject);

                                }
                            }
                        }

                        // Each cleared block leaves a 1 s puff and adds baseBlockScore both to
                        // Score and to this pass's bonus total.
                        Destroy(Instantiate(this.puffAnimation, matchedBlock.transform.position, transform.rotation), 1f);
                        Destroy(matchedBlock);
                        AddScore(this.baseBlockScore);
                        bonus += this.baseBlockScore;
                    }

                    if (PlayerPrefsManager.GetSoundState() == 1)
                    {
                        AudioSource.PlayClipAtPoint(this.matchSounds[UnityEngine.Random.Range(0, this.matchSounds.Length)], transform.position);
                    }
                }

            }
        }

        // A type-12 block touching several cleared blocks is queued once per contact, so
        // duplicates are removed before each is swapped for a random type.
        this.blocksToChange = this.blocksToChange.Distinct().ToList();
        if (this.blocksToChange.Count > 0)
        {
            foreach (var item in this.blocksToChange)
            {
                ReplaceBlock(item.transform.position, item.transform.rotation, item.GetComponent<Block>().PercentValue);
                Destroy(item);
            }
        }

        int numberOfActiveBoxes = 0;

        foreach (TouchBlock _box in FindObjectsOfType<TouchBlock>())
        {
            if (_box.GetComponent<BoxCollider2D>().isActiveAndEnabled == true)
            {
                numberOfActiveBoxes++;
            }
        }

        // Game over needs at least 66 Block objects and no active TouchBlock collider. Destroy
        // takes effect at the end of the frame, so blocks cleared in this pass are still counted
        // here.
        if (FindObjectsOfType<Block>().Length >= 66 && numberOfActiveBoxes <= 0)
        {
            this.GameOver();
            return;
        }

        // Shows one "+N" text for the sum of all groups cleared in this pass.
        if (bonus > 0)
        {
            GameObject bonusObject = Instantiate(this.bonusText, transform.position, transform.rotation);
            bonusObject.transform.SetParent(GameObject.Find("Canvas").transform, false);
            bonusObject.GetComponent<BonusTextManager>().SetText("+" + bonus, Color.white, 60);
            Destroy(bonusObject, 2f);
        }
    }

    /// <summary>
    /// Depth-first flood fill: each direction scans blockContainer for a same-type neighbour not
    /// yet in chosenBlocks, adds it, and recurses from it. The caller must set up chosenBlocks
    /// first.
    /// </summary>
    private void CheckAllSides(int _x, int _y, GameObject _gameObject, int _type)
    {
        CheckRight(_x, _y, _gameObject, _type);
        CheckLeft(_x, _y, _gameObject, _type);
        CheckAbove(_x, _y, _gameObject, _type);
        CheckBottom(_x, _y, _gameObject, _type);

    }

    private void CheckAbove(int _x, int _y, GameObject _gameObject, int _type)
    {
        // Looks one unit up; CheckLeft, CheckRight and CheckBottom differ only in this offset.
        int y = _y + 1;

        foreach (BlockContainer item in this.blockContainer)
        {
            if (item.xPos == _x && item.yPos == y && item.type == _type && this.chosenBlocks.Contains(item.gameObject) == false)
            {
                this.chosenBlocks.Add(item.gameObject);

                CheckAllSides(_x, y, item.gameObject, item.type);
            }
        }
    }

    private void CheckLeft(int _x, int _y, GameObject _gameObject, int _type)
    {
        int x = _x - 1;

        foreach (BlockContainer item in this.blockContainer)
        {
            if (item.xPos == x && item.yPos == _y && item.type == _type && this.chosenBlocks.Contains(item.gameObject) == false)
            {
                this.chosenBlocks.Add(item.gameObject);

                CheckAllSides(x, _y, item.gameObject, item.type);
            }
        }
    }

    private void CheckRight(int _x, int _y, GameObject _gameObject, int _type)
    {
        int x = _x + 1;

        foreach (BlockContainer item in this.blockContainer)
        {
            if (item.xPos == x && item.yPos == _y && item.type == _type && this.chosenBlocks.Contains(item.gameObject) == false)
            {
                this.chosenBlocks.Add(item.gameObject);

                CheckAllSides(x, _y, item.gameObject, item.type);
            }
        }
    }

    private void CheckBottom(int _x, int _y, GameObject _gameObject, int _type)
    {
        int y = _y - 1;

        foreach (BlockContainer item in this.blockContainer)
        {
            if (item.xPos == _x && item.yPos == y && item.type == _type && this.chosenBlocks.Contains(item.gameObject) == false)
            {
                this.chosenBlocks.Add(item.gameObject);

                CheckAllSides(_x, y, item.gameObject, item.type);
            }
        }
    }

    /// <summary>
    /// Example: PercentValues summing to 100 with blockWeight 0.5 give angle 50, so szalaAngle is
    /// -5 and wskazowkaAngle is -45.
    /// </summary>
    private void ManageBalance()
    {
        float angle = 0f;

        Block[] allBlocks = FindObjectsOfType<Block>();
        if (allBlocks.Length != 0)
        {
            foreach (var item in allBlocks)
            {
                angle += item.PercentValue * this.blockWeight;
            }
        }
        else
        {
            angle = 0f;
        }

        this.szalaAngle = -1f * (angle / 10);
        // wskazowkaAngle is computed from the unclamped szalaAngle, so it reaches its ±90 limit
        // when szalaAngle is ±10, before szalaAngle hits its own ±15 limit.
        this.wskazowkaAngle = this.szalaAngle * 9;

        if (this.wskazowkaAngle > 90f)
        {
            this.wskazowkaAngle = 90f;
        }
        else if (this.wskazowkaAngle < -90f)
        {
            this.wskazowkaAngle = -90f;
        }

        if (this.szalaAngle > 15f)
        {
            this.szalaAngle = 15f;
        }
        else if (this.szalaAngle < -15f)
        {
            this.szalaAngle = -15f;
        }
    }

    public void GameOver()
    {
        // The IsPlayerLost guard makes repeated calls start the game-over sequence only once.
        if (this.IsPlayerLost == true)
        {
            return;
        }

        this.IsPlayerLost = true;
        SlideAllBlocks();
        StartCoroutine(GameOverIE());
    }

    IEnumerator GameOverIE()
    {
        // Waits 2 s of scaled time, then adds the panel under the Canvas, keeping the prefab's
        // name.
        yield return new WaitForSeconds(2f);
        GameObject go = Instantiate(this.gameOverPanel);
        go.name = this.gameOverPanel.name;
        go.transform.SetParent(this.canvas.transform, false);
        this.admob.ShowInterstitial();
    }

    public void Restart()
    {
        // The time scale is reset first because ShowPause sets it to 0, and Time.timeScale carries
        // over across scene loads.
        Time.timeScale = 1f;
        SceneManager.LoadScene("01_game");
    }

    public void GoToMenu()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("00_main");
    }

    private void AddScore(int _score)
    {
        this.Score += _score;
        // SetBestScore receives the running total on every increase.
        PlayerPrefsManager.SetBestScore(this.Score);
    }

    public void ShowPause()
    {
        this.IsGamePaused = true;
        this.pausePanel.SetActive(true);
        // A time scale of 0 also halts the block-check coroutine and every WaitForSeconds timer.
        Time.timeScale = 0f;
    }

    public void BackToMenu()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("00_main");
    }

    public void HidePause()
    {
        // Time resumes at once, but IsGamePaused clears only after a further 0.1 s of scaled time.
        StartCoroutine(HidePauseIE());
        this.pausePanel.SetActive(false);
        Time.timeScale = 1f;
    }

    IEnumerator HidePauseIE()
    {
        yield return new WaitForSeconds(0.1f);
        this.IsGamePaused = false;
    }

    private void ManageMovesToNextRowSlider()
    {
        // Each placement lowers the slider by one. At zero, the interval grows by 20 (20, 40,
        // 60…), the slider refills, and a new row is pushed in.
        this.movesToNextRowLeft--;
        this.MovesToNextRowSlider.value = this.movesToNextRowLeft;

        if (this.movesToNextRowLeft <= 0)
        {
            movesToNextRow += 20;
            this.movesToNextRowLeft = this.movesToNextRow;
            this.MovesToNextRowSlider.maxValue = this.movesToNextRow;
            this.MovesToNextRowSlider.value = this.movesToNextRow;

            MoveAllUpAndCreateFirstRow();
        }
    }

    private void MoveAllUpAndCreateFirstRow()
    {
        // Lifting runs before the row is created, so the new blocks are not shifted. The list is
        // then queried again so the new blocks also get ResetMovementPosition.
        Block[] allBlocks = FindObjectsOfType<Block>();
        foreach (Block item in allBlocks)
        {
            item.transform.localPosition = new Vector2(item.transform.localPosition.x, item.transform.localPosition.y + 1f);
        }

        foreach (Transform item in this.firstRow)
        {
            item.GetComponent<TouchBlock>().CreateBlock();

        }

        allBlocks = FindObjectsOfType<Block>();
        foreach (Block item in allBlocks)
        {
            item.ResetMovementPosition();
        }
    }

    public void SetHelpDone()
    {
        PlayerPrefsManager.SetHelpDone();
        this.helpPanel.SetActive(false);
        this.IsGamePaused = false;
    }

    public void DestroyBlock(GameObject _block)
    {
        Destroy(_block);
    }
}
