/*
 * Runner controller: reads swipes and keys to jump or slide, moves right each physics step, and
 * tracks grounding. It also counts stars and broken obstacles toward the on-screen level goal.
 * Static isAlive and controlsEnabled are shared with enemies, stars and the game manager. Bonus
 * mode raises speed by 3 and changes sliding. Die plays a knife effect, records the death in saved
 * stats, shows an interstitial every fourth death and then calls GameManager.KillPlayer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Read by Shield when it is created, to set its lifetime in seconds.
    /// </summary>
    public static float invinsiblePeriod = 6f;
    /// <summary>
    /// Static, so it outlives this object and is read by Enemy and Star; Die sets it false.
    /// </summary>
    public static bool isAlive = true;


    private Animator anim;
    private Rigidbody2D rb2d;
    private AudioManager audioManager;
    private Transform groundCheck;
    private Text starText;
    private Text brokenObstaclesText;
    private PlayerStats stats;
    private GameManager gameManager;
    private GameObject shield;
    public GameObject bonusImage;
    public Transform bonusImageTransform;
    private GoogleMobileAdsDemoScript adsScript;
    private LevelGenerator levelGenerator;

    public GameObject knifeObj;
    public float speed = 5f;
    public float jumpSpeed = 250f;
    public bool invincible = false;
    public bool bonusMode = false;

    public GameObject shieldPrefab;
    public GameObject knifePrefab;

    private int jumpHash = Animator.StringToHash("jump");
    private int slideHash = Animator.StringToHash("slide");

    private GameObject menuBtn;

    public static bool controlsEnabled = false;
    public int starCount = 0;
    public int brokenObstaclesCount = 0;
    public bool isJump;
    public bool isBonusSlide = false;


    [SerializeField]
    private LayerMask whatIsGround;
    public bool isGrounded;

    public float minSwipeDistX = 0;
    /// <summary>
    /// Minimum vertical travel, in screen pixels, before a touch counts as a swipe.
    /// </summary>
    public float minSwipeDistY = 5;
    private Vector2 startPos;


    private PlayerShadow playerShadow;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();
        groundCheck = transform.Find("GroundCheck");
        audioManager = FindObjectOfType<AudioManager>();
        gameManager = FindObjectOfType<GameManager>();
        adsScript = FindObjectOfType<GoogleMobileAdsDemoScript>();

        menuBtn = GameObject.Find("MenuButton");

        // The scene object knife1 is the template cloned on death; it is hidden here and made
        // visible again in Die before copying.
        knifePrefab = GameObject.Find("knife1");
        knifePrefab.GetComponent<SpriteRenderer>().enabled = false;

        bonusImageTransform = GameObject.Find("BonusImageTransform").transform;


        stats = FileManager.GetPlayerStatsFromFile();

        // Condition 1 is a star goal of scoreToWin + level + level/2 with integer division, e.g.
        // level 5 gives scoreToWin + 5 + 2. The text is looked up only under this condition, and
        // AddStar touches it only under the same check.
        if (stats.passingLevelCondition == 1)
        {
            starText = GameObject.Find("StarText").GetComponent<Text>();
            starText.text = starCount + " / " + ((LevelGenerator.scoreToWin + stats.currentLevel) + Mathf.Floor(stats.currentLevel / 2)).ToString();
        }

        // Condition 3 is a broken-obstacle goal of level/2 + 1, with the integer division done
        // before RoundToInt, so level 5 gives 3.
        if (stats.passingLevelCondition == 3)
        {
            brokenObstaclesText = GameObject.Find("BrokenObstaclesText").GetComponent<Text>();
            brokenObstaclesText.text = brokenObstaclesCount + " / " + (Mathf.RoundToInt(stats.currentLevel / 2) + 1).ToString();
        }


        levelGenerator = GameObject.Find("LevelGenerator").GetComponent<LevelGenerator>();



        playerShadow = GameObject.Find("PlayerShadow").GetComponent<PlayerShadow>();
    }


    // Update is called once per frame
    void Update()
    {
        if (controlsEnabled)
        {
            if (Input.touchCount > 0)
            {
                // Only the first touch is tracked; its start position is kept from Began until
                // Ended.
                Touch touch = Input.touches[0];

                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        startPos = touch.position;
                        break;

                    case TouchPhase.Ended:

                        // Only the vertical component counts, so a horizontal drag never triggers
                        // an action.
                        float swipeDist = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;

                        if (swipeDist > minSwipeDistY)
                        {
                            float swipeValue = Mathf.Sign(touch.position.y - startPos.y);

                            // A swipe is rejected only when it starts in the top-right corner,
                            // that is, right of 90% of the width and above 80% of the height.
                            if (startPos.x < 0.9 * Screen.width || startPos.y < 0.8 * Screen.height)
                            {
                                if (swipeValue > 0) // up swipe
                                {
                                    Jump();
                                }
                                else if (swipeValue < 0) // down swipe
                                {
                                    Duck();
                                }
                            }

                        }

                        break;
                }

            }


            if (Input.GetKeyDown(KeyCode.Space))
            {
                Jump();
            }

            if (Input.GetKeyDown(KeyCode.LeftControl))
            {
                Duck();
            }
        }



        // Reloaded from the file every frame so AddStar works from the latest saved level and
        // condition.
        stats = FileManager.GetPlayerStatsFromFile();

    }




    private void FixedUpdate()
    {

        // Grounding is recomputed from false each physics step, so the animator stays false when
        // nothing overlaps.
        isGrounded = false;
        anim.SetBool("isGrounded", isGrounded);

        // Uses a circle of radius 0.5 at the GroundCheck child, limited to whatIsGround layers;
        // the player's own collider is skipped.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(groundCheck.position, 0.5f, whatIsGround);

        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].gameObject != gameObject)
                isGrounded = true;

            anim.SetBool("isGrounded", isGrounded);

        }

        // Forward motion is a direct transform move rather than a velocity, so only vertical
        // motion comes from the Rigidbody2D.
        transform.Translate(speed * Time.deltaTime, 0, 0);

        // The isAlive guard makes a fall below -10 kill only once.
        if (transform.position.y < -10f && isAlive)
        {
            Die();
        }

    }

    public void AddStar()
    {
        starCount++;

        if (stats.passingLevelCondition == 1)
        {
            starText.gameObject.GetComponent<Text>().text = starCount + " / " + ((LevelGenerator.scoreToWin + stats.currentLevel) + Mathf.Floor(stats.currentLevel / 2)).ToString();
            levelGenerator.CollectStars();
        }

    }

    public void AddBrokenObstacles()
    {
        brokenObstaclesCount++;

        if (stats.passingLevelCondition == 3)
        {
            brokenObstaclesText.gameObject.GetComponent<Text>().text = brokenObstaclesCount + " / " + (Mathf.RoundToInt(stats.currentLevel / 2) + 1).ToString();

            levelGenerator.CollectBrokenObstacles();
        }

    }


    public void HidePlayer()
    {
        anim.SetTrigger(Animator.StringToHash("hide"));
    }

    private void Jump()
    {
        // isJump blocks a second jump until the 0.5 second reset below, even if the player is
        // grounded again sooner.
        if (isGrounded && !isJump)
        {
            isJump = true;

            if (!bonusMode)
            {
                anim.SetTrigger(jumpHash);
            }

            rb2d.AddForce(Vector2.up * jumpSpeed, ForceMode2D.Impulse);

            audioManager.Play("jump");
            
        }

        // Started on every call, including refused jumps, so each press schedules another reset.
        StartCoroutine(SetIsJumpCondition());
    }

    public IEnumerator SetIsJumpCondition()
    {
        yield return new WaitForSeconds(.5f);
        isJump = false;
    }


    private void Duck()
    {
        // In bonus mode a slide switches to the speed-run animation and blocks further slides for
        // one second.
        if (isGrounded && !isBonusSlide) {
            anim.SetTrigger(slideHash);
            audioManager.Play("duck");

            if (bonusMode)
            {
                Debug.Log(bonusMode);

                isBonusSlide = true;

                anim.SetTrigger(Animator.StringToHash("speed_run"));

                StartCoroutine(SetIsBonusSlideCondition());

            }
            
        }
        // Applied on every duck, grounded or not, so a down swipe in the air pulls the player
        // down.
        rb2d.AddForce(Vector2.down * jumpSpeed, ForceMode2D.Impulse);
    }

    public IEnumerator SetIsBonusSlideCondition()
    {
        yield return new WaitForSeconds(1f);
        isBonusSlide = false;
    }


    public void SpeedRun()
    {
        bonusMode = true;

        anim.SetTrigger(Animator.StringToHash("speed_run"));

        // Balanced by FromSpeedToNormalRun, which subtracts the same 3: a speed of 5 becomes 8,
        // then 5 again.
        speed += 3;

        Instantiate(bonusImage, bonusImageTransform);

        Instantiate(gameManager.bonusEffect, transform);
    }

    public void FromSpeedToNormalRun()
    {
        bonusMode = false;

        anim.SetTrigger(Animator.StringToHash("run"));

        speed -= 3;

        Destroy(FindObjectOfType<BonusTime>());
    }

    public IEnumerator BonusTime()
    {
        // The zero wait only defers the reset until the coroutine resumes.
        yield return new WaitForSeconds(0);

        FromSpeedToNormalRun();

        DisableInvincible();
    }

    IEnumerator WaitSecAndDestroyKnife()
    {
        yield return new WaitForSeconds(.7f);

        Destroy(knifeObj.gameObject);
    }

    public void Die()
    {
        // Statics are cleared first so input, enemies and stars stop acting on the player during
        // the death sequence.
        isAlive = false;
        controlsEnabled = false;

        knifePrefab.GetComponent<SpriteRenderer>().enabled = true;

        // The clone is parented to the player so it follows the body until it is destroyed 0.7
        // seconds later.
        knifeObj = Instantiate(knifePrefab, new Vector3(transform.position.x,transform.position.y, transform.position.z), transform.rotation);
        knifeObj.transform.SetParent(transform);


        audioManager.Play("knife");
        anim.SetTrigger(Animator.StringToHash("death"));

        HideBonusImage();


        // Saved before the reload below, so the ad check reads the incremented deathCount.
        stats.isSceneLoading = false;
        stats.deathCount++;
        FileManager.SavePlayerStats(stats);

        StartCoroutine(WaitSecAndDestroyKnife());




        stats = FileManager.GetPlayerStatsFromFile();

        // Every fourth death shows the interstitial, resets the count and requests the next one;
        // the stats are saved either way.
        if(stats.deathCount >= 4)
        {
            adsScript.ShowInterstitial();
            stats.deathCount = 0;
            adsScript.RequestInterstitial();

            Debug.Log("AD");
        }
        
        FileManager.SavePlayerStats(stats);

        gameManager.KillPlayer();
    }

    public void HideBonusImage()
    {
        if (FindObjectOfType<BonusTime>())
        {
            Destroy(FindObjectOfType<BonusTime>());
        }
    }


    public void EnableInvincible()
    {
        invincible = true;
    }

    public void DisableInvincible()
    {
        invincible = false;
    }

    public bool isInvincible()
    {
        return invincible;
    }


    /// <summary>
    /// Uses the default ForceMode2D.Force, unlike the impulses used for jumping and ducking.
    /// </summary>
    public void AddForce(Vector2 force)
    {
        rb2d.AddForce(force);
    }


    public void SetRunShadow()
    {
        playerShadow.RunSize();
    }

    public void SetSlideShadow()
    {
        playerShadow.SlideSize();
    }

    public void SetJumpShadow()
    {
        playerShadow.JumpSize();
    }

    public void SetSpeedRunShadow()
    {
        playerShadow.SpeedRunSize();
    }

}
