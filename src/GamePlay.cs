/*
 * Runs one parking level. It places the chosen car on a random spawn marker, spawns alternating
 * trolleys and Enemy_ copies on other markers into one ordered target list, and guides the player
 * through that list with an arrow. Initializ, started from Start, calls loadCar before
 * loadGameAssets and then reveals the play panels after a timed start sequence. ParkingAreaLeft is
 * the shared cursor into the list: connectTrolly and enemyDown each decrement it and activate the
 * next entry, and LeveComplete ends the level once it reaches zero. Coins and score persist in
 * PlayerPrefs and are shown through updateStatus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{

    /// <summary>
    /// These static flags and counters are read by other scripts and outlive a scene reload, so
    /// Start and Initializ reset the ones the level depends on.
    /// </summary>
    public static bool GameStart;
    public static bool trollyAttached;
    public static int ParkingAreaLeft;
    public static int levelDone;
    public static GameObject parkingBG;
    public Sprite[] StartSprite;
    /// <summary>
    /// Panels switched by index through SetActiveItem: 5 and 9 are shown together during play, 8 is
    /// the back-key panel, 3 pause, 0 and 2 completion, 1 failure, 4 the Timeup panel, 6 the start
    /// sequence, 10 the tutorial and 11 the extra-life offer.
    /// </summary>
    public GameObject[] UI;
    public GameObject[] Players;
    public GameObject[] trolly;
    public GameObject[] tut;
    public GameObject arrow;
    public GameObject shadow;
    public GameObject Force;
    public GameObject[] joint;
    /// <summary>
    /// Filled by loadCar with trolleys at even indices and Enemy_ copies at odd indices, in the
    /// order the player reaches them. The last slot is never filled, because the first spawn slot
    /// goes to the player car.
    /// </summary>
    private GameObject[] parkingArea;
    [HideInInspector]
    public Text LevelText;
    Image CollisionSprite;
    Text TargetText;
    Text PText;
    Text fps;
    Text parking_txt;
    Text Coin_txt;
    public Button ditachButton;
    public Text ditachButtonTxt;
    int levelname;

    /// <summary>
    /// Spawn slots per level, indexed by level minus one. One slot goes to the player, so level 1
    /// with 3 slots yields one trolley and one Enemy_ copy.
    /// </summary>
    int[] totalEnemy = { 3, 3, 3, 3, 3, 3, 3, 5, 5, 5, 5, 5, 5, 5, 7, 7, 7, 7, 9, 9 };
    [HideInInspector]
    public int CarNumber;

    int currentlevel;
    int totalParking;
    int totalParked;
    int life;
    /// <summary>
    /// Highest spawn marker index allowed per level. _RandomNumber rejects any marker above it, so
    /// level 1 draws only from markers 0 to 5.
    /// </summary>
    int[] playerPostion = { 5, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 18, 21, 24, 25, 26, 27, 28 };
    /// <summary>
    /// Start time read as [CarNumber-1, level-1]. All four rows hold the same values, so the time
    /// depends only on the level.
    /// </summary>
    int[,] levelTimer = {{ 150, 100, 120, 120, 130, 130, 160, 300, 300, 300, 360, 360, 360, 360, 600, 600, 700, 700,824, 824},
        { 150, 100, 120, 120, 130, 130, 160, 300, 300, 300, 360, 360, 360, 360, 600, 600, 700, 700,824, 824},
        { 150, 100, 120, 120, 130, 130, 160, 300, 300, 300, 360, 360, 360, 360, 600, 600, 700, 700,824, 824},
        { 150, 100, 120, 120, 130, 130, 160, 300, 300, 300, 360, 360, 360, 360, 600, 600, 700, 700,824, 824}};
    /// <summary>
    /// Panel to restore after the back-key panel closes. The value 9 stands for panels 5 and 9
    /// shown together.
    /// </summary>
    int lastUi;
    int totalCoin;
    int levelscore;
    bool sceneLoaded;
    bool showTime;
    GameObject closest;
    #region car_spawn Variables
    int[] oldValue = new int[0];
    /// <summary>
    /// Marker indices already taken this level; 100 marks a free slot, and nextValue is the next
    /// slot to fill.
    /// </summary>
    int[] usedPositions;
    int nextValue;
    int randomNumber;
    int parkingAreaAdded;
    public GameObject _EnemyPosition;
    public GameObject[] Enemy_;
    bool newValue;
    bool playerPlaced;
    #endregion
    #region adController
    AD Ad;
    #endregion
    // Use this for initialization
    void Start()
    {
        Ad = GetComponent<AD>();
        GameStart = false;
        // Time scale is global and is not reset by loading a scene, so normal speed is restored
        // here.
        Time.timeScale = 1;
        sceneLoaded = false;
        levelDone = 0;
        StartCoroutine(Initializ());
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    // Update is called once per frame
    void Update()
    {
        // The target index is totalParking minus ParkingAreaLeft. Once every target is done it
        // reaches the never-filled last slot, which tests false, so the arrow stops turning.
        if (GameStart&& parkingArea.Length>0 && sceneLoaded && parkingArea[totalParking - ParkingAreaLeft])
        {
            arrow.transform.LookAt(parkingArea[totalParking - ParkingAreaLeft].transform);
        }
        // The shadow stays on the ground plane under the car and copies its pitch and heading but
        // not its roll.
        shadow.transform.position = new Vector3(Players[CarNumber-1].transform.position.x, 0, Players[CarNumber - 1].transform.position.z);
        shadow.transform.eulerAngles = new Vector3(Players[CarNumber - 1].transform.eulerAngles.x, Players[CarNumber - 1].transform.eulerAngles.y, 0);
        // The back key shows panel 8 and freezes time; a second press restores the panel recorded
        // in lastUi.
        if (Input.GetKeyDown(KeyCode.Escape)&&sceneLoaded)
        {
            RandomAd.AdLoaded = false;
            if (!UI[8].activeSelf)
            {
                SetActiveItem(new[] { 8 });
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
                if (lastUi==9)
                {
                    SetActiveItem(new[] { 5,9 });
                }
                else
                {
                    SetActiveItem(new[] { lastUi });
                }
                
            }
           
        }
        
    }
    IEnumerator Initializ()
    {
        // loadCar must run first, because it sets CarNumber and currentlevel, which loadGameAssets
        // uses to look up the level time.
        loadCar();
        loadGameAssets();
        
        SetActiveItem(new[] { 6 });
       
        lastUi = 6;
        yield return new WaitForSeconds(1f);
        Ad.RequestInterstitial();
        transform.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("VolumeLevel");
        transform.GetComponent<AudioSource>().enabled = true;

        yield return new WaitForSeconds(1f);
        
        int uicheck = PlayerPrefs.GetInt("UIcheck");
        // The list has one empty trailing slot, so its length minus one is the number of targets;
        // for level 1 this gives 3 minus 1, which is 2.
        totalParking = parkingArea.Length-1;
        ParkingAreaLeft = totalParking;
        UI[6].gameObject.GetComponent<Image>().overrideSprite= StartSprite[0];
        yield return new WaitForSeconds(1f);
        UI[6].gameObject.GetComponent<Image>().overrideSprite = StartSprite[1];
        // The child of the first Enemy_ copy is tinted yellow and only the first trolley is shown.
        // Later entries are activated one at a time as ParkingAreaLeft drops.
        parkingBG = parkingArea[1].transform.GetChild(0).gameObject;
        parkingBG.GetComponent<Renderer>().material.color = Color.yellow;
        parkingArea[0].SetActive(true);
        yield return new WaitForSeconds(1f);
        
        GameStart = true;
        updateStatus();
        // On level 1 the tutorial panel appears while UIcheck is 0 to 5, that is, until
        // hideTutorial has been called six times.
        if (currentlevel==1 && uicheck<=5)
        {
            SetActiveItem(new[] { 5,9,10 });
            tutorial();
        }
        
        
        else
        {
            SetActiveItem(new[] { 5,9});
            lastUi = 9;
        }
        
        // The car can move only from here on, and sceneLoaded also enables the back key and the
        // arrow update.
        Players[CarNumber - 1].GetComponent<Rigidbody>().isKinematic = false;
        sceneLoaded = true;
        yield return new WaitForSeconds(1f);
        Ad.ShowInterstitial();
        yield return new WaitForSeconds(3f);
        Ad.RequestInterstitial();
    }
    public void tutorial()
    {
        // A Controller setting of 0 shows tut[1]; any other value shows tut[0].
        int controller = PlayerPrefs.GetInt("Controller");
        if (currentlevel>1)
        {
            return;
        }
        if (controller==0)
        {
            tut[1].SetActive(true);
            tut[0].SetActive(false);
        }
        else
        {
            tut[1].SetActive(false);
            tut[0].SetActive(true);
        }
    }
    public void hideTutorial()
    {
        PlayerPrefs.SetInt("UIcheck",PlayerPrefs.GetInt("UIcheck")+1);
        SetActiveItem(new[] { 5, 9 });
        lastUi = 9;
    }
    public void coinCollect()
    {
        // Each call adds 100 both to this level's tally and to the saved coin total.
        totalCoin += 100;
        int temp = PlayerPrefs.GetInt("Coin") + 100;
        PlayerPrefs.SetInt("Coin", temp);
        updateStatus();
    }
    /// <summary>
    /// Receives the trolley root from JointTrolly, frees its body and hangs it on the car's
    /// CharacterJoint, while the arrow moves and shrinks and Force is halved. The pickup counts as
    /// one step, moving the cursor from the trolley to the Enemy_ copy after it.
    /// </summary>
    public void connectTrolly(GameObject Trolly)
    {
        Trolly.GetComponent<Rigidbody>().isKinematic = false;
        Trolly.GetComponent<Rigidbody>().drag = 0;
        trollyAttached = true;
        Force.transform.localScale = new Vector3(.5f, 0, 0);
        arrow.transform.localPosition = new Vector3(0, 3.5f, -5);
        Rigidbody connectedBody = Trolly.GetComponent<Rigidbody>();
        CharacterJoint playerJoint = Players[CarNumber - 1].GetComponent<CharacterJoint>();
        playerJoint.connectedBody = connectedBody;
        arrow.transform.localScale = new Vector3(.5f, .5f, .5f);
        
        ParkingAreaLeft--;
        
        updateStatus();
        // At zero the next index would be the empty trailing slot, so nothing is activated.
        if (ParkingAreaLeft == 0)
        {
            return;
        }
        parkingArea[totalParking - ParkingAreaLeft].SetActive(true);

    }
    /// <summary>
    /// Acts only while towing. It pays 100 coins, restores the arrow and Force, and swaps the joint
    /// back to the car's own joint object. It also disables the detach button until enemyDown
    /// enables it again.
    /// </summary>
    public void ditachTrolly()
    {
        if (trollyAttached)
        {
            coinCollect();
            arrow.transform.localPosition = new Vector3(0, 2.5f, 0);
            arrow.transform.localScale = new Vector3(.3f, .3f, .3f);
            SetActiveItem(new[] { 5,9 });
            lastUi = 9;
            ditachButton.interactable = false;
            ditachButtonTxt.enabled = false;
            Players[CarNumber - 1].GetComponent<Rigidbody>().drag = 0.05f;
            trollyAttached = false;
            Force.transform.localScale = new Vector3(1, 0, 0);
            joint[CarNumber - 1].SetActive(true);
            Rigidbody connectedBody = joint[CarNumber - 1].GetComponent<Rigidbody>();
            CharacterJoint playerJoint = Players[CarNumber - 1].GetComponent<CharacterJoint>();
            playerJoint.connectedBody = connectedBody;
            // After enemyDown the cursor sits two past the delivered trolley. For example, with 2
            // targets the index is 2 minus 0 minus 2, which is 0.
            parkingArea[totalParking - ParkingAreaLeft - 2].GetComponent<Rigidbody>().drag = 1;
        }
    }

    public void loadCar()
    {
        // Cars 1 to 3 each have their own progress key, and any other number uses LevelCompleted.
        // levelname is one past the saved count, and LeveComplete compares it with the level being
        // played.
        CarNumber = PlayerPrefs.GetInt("car");
        if (CarNumber == 1)
        {
            levelname = PlayerPrefs.GetInt("Car1Level") + 1;
            Debug.Log(levelname + " levelname");
        }
        else if (CarNumber == 2)
        {
            levelname = PlayerPrefs.GetInt("Car2Level") + 1;
            Debug.Log(levelname + " levelname");
        }
        else if (CarNumber == 3)
        {
            levelname = PlayerPrefs.GetInt("Car3Level") + 1;
            Debug.Log(levelname + " levelname");
        }
        else
        {
            levelname = PlayerPrefs.GetInt("LevelCompleted") + 1;
            Debug.Log(levelname + " levelname");
        }

        
        // The GamePlay object takes the car's pose and becomes its child, so the arrow and its
        // other children follow the car.
        Players[CarNumber - 1].transform.rotation = transform.rotation;
        Players[CarNumber - 1].transform.position = transform.position;
        transform.parent = Players[CarNumber - 1].transform;

        // Every car except the chosen one is destroyed, so only index CarNumber-1 of Players stays
        // usable.
        DeleteUnusedItem(Players, CarNumber - 1);
        GameStart = true;
        ParkingTrigger.PlayerCar = Players[CarNumber - 1];
        
        #region spawn
        // Every marker starts free and hidden; only its transform is used for spawning.
        usedPositions = new int[_EnemyPosition.transform.childCount];
        for (int x = 0; x < _EnemyPosition.transform.childCount; x++)
        {
            usedPositions[x] = 100;
            _EnemyPosition.transform.GetChild(x).GetComponent<Renderer>().enabled = false;
        }
        currentlevel = PlayerPrefs.GetInt("CurrentLevel");
        parkingArea = new GameObject[totalEnemy[currentlevel - 1]];
        for (int x = 0; x < (totalEnemy[currentlevel - 1]); x++)
        {
            
            _RandomNumber();
            // The first drawn marker receives the player car. Later iterations alternate: odd x
            // clones a random trolley prefab and even x a copy of Enemy_[0], each inactive and
            // parented under the ParkingArea object.
            if (!playerPlaced)
            {
                playerPlaced = true;
                Players[CarNumber - 1].transform.rotation = _EnemyPosition.transform.GetChild(randomNumber).transform.rotation;
                Players[CarNumber - 1].transform.position = _EnemyPosition.transform.GetChild(randomNumber).transform.position;
            }
            else
            {
                Debug.Log(x%2+" "+x);
               
                GameObject parent = GameObject.Find("ParkingArea");
                if (x%2==1)
                {
                    
                    GameObject Trolly = Instantiate(trolly[Random.Range(0, trolly.Length)], _EnemyPosition.transform.GetChild(randomNumber).transform.position, _EnemyPosition.transform.GetChild(randomNumber).transform.rotation) as GameObject;
                    Trolly.transform.parent = parent.transform;
                    parkingArea[parkingAreaAdded] = Trolly;
                    Trolly.SetActive(false);
                    parkingAreaAdded++;
                }
                else
                {
                    GameObject Enemy = Instantiate(Enemy_[0], _EnemyPosition.transform.GetChild(randomNumber).transform.position, _EnemyPosition.transform.GetChild(randomNumber).transform.rotation) as GameObject;
                    Enemy.transform.parent = parent.transform;
                    Enemy.SetActive(false);
                    parkingArea[parkingAreaAdded] = Enemy;
                    parkingAreaAdded++;
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// Draws a marker index and retries by recursion until it is neither used nor above the level
    /// cap, then records it. A level therefore needs at least as many eligible markers as spawn
    /// slots. Example: on level 1 with cap 5 and marker 2 used, a draw of 7 or 2 is redrawn and a
    /// draw of 4 is stored.
    /// </summary>
    void _RandomNumber()
    {
        randomNumber = Random.Range(0, _EnemyPosition.transform.childCount);
        oldValue = new int[usedPositions.Length];
        newValue = true;
        for (int x = 0; x < usedPositions.Length; x++)
        {
            oldValue[x] = usedPositions[x];
            if (randomNumber == usedPositions[x]||randomNumber> playerPostion[currentlevel-1])
            {
                newValue = false;
            }
        }
        if (newValue)
        {
            usedPositions[nextValue] = randomNumber;
            nextValue++;
        }
        else
        {
            _RandomNumber();
        }
    }

        /// <summary>
        /// Example: car 1 on level 2 gets 100 plus 50, which is 150 seconds. The HUD texts are
        /// found by object name, so those objects must be active in the scene. Lives start at 3
        /// here.
        /// </summary>
        public void loadGameAssets()
    {

        timer.currentLevel = currentlevel;
        timer.timeLeft = (levelTimer[CarNumber-1, currentlevel-1])+50;
        CollisionSprite = GameObject.Find("CollisionSprite").GetComponent<Image>();
        CollisionSprite.enabled = false;
        life = 3;
        fps = GameObject.Find("FPS").GetComponent<Text>();
        fps.gameObject.SetActive(true);
        PText = GameObject.Find("P_txt").GetComponent<Text>();
        PText.resizeTextMaxSize = 12;
        parking_txt = GameObject.Find("parking_txt").GetComponent<Text>();
        parking_txt.resizeTextMaxSize = 12;
        Coin_txt = GameObject.Find("coin_txt").GetComponent<Text>();
        Coin_txt.resizeTextMaxSize = 12;
        LevelText = GameObject.Find("Distance_mesh").GetComponent<Text>();
        LevelText.resizeTextForBestFit = true;
        LevelText.resizeTextMaxSize = 12;
        LevelText.horizontalOverflow = HorizontalWrapMode.Overflow;
        updateStatus();
    }

    /// <summary>
    /// Closes the back-key panel the same way a second back press does, restoring speed and the
    /// recorded panel.
    /// </summary>
    public void warning_cancel()
    {
        Time.timeScale = 1;
        RandomAd.AdLoaded = false;

         if (lastUi == 9)
        {
            SetActiveItem(new[] { 5, 9 });
        }
         else
        {
            SetActiveItem(new[] { lastUi });
        }
        
    }
    public void Quit_app()
    {
        Time.timeScale = 1;
        Application.LoadLevel("LevelSelection");
    }
    /// <summary>
    /// Coins are read from PlayerPrefs rather than totalCoin, so a spend in getMoreLife shows at
    /// once.
    /// </summary>
    public void updateStatus()
    {
        Coin_txt.text = PlayerPrefs.GetInt("Coin") + "";
        PText.text = "Life : " + life;
        parking_txt.text = "P : " + ParkingAreaLeft;
        LevelText.text = "LEVEL : " + currentlevel;
    }
    /// <summary>
    /// Shows only panel 5, enables the detach button and counts the step in totalParked for
    /// scoring. When targets remain, it brakes the car with drag 2, shows the next trolley, clears
    /// ParkingTrigger.parked and points parkingBG at the child of the Enemy_ copy after that
    /// trolley.
    /// </summary>
    public void enemyDown()
    {
        SetActiveItem(new[] { 5 });
        lastUi = 5;

        ditachButton.interactable = true;
        ditachButtonTxt.enabled = true;
        
        ParkingAreaLeft--;
        totalParked++;
        updateStatus();
        if (ParkingAreaLeft == 0)
        {
            return;
        }
        Players[CarNumber - 1].GetComponent<Rigidbody>().drag = 2f;
        parkingArea[totalParking - ParkingAreaLeft].SetActive(true);
        ParkingTrigger.parked = false;
        parkingBG = parkingArea[totalParking - ParkingAreaLeft+1].transform.GetChild(0).gameObject;

    }
    /// <summary>
    /// Lives never drop below zero, and the collision image shows for 1.5 seconds. At zero lives
    /// the player is offered panel 11 if at least 50 coins remain, which is the price getMoreLife
    /// charges; otherwise the level fails.
    /// </summary>
    public IEnumerator collisioneffect()
    {
        if (life > 0)
        {
            life--;
        }
        updateStatus();
        CollisionSprite.enabled = true;
        yield return new WaitForSeconds(1.5f);
        CollisionSprite.enabled = false;
        if (life <= 0 && PlayerPrefs.GetInt("Coin")>=50)
        {
            SetActiveItem(new[] { 11 });
            lastUi = 11;
        }
        else if (life <= 0)
            levelFailed();
    }
    /// <summary>
    /// With fewer than 50 coins only the drag is reset, and panel 11 stays open.
    /// </summary>
    public void getMoreLife()
    {
        Players[CarNumber - 1].GetComponent<Rigidbody>().drag = 0.05f;
        if (PlayerPrefs.GetInt("Coin") >= 50)
        {
            life++;
            int temp = PlayerPrefs.GetInt("Coin");
            PlayerPrefs.SetInt("Coin",temp - 50);
            updateStatus();
            SetActiveItem(new[] { 5, 9 });
            lastUi = 9;
        }
        
    }
    public void cancelMoreLife()
    {
        levelFailed();
    }

    /// <summary>
    /// Hides every panel, then shows those whose indices are listed. Indices outside UI are ignored
    /// and repeated indices are harmless.
    /// </summary>
    public void SetActiveItem(int[] obj)
    {
        for (int i = 0; i < UI.Length; i++)
        {
            UI[i].SetActive(false);
            for (int j = 0; j < obj.Length; ++j)
            {
                if (obj[j] == i)
                {
                    UI[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Destroys each element except the one at carN; the destroyed slots remain in the array.
    /// </summary>
    public void DeleteUnusedItem(GameObject[] obj, int carN)
    {
        int i = 0;
        foreach (GameObject x in obj)
        {
            if (i == carN)
            {
                i++;
                continue;
            }
            Destroy(x);
            i++;
        }
    }

    /// <summary>
    /// Freezes time behind panel 3; Resume undoes this and requests a fresh interstitial for the
    /// next pause.
    /// </summary>
    public void Pause()
    {
        Ad.ShowInterstitial();
        RandomAd.AdLoaded = false;
        Debug.Log("Pause");
        Time.timeScale = 0;
        SetActiveItem(new[] { 3 });
        lastUi = 3;
    }
    public void Resume()
    {
        Time.timeScale = 1;
        SetActiveItem(new[] { 5,9 });
        lastUi = 9;
        Ad.RequestInterstitial();
    }
    /// <summary>
    /// Saves the following level number and reloads the scene, where loadCar reads CurrentLevel
    /// again.
    /// </summary>
    public void Next()
    {
        Debug.Log("Next");
        PlayerPrefs.SetInt("CurrentLevel", currentlevel + 1);
        Application.LoadLevel(Application.loadedLevelName);
        

    }
    public void Retry()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);
        Debug.Log("Retry");
    }
    public void Level()
    {
        Debug.Log("Level");
        Time.timeScale = 1;
        Application.LoadLevel("LevelSelection");
    }

    public void Menu()
    {
        Debug.Log("Menu");
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Runs only when every target is done, and only once, because it clears GameStart. Timeup and
    /// levelFailed use the same guard, so whichever ending comes first wins.
    /// </summary>
    public void LeveComplete()
    {
        if (ParkingAreaLeft!=0)
        {
            return;
        }
        if (GameStart == false)
            return;
        GameStart = false;
        Players[CarNumber - 1].GetComponent<Rigidbody>().drag = 5;
        coinCollect();
        if (levelname == currentlevel)
        {
            // Progress is raised only when the level played is the highest unlocked one and below
            // 20. The else chain belongs to the inner if, so all four branches sit under the level
            // check.
            if(currentlevel<20)
            if (CarNumber == 1)
            {
                int temp = PlayerPrefs.GetInt("Car1Level");
                PlayerPrefs.SetInt("Car1Level", temp + 1);
            }
            else if (CarNumber == 2)
            {
                int temp = PlayerPrefs.GetInt("Car2Level");
                PlayerPrefs.SetInt("Car2Level", temp + 1);
            }
            else if (CarNumber == 3)
            {
                int temp = PlayerPrefs.GetInt("Car3Level");
                PlayerPrefs.SetInt("Car3Level", temp + 1);
            }
            else
            {
                int temp = PlayerPrefs.GetInt("LevelCompleted");
                PlayerPrefs.SetInt("LevelCompleted", temp + 1);
            }
        }
        if (currentlevel==20)
        {
            SetActiveItem(new[] { 2 });
            lastUi = 2;
        }
        else
        {
            SetActiveItem(new[] { 0 });
            lastUi = 0;
        }
        
        saveScore(1);
       
        

        Ad.ShowInterstitial();
    }
    public void Timeup()
    {
        if (GameStart == false)
            return;
        GameStart = false;
        lastUi = 4;
        SetActiveItem(new[] { 4 });
        saveScore(2);
      
        Ad.ShowInterstitial();

    }
    public void levelFailed()
    {
        if (GameStart == false)
            return;
        GameStart = false;
        lastUi = 1;
        SetActiveItem(new[] { 1 });
        saveScore(2);
        
        Ad.ShowInterstitial();

    }

    /// <summary>
    /// gameState 1 means success and 2 means failure or timeout; the car control and audio scripts
    /// are switched off by name first. Example: a success with 2 targets done, 1 life and 40.7
    /// seconds left scores 2000 + 500 + 400 = 2900, while a failure with 2 done scores 2000. The
    /// result is added to TotalScore.
    /// </summary>
    public void saveScore(int gameState)
    {
        MonoBehaviour script = Players[CarNumber - 1].GetComponent("CarController") as MonoBehaviour;
        script.enabled = false;
        MonoBehaviour audio = Players[CarNumber - 1].GetComponent("CarAudio") as MonoBehaviour;
        audio.enabled = false;
        if (gameState==1)
        {
            levelscore = totalParked * 1000 + life * 500 + (int)timer.timeLeft * 10;
        }
        else if (gameState==2)
        {
            levelscore = totalParked * 1000;
        }

        int temp = PlayerPrefs.GetInt("TotalScore") + levelscore;
        Text scoreText = GameObject.Find("score_txt").GetComponent<Text>();
        scoreText.text = "Score : " + levelscore;
        scoreText.resizeTextMaxSize = 15;
        PlayerPrefs.SetInt("TotalScore", temp);
        StartCoroutine(showScore());
    }
    /// <summary>
    /// Alternates between the time left and the score every two seconds by restarting itself
    /// without end. The first pass shows the time because showTime starts false. After the first
    /// wait the car is made kinematic, so it stays where it stopped.
    /// </summary>
    public IEnumerator showScore()
    {
        Players[CarNumber - 1].GetComponent<Rigidbody>().drag = 5;
        yield return new WaitForSeconds(2);
        Players[CarNumber - 1].GetComponent<Rigidbody>().isKinematic = true;
        Text score = GameObject.Find("score_txt").GetComponent<Text>();
        if (showTime)
        {
            score.text = "Score : " + levelscore;
        }
        if (!showTime)
        {
            score.text = "Time : " + (int)timer.timeLeft;
        }
        showTime = !showTime;
        StartCoroutine(showScore());
    }
    /// <summary>
    /// Opens one of eight store pages chosen by RandomAd.AdNumber 0 to 7; any other value opens
    /// nothing.
    /// </summary>
    public void AD1()
    {
        if (RandomAd.AdNumber==0)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.cityhelicoptersimulatorgame");
        }
        else if (RandomAd.AdNumber == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflypilotsimulator&hl=en");
        }
        else if (RandomAd.AdNumber == 2)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflysim");
        }
        else if (RandomAd.AdNumber == 3)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightsimulator&hl=en");
        }
        else if (RandomAd.AdNumber == 4)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.forageharvestersimulator");
        }
        else if (RandomAd.AdNumber == 5)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.hillClimbdirttrucker");
        }
        else if (RandomAd.AdNumber == 6)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.planeparkingsimulator");
        }
        else if (RandomAd.AdNumber == 7)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.trainsimulatordrive");
        }
        
        
    }
    /// <summary>
    /// Opens a single fixed store page.
    /// </summary>
    public void AD2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.bussimulatorgame");
    }
}
