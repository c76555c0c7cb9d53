/*
 * Runs one round of a bow-shooting game. Start loads saved money, hat unlocks and arrow counts
 * from PlayerPrefs, picks a random background and location, arms the archer and spawns the first
 * bot. Each frame, Update refreshes the on-screen counters, turns swipe input into hand pull and
 * bow tilt, and calls Lose once hpArchery drops to zero. FlyArrow launches the held arrow and
 * spends its count, while ChooseArrow and ChooseHat rebuild what the archer holds and wears. The
 * window methods toggle panels and freeze or resume time, and Save writes money, the chosen arrow
 * and arrow counts back to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    private static GameController instance;

    [Header("Окна")]
    public GameObject windowLose;
    public GameObject windowInventory;
    public GameObject windowGame;
    public GameObject windowPause;

    [Header("Объекты")]
    public Sprite[] backFon;
    public GameObject objectFon;
    public Transform transformArrow;
    public GameObject[] arrows;
    public Transform transformBeforeStrike;
    public Transform transformAfterStrike;
    public GameObject arrowGameObj;
    public Transform target;
    public GameObject btnSwipe;
    public GameObject hand;
    public GameObject HandsRotationObj;
    public Text textMoney;
    public GameObject Hat;
    public Sprite[] hatsOnPlayer;
    public GameObject archery;
    public GameObject clonArrow;
    public GameObject particleBlood;
    public GameObject particleMagic;
    public GameObject nullObj;
    public Text textMoneyInPause;
    public GameObject[] Location;
    public GameObject[] positions1;
    public GameObject[] positions2;
    public GameObject[] positions3;
    public Text killCountLoseWindow;
    /// <summary>
    /// Total from the last Lose; it is added to money there and shown in textScores.
    /// </summary>
    public int scores;
    public Text textScores;
    public Text loseScores;
    public GameObject[] allTypesBots;

    [Header("Переменные")]
    public int numBackFon;
    public int numArrow;
    public bool isArrow;
    public bool isStart;
    public bool isFly;
    public float speed_a;

    public float speed;
    public float variableTension;
    public float thrust;
    public int hpEnemyArchery;
    /// <summary>
    /// Bow tilt times ten, recomputed every frame in Update and used by FlyArrow for upward force.
    /// </summary>
    public float currentRotation;
    public int i;
    public int isSecondGame;
    public int money;
    public bool isKolchan;
    public bool isRobinGood;
    public bool isTranduil;
    public bool isChooseArrow;
    public bool isRambo;
    public Text textCountKills;
    /// <summary>
    /// Drives bot type, two-bot rounds and isZomby in CreateNewBot, and the score in Lose.
    /// </summary>
    public int countKills;
    public bool isNewBot;
    public int currentLocation;
    public int numPosition1, numPosition2, numPosition3;
    public bool isTwoBots;
    public bool isZomby;
    public GameObject nullOBG;
    public float AdsTimer;

    [Header("Лучник")]
    public GameObject handArcher;
    public GameObject Bow;
    /// <summary>
    /// Starts at 2; Update calls Lose when it reaches zero or below.
    /// </summary>
    public float hpArchery;
    public GameObject Kolchan;
    public GameObject Bot;
    public GameObject[] botSpawnPoints;
    public GameObject lightHelm;
    public GameObject currentBot1;
    public GameObject fire;
    public GameObject explosion;
    public GameObject[] spawnTwoBot;

    [Header("Инвентарь")]
    public int[] countHats;
    public int[] countArrows;
    public Button[] buttonHats;
    public Button btnFirstHelm;
    public Button[] arrowsButtons;
    public int countFirstHat;
    public Text textCountFirstHat;
    public Text[] textArrowCount;
    public GameObject[] imagePadlogHats;
    public GameObject currentBot;
    public GameObject currentLightHelm;
    public bool isNewZombie;
    /// <summary>
    /// Returns the cached controller, else the first GameController found in the scene, else a new
    /// GameObject with one added. Start never assigns the field, so the first access does the
    /// lookup.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameController>();

                if (instance == null)
                {
                    GameObject container = new GameObject("GameController");
                    instance = container.AddComponent<GameController>();
                }
            }

            return instance;
        }
    }


    void Start()
    {
        isNewZombie = true;
        // Only read here and written back in Lose; nothing in this class changes the value in
        // between.
        AdsTimer = PlayerPrefs.GetFloat("AdsTimer", 0);
        scores = 0;
        hpArchery = 2;
        // Index 0 is the unlimited default arrow; Load overwrites it from PlayerPrefs, which is
        // why ChooseArrow(0) refills it to 99999 below.
        countArrows[0] = 99999;
        money = PlayerPrefs.GetInt("money", 0);
        isSecondGame = 1;
        // Load must run before ChooseArrow, because ChooseArrow calls Save, which would otherwise
        // write the scene's default counts over the saved ones.
        Load();
        SetTime(1);
        variableTension = 0.001f;
        speed = 10;
        speed_a = 10;
        // Random.Range with ints excludes the upper bound, so this picks 0 to 4 and backFon needs
        // at least five sprites.
        numBackFon = Random.Range(0, 5);
        numArrow = PlayerPrefs.GetInt("numArrow", 0);
        // ChooseArrow(0) sets numArrow to 0 right after it is read, so each round starts armed
        // with the default arrow.
        ChooseArrow(0);
        objectFon.GetComponent<SpriteRenderer>().sprite = backFon[numBackFon];
        // Picks location 0, 1 or 2; CreateNewBot reads it to choose which spawn table to use.
        currentLocation = Random.Range(0, 3);
        Location[currentLocation].SetActive(true);
        CreateNewBot();
    }
    /// <summary>
    /// Restores hat unlocks and arrow counts and syncs their buttons and labels; it only ever
    /// enables hat buttons and only ever disables arrow buttons, so their other state comes from
    /// the scene.
    /// </summary>
    public void Load()
    {
        countFirstHat = PlayerPrefs.GetInt("firstHat", 0);
        for (int i = 0; i < countHats.Length; i++)
        {
            // Hat keys are numbered from 1, so countHats[0] reads hat1; a stored 1 unlocks that
            // hat's button.
            countHats[i] = PlayerPrefs.GetInt("hat" + (i + 1).ToString(), 0);
            if (countHats[i] == 1)
            {
                buttonHats[i].interactable = true;
            }
        }
        for (int i = 0; i < countArrows.Length; i++)
        {
            countArrows[i] = PlayerPrefs.GetInt("countArrows" + i.ToString(), 0);
            // Index 0 is skipped so the default arrow button stays usable even with a zero count.
            if (countArrows[i] == 0 && i != 0)
            {
                arrowsButtons[i].interactable = false;
            }
            textArrowCount[i].text = countArrows[i].ToString();
        }
    }
    /// <summary>
    /// Finds the sound object by name on every call; GameObject.Find returns only active objects,
    /// so the named object must exist and be active or GetComponent is called on null and throws.
    /// </summary>
    public void SoundPlay(string s)
    {
        GameObject.Find(s).GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Ends the round: scores the kills, adds them to money, saves, freezes time and shows the lose
    /// window.
    /// </summary>
    public void Lose()
    {
        SoundPlay("SoundLose");
        PlayerPrefs.SetFloat("AdsTimer", AdsTimer);
        // Resetting hp here stops Update from calling Lose again on the next frame.
        hpArchery = 2f;
        // Adds 0 + 1 + ... + countKills, a triangular number; 4 kills give 0+1+2+3+4 = 10 points.
        for (int i = 0; i <= countKills; i++)
        {
            scores += i;
        }
        textScores.text = "Scores: " + scores.ToString();
        killCountLoseWindow.text = "Kill: " + countKills.ToString();
        // The score is also the money reward, persisted by the Save that follows.
        money += scores;
        Save();
        // Time stays frozen behind the lose window; Restart or btnMenu leave it by reloading a
        // scene.
        SetTime(0);
        windowLose.SetActive(true);
        isSecondGame++;
        GBNHZshow.Instance.Show("lose");
    }
    /// <summary>
    /// Called every frame from Update; the first helm button is only ever disabled here, never
    /// re-enabled.
    /// </summary>
    public void UpdateInventory()
    {
        textCountFirstHat.text = countFirstHat.ToString();
        if (countFirstHat <= 0)
        {
            btnFirstHelm.interactable = false;
        }
    }
    /// <summary>
    /// Time.timeScale 0 pauses physics and scaled time, 1 runs normally; the callers here pass only
    /// 0 or 1.
    /// </summary>
    public void SetTime(int time)
    {
        Time.timeScale = time;
    }
    public void EnterPause()
    {
        SoundPlay("SoundClick");
        GBNHZshow.Instance.Show("pause");
        SetTime(0);
        windowGame.SetActive(false);
        windowPause.SetActive(true);
    }

    public void ExitPause()
    {
        SoundPlay("SoundClick");
        SetTime(1);
        windowGame.SetActive(true);
        windowPause.SetActive(false);
    }
    public void EnterInventory()
    {
        SoundPlay("SoundClick");
        SetTime(0);
        windowGame.SetActive(false);
        windowInventory.SetActive(true);
    }

    /// <summary>
    /// Spawns the next enemy at a random spawn point of the current location and writes that
    /// point's aiming values into its BotController; on certain kill counts it also spawns a second
    /// bot.
    /// </summary>
    public void CreateNewBot()
    {
        int ii = 0;
        // With 3 or fewer kills only types 0 and 1 can appear; from 4 kills type 2 joins, since
        // the upper bound is exclusive.
        if (countKills <= 3)
        {
            Bot = allTypesBots[Random.RandomRange(0, 2)];
        }
        else if (countKills >= 4)
        {
            Bot = allTypesBots[Random.RandomRange(0, 3)];
        }
        // Two bots spawn only when countKills is exactly 10, 15 or 20; every other count resets
        // the flag.
        if (countKills == 10)
        {
            isTwoBots = true;
        }
        else if (countKills == 15)
        {
            isTwoBots = true;
        }
        else if (countKills == 20)
        {
            isTwoBots = true;
        }
        else
        {
            isTwoBots = false;
        }
        // isZomby turns on at exactly 5 kills or above 12, and is never cleared here.
        if (!isZomby && countKills > 12)
        {
            isZomby = true;
        }
        if (!isZomby && countKills == 5)
        {
            isZomby = true;
        }
        if (currentLocation == 0)
        {
            numPosition1 = Random.Range(0, positions1.Length);
            currentBot = Instantiate(Bot, positions1[numPosition1].transform.position, new Quaternion(0, 180, 0, 1));
            if (isTwoBots && ii == 0)
            {
                ii = 1;
                // The second bot can be any of the three types and always uses the location's
                // single spawnTwoBot point, not a random position.
                currentBot1 = Instantiate(allTypesBots[Random.RandomRange(0, 3)], spawnTwoBot[currentLocation].transform.position, new Quaternion(0, 180, 0, 1));
            }
            // The coefficient set depends on the chosen spawn point; the second bot copies the
            // first bot's set even though it stands elsewhere.
            if (numPosition1 == 0)
            {
                currentBot.GetComponent<BotController>().coefX = -40f;
                currentBot.GetComponent<BotController>().coefY = -20f;
                currentBot.GetComponent<BotController>().coefYY = 500f;
                currentBot.GetComponent<BotController>().tor = 150f;
                if (isTwoBots)
                {
                    currentBot1.GetComponent<BotController>().coefX = -40f;
                    currentBot1.GetComponent<BotController>().coefY = -20f;
                    currentBot1.GetComponent<BotController>().coefYY = 500f;
                    currentBot1.GetComponent<BotController>().tor = 150f;
                }
            }
            if (numPosition1 == 1)
            {
                currentBot.GetComponent<BotController>().coefX = -40f;
                currentBot.GetComponent<BotController>().coefY = -50f;
                currentBot.GetComponent<BotController>().coefYY = 350f;
                currentBot.GetComponent<BotController>().tor = 150f;
                if (isTwoBots)
                {
                    currentBot1.GetComponent<BotController>().coefX = -40f;
                    currentBot1.GetComponent<BotController>().coefY = -50f;
                    currentBot1.GetComponent<BotController>().coefYY = 350f;
                    currentBot1.GetComponent<BotController>().tor = 150f;
                }
            }
            if (numPosition1 == 2)
            {
                currentBot.GetComponent<BotController>().coefX = -60f;
                currentBot.GetComponent<BotController>().coefY = -40f;
                currentBot.GetComponent<BotController>().coefYY = 400f;
                currentBot.GetComponent<BotController>().tor = 150f;
                if (isTwoBots)
                {
                    currentBot1.GetComponent<BotController>().coefX = -60f;
                    currentBot1.GetComponent<BotController>().coefY = -40f;
                    currentBot1.GetComponent<BotController>().coefYY = 400f;
                    currentBot1.GetComponent<BotController>().tor = 150f;
                }
            }
        }
        else if (currentLocation == 1)
        {
            numPosition2 = Random.Range(0, positions2.Length);
            currentBot = Instantiate(Bot, positions2[numPosition2].transform.position, new Quaternion(0, 180, 0, 1));
            if (isTwoBots && ii == 0)
            {
                ii = 1;
                currentBot1 = Instantiate(allTypesBots[Random.RandomRange(0, 3)], spawnTwoBot[currentLocation].transform.position, new Quaternion(0, 180, 0, 1));
            }
            if (numPosition2 == 0)
            {
                currentBot.GetComponent<BotController>().coefX = -40f;
                currentBot.GetComponent<BotController>().coefY = -45f;
                currentBot.GetComponent<BotController>().coefYY = 900f;
                currentBot.GetComponent<BotController>().tor = 125f;
                // Only location 1, point 0 sets isUpShoot, together with the larger coefYY of 900
                // and tor of 125.
                currentBot.GetComponent<BotController>().isUpShoot = true;
                if (isTwoBots)
                {
                    currentBot1.GetComponent<BotController>().coefX = -40f;
                    currentBot1.GetComponent<BotController>().coefY = -45f;
                    currentBot1.GetComponent<BotController>().coefYY = 900f;
                    currentBot1.GetComponent<BotController>().tor = 125f;
                    currentBot1.GetComponent<BotController>().isUpShoot = true;
                }
            }
            if (numPosition2 == 1)
            {
                currentBot.GetComponent<BotController>().coefX = -50f;
                currentBot.GetComponent<BotController>().coefY = -70f;
                currentBot.GetComponent<BotController>().coefYY = 500f;
                currentBot.GetComponent<BotController>().tor = 150f;
                if (isTwoBots)
                {
                    currentBot1.GetComponent<BotController>().coefX = -50f;
                    currentBot1.GetComponent<BotController>().coefY = -70f;
                    currentBot1.GetComponent<BotController>().coefYY = 500f;
                    currentBot1.GetComponent<BotController>().tor = 150f;
                }
            }
            if (numPosition2 == 2)
            {
                currentBot.GetComponent<BotController>().coefX = -40f;
                currentBot.GetComponent<BotController>().coefY = -20f;
                currentBot.GetComponent<BotController>().coefYY = 500f;
                currentBot.GetComponent<BotController>().tor = 150f;
                if (isTwoBots)
                {
                    currentBot1.GetComponent<BotController>().coefX = -40f;
                    currentBot1.GetComponent<BotController>().coefY = -20f;
                    currentBot1.GetComponent<BotController>().coefYY = 500f;
                    currentBot1.GetComponent<BotController>().tor = 150f;
                }
            }
            if (numPosition2 == 3)
            {
                currentBot.GetComponent<BotController>().coefX = -50f;
                currentBot.GetComponent<BotController>().coefY = -70f;
                currentBot.GetComponent<BotController>().coefYY = 500f;
                currentBot.GetComponent<BotController>().tor = 150f;
                if (isTwoBots)
                {
                    currentBot1.GetComponent<BotController>().coefX = -50f;
                    currentBot1.GetComponent<BotController>().coefY = -70f;
                    currentBot1.GetComponent<BotController>().coefYY = 500f;
                    currentBot1.GetComponent<BotController>().tor = 150f;
                }
            }
        }
        else if (currentLocation == 2)
        {
            numPosition3 = Random.Range(0, positions3.Length);
            currentBot = Instantiate(Bot, positions3[numPosition3].transform.position, new Quaternion(0, 180, 0, 1));
            if (isTwoBots && ii == 0)
            {
                ii = 1;
                currentBot1 = Instantiate(allTypesBots[Random.RandomRange(0, 3)], spawnTwoBot[currentLocation].transform.position, new Quaternion(0, 180, 0, 1));
            }
            if (numPosition3 == 0)
            {
                currentBot.GetComponent<BotController>().coefX = -50f;
                currentBot.GetComponent<BotController>().coefY = -70f;
                currentBot.GetComponent<BotController>().coefYY = 500f;
                currentBot.GetComponent<BotController>().tor = 150f;
                if (isTwoBots)
                {
                    currentBot1.GetComponent<BotController>().coefX = -50f;
                    currentBot1.GetComponent<BotController>().coefY = -70f;
                    currentBot1.GetComponent<BotController>().coefYY = 500f;
                    currentBot1.GetComponent<BotController>().tor = 150f;
                }
            }
            if (numPosition3 == 1)
            {
                currentBot.GetComponent<BotController>().coefX = -50f;
                currentBot.GetComponent<BotController>().coefY = -70f;
                currentBot.GetComponent<BotController>().coefYY = 500f;
                currentBot.GetComponent<BotController>().tor = 150f;
                if (isTwoBots)
                {
                    currentBot1.GetComponent<BotController>().coefX = -50f;
                    currentBot1.GetComponent<BotController>().coefY = -70f;
                    currentBot1.GetComponent<BotController>().coefYY = 500f;
                    currentBot1.GetComponent<BotController>().tor = 150f;
                }
            }
            if (numPosition3 == 2)
            {
                currentBot.GetComponent<BotController>().coefX = -50f;
                currentBot.GetComponent<BotController>().coefY = -70f;
                currentBot.GetComponent<BotController>().coefYY = 500f;
                currentBot.GetComponent<BotController>().tor = 150f;
                if (isTwoBots)
                {
                    currentBot1.GetComponent<BotController>().coefX = -50f;
                    currentBot1.GetComponent<BotController>().coefY = -70f;
                    currentBot1.GetComponent<BotController>().coefYY = 500f;
                    currentBot1.GetComponent<BotController>().tor = 150f;
                }
            }
            if (numPosition3 == 3)
            {
                currentBot.GetComponent<BotController>().coefX = -50f;
                currentBot.GetComponent<BotController>().coefY = -70f;
                currentBot.GetComponent<BotController>().coefYY = 500f;
                currentBot.GetComponent<BotController>().tor = 150f;
                if (isTwoBots)
                {
                    currentBot1.GetComponent<BotController>().coefX = -50f;
                    currentBot1.GetComponent<BotController>().coefY = -70f;
                    currentBot1.GetComponent<BotController>().coefYY = 500f;
                    currentBot1.GetComponent<BotController>().tor = 150f;
                }
            }
        }
        // Runs after the coefficient tables, so the extra bot ends up with isSecondBot set.
        if (isTwoBots)
        {
            currentBot1.GetComponent<BotController>().isSecondBot = true;
        }
    }
    public void ExitInventory()
    {
        SoundPlay("SoundClick");
        SetTime(1);
        windowGame.SetActive(true);
        windowInventory.SetActive(false);
    }
    /// <summary>
    /// Launches the arrow in the hand: turns its physics on, pushes it by the swipe and bow tilt,
    /// detaches it and spends arrows. Update also calls it when isFly is set.
    /// </summary>
    public void FlyArrow()
    {
        handArcher.transform.position = transformBeforeStrike.position;
        // Set here as well as read in Update, which clears it only after this call returns.
        isFly = true;
        Rigidbody2D myBody = arrowGameObj.GetComponent<Rigidbody2D>();
        // The arrow waits as a kinematic child of the hand; switching it to dynamic lets the
        // forces below move it.
        myBody.isKinematic = false;
        btnSwipe.SetActive(false);
        // In Tranduil mode the clone is launched too, with its own steeper force and fixed spin,
        // and the shot costs two arrows.
        if (isTranduil)
        {
            clonArrow.GetComponent<Rigidbody2D>().isKinematic = false;
            clonArrow.GetComponent<Rigidbody2D>().AddForce(new Vector2(-SimpleSwipe.Instance.sumDx * 2f, 100f + currentRotation * 130f));
            clonArrow.GetComponent<Rigidbody2D>().AddTorque(-100f);
            countArrows[numArrow] -= 2;
            clonArrow.GetComponent<Transform>().parent = null;
        }
        else countArrows[numArrow]--;
        // When the count runs out it is clamped to 0 and the shooter falls back to the default
        // arrow at index 0; a Tranduil shot with 1 left reaches -1 and is clamped the same way.
        if (countArrows[numArrow] <= 0) { countArrows[numArrow] = 0; numArrow = 0; }
        // Swipe dx is negated and doubled: sumDx -80 gives xForce 160, which also adds spin; a
        // positive sumDx gives negative force, clamped to 0 so the arrow never gets a backward
        // push.
        float xForce = -SimpleSwipe.Instance.sumDx * 2f;
        if (xForce > 100f) myBody.AddTorque(-120f);
        if (xForce < 0f) xForce = 0f;
        // Upward force grows with bow tilt: currentRotation 2 (bow z 0.2) gives 10 + 2 × 150 =
        // 310.
        arrowGameObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(xForce, 10 + currentRotation * 1.5f * 100));
        // Unparenting lets the arrow fly free of the hand's movement.
        arrowGameObj.GetComponent<Transform>().parent = null;
        // In RobinGood mode a fresh arrow is loaded at once, after the count check, so it may be
        // the default one.
        if (isRobinGood)
        {
            ChooseArrow(numArrow);
        }
        SoundPlay("SoundBow");
        SoundPlay("SoundBow1");
        // Index 3 arrows also play the magic sound.
        if (numArrow == 3) SoundPlay("SoundMagic");
    }
    public void btnMenu()
    {
        SoundPlay("SoundClick");
        // Scene indices come from the build settings: 0 here, 1 in Restart.
        SceneManager.LoadScene(0);
    }
    public void Restart()
    {
        SoundPlay("SoundClick");
        SceneManager.LoadScene(1);
    }
    public void ChangeIsChoose()
    {
        SoundPlay("SoundClick");
        // Calls Destr on the first ArrowController found under archery.
        archery.GetComponentInChildren<ArrowController>().Destr();
    }
    /// <summary>
    /// Arms the archer with a new arrow of kind num: saves the choice, returns the hand to the
    /// before-strike point and places a fresh instance of arrows[num] under the hand.
    /// </summary>
    public void ChooseArrow(int num)
    {
        numArrow = num;
        // The default arrow is refilled on every selection, so it stays effectively unlimited.
        if (num == 0) { countArrows[0] = 99999; }
        Save();
        handArcher.transform.position = transformBeforeStrike.transform.position;
        btnSwipe.SetActive(true);
        // Placed at transformArrow with the bow's rotation and parented to the hand so it follows
        // the pull.
        arrowGameObj = Instantiate(arrows[num], transformArrow.position, Bow.transform.rotation);
        arrowGameObj.transform.parent = handArcher.transform;
        if (isTranduil)
        {
            // The clone copies the arrow just made rather than the prefab, keeps its scale and is
            // flagged with isTranduil.
            clonArrow = Instantiate(arrowGameObj, transformArrow.position, Bow.transform.rotation);
            clonArrow.transform.parent = handArcher.transform;
            clonArrow.transform.localScale = arrowGameObj.transform.localScale;
            clonArrow.GetComponent<ArrowController>().isTranduil = true;
        }
    }
    /// <summary>
    /// Equips hat id: clears the mode flags, removes any light helm and shows only that hat's
    /// marker, then sets sprite, tag and mode for the id's group.
    /// </summary>
    public void ChooseHat(int id)
    {
        SoundPlay("SoundClick");
        isRambo = false;
        isRobinGood = false;
        if (currentLightHelm != null) { Destroy(currentLightHelm); }
        for (int i = 0; i < imagePadlogHats.Length; i++)
        {
            imagePadlogHats[i].SetActive(false);
        }
        imagePadlogHats[id].SetActive(true);
        // Hat 0 is a separate LightHelm object spawned at the hat position, while the worn sprite
        // is cleared and the hat untagged.
        if (id == 0)
        {
            Hat.GetComponent<SpriteRenderer>().sprite = null;
            currentLightHelm = Instantiate(lightHelm, Hat.transform.position, Quaternion.identity);
            currentLightHelm.GetComponent<SpriteRenderer>().sprite = hatsOnPlayer[id];
            currentLightHelm.tag = "LightHelm";
            Hat.tag = "Untagged";
            isTranduil = false;
            Save();
        }
        else if (id == 1 || id == 6 || id == 7 || id == 9)
        {
            Hat.GetComponent<SpriteRenderer>().sprite = hatsOnPlayer[id];
            Hat.tag = "FullHelm";
            isTranduil = false;
        }
        else if (id == 2 || id == 3)
        {
            isTranduil = true;
            Hat.tag = "Head";
            if (archery.GetComponentInChildren<ArrowController>() != null)
            {
                archery.GetComponentInChildren<ArrowController>().Destr();
            }
            ChooseArrow(numArrow);
            Hat.GetComponent<SpriteRenderer>().sprite = hatsOnPlayer[id];
        }
        else if (id == 4 || id == 5 || id == 8)
        {
            isRambo = true;
            Hat.GetComponent<SpriteRenderer>().sprite = hatsOnPlayer[id];
            Hat.tag = "Untagged";
            isTranduil = false;
        }
    }
    /// <summary>
    /// Writes money, the selected arrow, the first-hat count and every arrow count; hat unlocks are
    /// only read, never written, here. It also disables emptied arrow buttons and refreshes their
    /// labels.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("numArrow", numArrow);
        PlayerPrefs.SetInt("firstHat", countFirstHat);
        for (int i = 0; i < countArrows.Length; i++)
        {
            PlayerPrefs.SetInt("countArrows" + i.ToString(), countArrows[i]);
            if (countArrows[i] == 0 && i != 0)
            {
                arrowsButtons[i].interactable = false;
            }
            textArrowCount[i].text = countArrows[i].ToString();
        }
    }

    /// <summary>
    /// Each frame: checks for defeat, refreshes labels, fires a pending shot and applies swipe
    /// input.
    /// </summary>
    void Update()
    {
        if (hpArchery <= 0)
        {
            Lose();
        }

        textCountKills.text = "kill: " + countKills.ToString();
        textMoneyInPause.text = money.ToString();
        loseScores.text = money.ToString();
        if (isRobinGood) btnSwipe.SetActive(true);
        textMoney.text = money.ToString();
        UpdateInventory();
        // Reads the quaternion z, not an angle in degrees; z is clamped to -0.25..0.35 below, so
        // this stays within -2.5..3.5.
        currentRotation = Bow.transform.rotation.z * 10;
        if (isFly)
        {
            FlyArrow();
            isFly = false;
        }
        // While a swipe is active, its deltas move the hand along x and tilt the bow.
        if (SimpleSwipe.Instance.isOn)
        {
            // Moves by sumDx/10000 each frame: sumDx -500 shifts the hand 0.05 units left in world
            // space.
            handArcher.transform.position = new Vector3(handArcher.transform.position.x + (SimpleSwipe.Instance.sumDx / 10000), handArcher.transform.position.y, handArcher.transform.position.z);
            // Local x at or beyond 0.138 snaps to the before-strike point and at or below -0.12 to
            // the after-strike point, so the pull stays between those two spots.
            if (handArcher.transform.localPosition.x >= 0.138f)
            {
                handArcher.transform.position = transformBeforeStrike.transform.position;
            }
            else if (handArcher.transform.localPosition.x <= -0.12f)
            {
                handArcher.transform.position = transformAfterStrike.transform.position;
            }

            // Tilt is changed by writing quaternion z directly with w held at 1; sumDy 1000 lowers
            // z by 0.1.
            Bow.transform.rotation = new Quaternion(Bow.transform.rotation.x, Bow.transform.rotation.y, Bow.transform.rotation.z - SimpleSwipe.Instance.sumDy / 10000, 1f);
            // z is clamped to 0.35 at the top and -0.25 at the bottom.
            if (Bow.transform.rotation.z >= 0.35f)
            {
                Bow.transform.rotation = new Quaternion(Bow.transform.rotation.x, Bow.transform.rotation.y, 0.35f, 1f);
            }
            else if (Bow.transform.rotation.z <= -0.25f)
            {
                Bow.transform.rotation = new Quaternion(Bow.transform.rotation.x, Bow.transform.rotation.y, -0.25f, 1f);
            }
        }
    }
}
