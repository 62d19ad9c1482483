/*
 * Runs one ball of a cricket batting game as a queue of Projectile segments, which FixedUpdate
 * walks through by moving this object to the active segment's position until that segment reports
 * completed. The next-ball coroutine, or startGame, calls startBowlingImproved to reset the
 * per-ball flags and place the fielders and pitch marker. startBowling must then run to queue the
 * bowled path and restart the clock. A mouse release calls startHitting, which grades the timing
 * against this delivery's window row and swaps the queue for a boundary, run or catch path,
 * setting limitIndex and currentRuns. FixedUpdate then fires the fielder reaction at the limit,
 * scores the ball when the queue empties, and either schedules the next ball or opens the
 * game-over window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallEnhanced : MonoBehaviour
{
    /// <summary>
    /// Queue of path segments for the current ball, where index 0 is the active one and FixedUpdate
    /// removes it once completed. Every builder below clears the queue before adding, so a new path
    /// replaces whatever remained of the old one.
    /// </summary>
    List<Projectile> projectileList = new List<Projectile>();
    Projectile projectile;
    Projectile projectile2;
    /// <summary>
    /// The segment being played. It must be reassigned to projectileList[0] whenever the list is
    /// rebuilt, because FixedUpdate reads completion and position from this reference, not from the
    /// list.
    /// </summary>
    Projectile projectileHolder;
    /// <summary>
    /// Set by startBowling and test and never cleared in this class, so after the first delivery
    /// travelTime keeps stepping on every physics step.
    /// </summary>
    bool bowlingStarted;
    /// <summary>
    /// Chooses what happens as the ball travels. -1 means no shot connected, so FixedUpdate checks
    /// for bowled or missed. -2, set for boundaries, turns off every check. Values 0 to 6 index
    /// projectileLimits and pick the reaction in limitFunction.
    /// </summary>
    public int limitIndex=-1;
    bool hitted = false;
    public Batsman batsman;
    /// <summary>
    /// Rises by 0.01 per physics step from zero at release. startHitting compares it with the
    /// timing windows, and it also fills the timing slider.
    /// </summary>
    public float travelTime;
    /// <summary>
    /// Which of the six deliveries is in play, from 0 to 5. It picks the bowled path, shot
    /// animation, timing row, field setting, pitch marker and hit paths, so every switch below
    /// relies on this range.
    /// </summary>
    public int deliveryIndex;
    public Animator batsmanAnimator;
    public Bowler bowler;
    /// <summary>
    /// fielder is animated for catches, fielder2 for singles and fielder3 for twos. fielder4 to
    /// fielder6 only fill the remaining slots.
    /// </summary>
    public Fielder fielder;
    public Fielder fielder2;
    public Fielder fielder3;
    public Fielder fielder4;
    public Fielder fielder5;
    public Fielder fielder6;
    /// <summary>
    /// One guard shared by the catch and both grab reactions and reset for each ball, so only the
    /// first reaction on a ball plays.
    /// </summary>
    public bool catchOutAnimationPlayed;
    /// <summary>
    /// World x thresholds indexed by limitIndex 0 to 6, so the array needs at least seven entries.
    /// A reaction fires once the ball's x falls to or below its entry.
    /// </summary>
    public float[] projectileLimits;
    public ScoreController scoreController;
    /// <summary>
    /// Six field slots. For each delivery, initializeFielders gives three of them to fielder,
    /// fielder2 and fielder3 and the other three to fielder4, fielder5 and fielder6.
    /// </summary>
    public Vector3 fielder_pos_1;
    public Vector3 fielder_pos_2;
    public Vector3 fielder_pos_3;
    public Vector3 fielder_pos_4;
    public Vector3 fielder_pos_5;
    public Vector3 fielder_pos_6;
    /// <summary>
    /// Y rotations paired with fielder_pos_1 to fielder_pos_6 by position, so six entries are
    /// needed.
    /// </summary>
    public float[] fielder_y_angles;
    public Stump stumps;
    /// <summary>
    /// Keeps the bowled sequence to one run per ball, because the x test that triggers it stays
    /// true on every later step.
    /// </summary>
    public bool stumpCollapsed = false;
    /// <summary>
    /// Timing rows indexed by deliveryIndex in the order Start adds them. Six rows are needed to
    /// cover deliveries 0 to 5.
    /// </summary>
    public List<BallTimings> ballTimingList = new List<BallTimings>();
    public GameTimeEvents gameEvents;
    /// <summary>
    /// Marker placed on the bounce point before release and hidden when the bowled path is queued.
    /// </summary>
    public GameObject pitchSpot;
    /// <summary>
    /// While true, taps are ignored. Each accepted tap sets it, and so does startGame.
    /// startBowlingImproved clears it for a new ball, which allows one shot per delivery.
    /// </summary>
    public bool shotSelected;
    public bool missed;
    /// <summary>
    /// Set by a bowled or caught ball. When that ball's path runs out, FixedUpdate opens game over
    /// instead of bowling again.
    /// </summary>
    public bool gameEnded;
    public GameObject playButton;
    public Slider timerBatting;
    public GameObject gameOver;
    public Image timerMeterBg;
    public Sprite[] timerMeterSprites;
    public Animator stumpsAnimator;
    public Text earlyLateText;
    public AudioSource bgAudioSource;
    public AudioSource eventAudioSource;
    public AudioClip[] eventSounds;
    /// <summary>
    /// Lets ballGrabbedFunction run limitFunction only once per ball.
    /// </summary>
    public bool ballGrabbed;
    /// <summary>
    /// Runs the current ball will score. It is reset to 0 for each ball, set by the hit builders,
    /// and read by incrementScore and playApplause.
    /// </summary>
    public int currentRuns;
    public bool promoVideoHitted;
    public FireWorksNew fireWorks;
    public Pluckcard pluckCard;

    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 30;
        // Each row holds the window boundaries startHitting checks. All rows share the same values
        // except squareCut, whose values are each 0.1 higher.
        BallTimings straightDrive = new BallTimings(1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f);
        BallTimings coverDrive = new BallTimings(1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f);
        BallTimings pullShot = new BallTimings(1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f);
        BallTimings squareCut = new BallTimings(1.1f, 1.15f, 1.2f, 1.25f, 1.3f, 1.35f, 1.4f);
        BallTimings hook = new BallTimings(1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f);
        BallTimings shot6 = new BallTimings(1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f);


        // Order matters because the list index must equal deliveryIndex: row 3 serves delivery 3
        // and row 4 serves delivery 4.
        ballTimingList.Add(straightDrive);
        ballTimingList.Add(coverDrive);
        ballTimingList.Add(pullShot);
        ballTimingList.Add(squareCut);
        ballTimingList.Add(hook);
        ballTimingList.Add(shot6);
    }

    // Update is called once per frame
    void Update()
    {
        // Releasing the left mouse button is the batting input. startHitting ignores it unless the
        // shot is still open.
        if(Input.GetMouseButtonUp(0))
        {
            startHitting();
        }
    }

    private void FixedUpdate()
    {
        // The clock only advances once bowling has started, but rotateBall runs on every step
        // regardless.
        if(bowlingStarted)
        {
            if (projectileList.Count >0)
            {
                // While the active segment runs, the ball follows it. Once the segment completes,
                // the else branch advances the queue.
                if (!projectileHolder.completed && !hitted)
                {
                    // The segment supplies a local position, but the limit tests below compare
                    // world x.
                    transform.localPosition = projectileHolder.findInstantaneousPosition();
                    print("Projectile "+transform.localPosition+"   "+travelTime+"     "+limitIndex);
                    // This branch serves hit paths that end at a fielder. For a catch with
                    // limitIndex 3, the first step at or below projectileLimits[3] runs
                    // limitFunction once through ballGrabbedFunction and then hides the ball after
                    // a delay. Singles, limitIndex 1 and 4, skip the hiding so the ball stays
                    // visible.
                    if (limitIndex> -1)
                    {
                        if (transform.position.x <= projectileLimits[limitIndex])
                        {
                            ballGrabbedFunction();
                            if(limitIndex!=4 && limitIndex!=1)
                            fadeActiveBall(false);
                        }
                    }
                    else if(limitIndex == -1)
                    {
                        // No shot connected. Past x 16, deliveries 0, 2 and 5 hit the stumps,
                        // which counts the ball here and ends the game.
                        if (transform.position.x >= 16)
                        {
                            if ((deliveryIndex == 0 || deliveryIndex == 2 || deliveryIndex == 5) && !stumpCollapsed)
                            {
                                stumpCollapsed = true;
                                stumpsAnimator.SetInteger("bowled",1);
                                gameEvents.displayEvent("out");
                                playSound(2);
                                gameEnded = true;
                                scoreController.incrementNumberOfBalls();
                            }
                        }
                        // Past x 17, deliveries 1, 3 and 4 pass the stumps and only show a miss.
                        // They score 0 when the path ends because currentRuns is still 0.
                        if (transform.position.x >= 17)
                        {
                            if ((deliveryIndex == 1 || deliveryIndex == 3 || deliveryIndex == 4) && !missed)
                            {   
                                gameEvents.displayEvent("miss");
                                missed = true;
                            }
                        }
                    }
                }
                else
                {
                    // Drops the finished segment, and the next one, if any, becomes active. After
                    // the last segment the list stays empty, so this branch runs once per ball.
                    projectileList.RemoveAt(0);
                    if (projectileList.Count > 0)
                    {
                        projectileHolder = projectileList[0];
                    }
                    else if(!gameEnded)
                    {
                        // Last segment of a ball that did not end the game. It hides the trail and
                        // ball, counts the ball, adds currentRuns and queues the next delivery.
                        // For example, a two from hitTwo adds 2 here once its second segment
                        // completes, not when the fielder grabs the ball.
                        GetComponent<TrailRenderer>().enabled = false;
                        StartCoroutine(startBowlingAfterOneSecond());
                        scoreController.incrementNumberOfBalls();
                        incrementScore();
                        GetComponent<Renderer>().enabled = false;
                        print("################### ballGrabbedFunction ############## 2");
                    }
                    else
                    {
                        // The game ended on this ball, by bowled or caught, so once its path
                        // finishes the music stops and the game-over window follows one second
                        // later.
                        bgAudioSource.Stop();
                        StartCoroutine(enablePlayButton());
                    }
                }
                
            }

            // The clock advances a fixed 0.01 rather than the real elapsed time, so timing windows
            // are counted in physics steps: 100 steps make 1.0.
            travelTime += 0.01f;
        }
        rotateBall();
    }

    public void gameOverWindow()
    {
        gameOver.SetActive(true);
    }

    /// <summary>
    /// Waits one second, shows the game-over panel, then notifies the score controller. FixedUpdate
    /// starts it once an ended game's path runs out.
    /// </summary>
    public IEnumerator enablePlayButton()
    {
        yield return new WaitForSeconds(1f);
        gameOverWindow();
        scoreController.gameOverFunction();
    }

    /// <summary>
    /// Waits two seconds, then picks a delivery from 0 to 5, since Random.Range with int bounds
    /// excludes 6. The local variable hides the field, and startBowlingImproved stores the value.
    /// </summary>
    public IEnumerator startBowlingAfterOneSecond()
    {
        yield return new WaitForSeconds(2f);
        int deliveryIndex = UnityEngine.Random.Range(0, 6);
        startBowlingImproved(deliveryIndex);
    }

    /// <summary>
    /// Starts a new game by resetting the stumps animation and score, hiding the play button and
    /// queuing the first ball. shotSelected is set true so taps during the two-second wait are
    /// ignored until startBowlingImproved reopens input.
    /// </summary>
    public void startGame()
    {
        stumpsAnimator.SetInteger("bowled",0);
        gameEnded = false;
        playButton.SetActive(false);
        scoreController.resetScore();
        StartCoroutine(startBowlingAfterOneSecond());
        shotSelected = true;
        bgAudioSource.Play();
    }

    IEnumerator shotSelectedCoroutine()
    {
        yield return new WaitForSeconds(0.2f);
        shotSelected = false;
    }

    /// <summary>
    /// Resets every per-ball flag, arranges the field and pitch marker for deliveryIndexLocal, and
    /// starts the bowler's animation. It does not queue the ball's path. startBowling does that and
    /// must run afterwards, because it reads the deliveryIndex stored here.
    /// </summary>
    public void startBowlingImproved(int deliveryIndexLocal)
    {
        limitIndex = -1;
        catchOutAnimationPlayed = false;
        stumpCollapsed = false;
        missed = false;
        ballGrabbed = false;
        currentRuns = 0;
        ballActiveFunction(true);
        deliveryIndex = deliveryIndexLocal;
        initializeFielders(deliveryIndex);
        initializePitchingPosition();
        shotSelected = false;
        bowler.startBowlingAnimation();
        // The slider starts near zero and is later set to the tap time by startHitting.
        timerBatting.value = 0.05f;
        // Meter background per delivery: sprite 2 for delivery 5, sprite 1 for delivery 3, and
        // sprite 0 for the rest, so timerMeterSprites needs three entries.
        if (deliveryIndex == 5)
        {
            timerMeterBg.sprite = timerMeterSprites[2];
        }
        else if (deliveryIndex == 0 || deliveryIndex == 1 || deliveryIndex == 2 || deliveryIndex == 4)
        {
            timerMeterBg.sprite = timerMeterSprites[0];
        }
        else
        {
            timerMeterBg.sprite = timerMeterSprites[1];
        }
        // Hides the previous ball's timing label until startHitting sets a new one.
        earlyLateText.gameObject.SetActive(false);
        promoVideoHitted = false;
    }


    /// <summary>
    /// Plays delivery 3's four path without a bowled ball and resets the clock. It uses whatever
    /// field and flags are already set.
    /// </summary>
    public void test()
    {
        bowlingStarted = true;
        hitFour(3);
        hitted = false;
        travelTime = 0;
    }
    /// <summary>
    /// Makes the ball visible, queues the two-segment bowled path for deliveryIndex, and restarts
    /// travelTime at zero, the reference every shot timing is measured from. Deliveries 0 and 2
    /// share the same path.
    /// </summary>
    public void startBowling()
    {
        GetComponent<Renderer>().enabled = true;
        bowlingStarted = true;
        if(deliveryIndex==0)
        {
            bowlingStraightDrive();
            
        }
        else if (deliveryIndex==1)
        {
            bowlingCoverDrive();
        }
        else if (deliveryIndex == 2)
        {
            bowlingStraightDrive();
        }
        else if (deliveryIndex == 3)
        {
            bowlingSquareCut();
        }
        else if (deliveryIndex == 4)
        {
            bowlingPullShot();
        }
        else if (deliveryIndex == 5)
        {
            bowlingFlick();
        }

        hitted = false;
        travelTime = 0;
        batsmanAnimator.SetTrigger("BatLift");
    }
    /// <summary>
    /// Grades one tap per ball by where travelTime falls among the row's windows, checked in order.
    /// Before timeOne is early, which changes nothing so the ball keeps its bowled path. The next
    /// windows give one, two, four, six and a catch, and anything later is late. For delivery 5 the
    /// second and third windows give four and six, and the rest are late. Each hit method replaces
    /// the queue, so the ball leaves the bat at once.
    /// </summary>
    public void startHitting()
    {
        print("startHitting "+travelTime+"  "+shotSelected.ToString());
        if(!shotSelected)
        {
            shotSelected = true;
            if (deliveryIndex == 0)
            {
                batsmanAnimator.SetTrigger("StraightDrive");
            }
            else if (deliveryIndex == 1)
            {
                batsmanAnimator.SetTrigger("CoverDrive");
            }
            else if (deliveryIndex == 2)
            {
                batsmanAnimator.SetTrigger("OnDrive");
            }
            else if (deliveryIndex == 3)
            {
                batsmanAnimator.SetTrigger("SquareCut");
            }
            else if (deliveryIndex == 4)
            {
                batsmanAnimator.SetTrigger("PullShot");
            }
            else if (deliveryIndex == 5)
            {
                batsmanAnimator.SetTrigger("FlickShot");
            }

            // For example, if the row's timeThree is 1.1 and timeFour is 1.15, a tap at travelTime
            // 1.12, 112 steps after release, lands in the fourth branch and plays a four for
            // delivery 0.
            if (travelTime < ballTimingList[deliveryIndex].timeOne)
            {
                earlyLateText.text = "Early";
                earlyLateText.gameObject.SetActive(true);
            }
            else if (travelTime >= ballTimingList[deliveryIndex].timeOne && travelTime < ballTimingList[deliveryIndex].timeTwo)
            {
                if (deliveryIndex == 5)
                {
                    earlyLateText.text = "Good";
                    earlyLateText.gameObject.SetActive(true);
                    // For delivery 5 the four path is built here. hitOne below has no case for 5,
                    // so this path stays.
                    hitFour(deliveryIndex);
                    // Invoke calls by method name, so renaming invokeFour stops the banner. The
                    // banner appears after one second, and hitFour schedules applause at 1.5
                    // seconds.
                    Invoke("invokeFour", 1f);
                    
                    playSound(0);
                }
                else
                {
                    playSound(0);
                    earlyLateText.text = "Moderate";
                }
                earlyLateText.gameObject.SetActive(true);
                hitOne(deliveryIndex);
            }
            else if (travelTime >= ballTimingList[deliveryIndex].timeTwo && travelTime < ballTimingList[deliveryIndex].timeThree)
            {
                if (deliveryIndex == 5)
                {
                    earlyLateText.text = "Excellent";
                    earlyLateText.gameObject.SetActive(true);
                    // For delivery 5 the six path is built here. hitTwo below has no case for 5,
                    // so it is kept.
                    hitSix(deliveryIndex);
                    Invoke("invokeSix",1f);
                    playSound(0);
                }
                else
                {
                    playSound(0);
                    earlyLateText.text = "Average";
                }
                earlyLateText.gameObject.SetActive(true);
                hitTwo(deliveryIndex);
            }
            else if (travelTime >= ballTimingList[deliveryIndex].timeThree && travelTime < ballTimingList[deliveryIndex].timeFour)
            {
                if (deliveryIndex == 5)
                {
                    earlyLateText.text = "Late";
                    earlyLateText.gameObject.SetActive(true);
                }
                else
                {
                    earlyLateText.text = "Good";
                    earlyLateText.gameObject.SetActive(true);
                    hitFour(deliveryIndex);
                    Invoke("invokeFour", 1f);
                    playSound(0);
                }
            }
            else if (travelTime >= ballTimingList[deliveryIndex].timeFour && travelTime < ballTimingList[deliveryIndex].timeFive)
            {
                if (deliveryIndex == 5)
                {
                    earlyLateText.text = "Late";
                    earlyLateText.gameObject.SetActive(true);
                }
                else
                {
                    earlyLateText.text = "Excellent";
                    earlyLateText.gameObject.SetActive(true);
                    hitSix(deliveryIndex);
                    Invoke("invokeSix", 1f);
                    playSound(0);
                }
            }
            else if (travelTime >= ballTimingList[deliveryIndex].timeFive && travelTime < ballTimingList[deliveryIndex].timeSix)
            {
                if (deliveryIndex == 5)
                {
                    earlyLateText.text = "Late";
                }
                else
                {
                    playSound(0);
                    earlyLateText.text = "oops!";
                }
                earlyLateText.gameObject.SetActive(true);
                // A catch: catchOut queues the catch path and sets gameEnded.
                catchOut(deliveryIndex);
            }
            else
            {
                // Past every window nothing changes. The ball keeps its bowled path, so
                // FixedUpdate can still register bowled or missed.
                earlyLateText.text = "Late";
                earlyLateText.gameObject.SetActive(true);
            }

            // The slider shows the tap time, capped at 1.7.
            if (travelTime < 1.7f)
            {
                timerBatting.value = travelTime;
            }
            else
            {
                timerBatting.value = 1.7f;
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke from startHitting, so the name must stay in step with that
    /// string.
    /// </summary>
    public void invokeSix()
    {
        gameEvents.displayEvent("six");
    }

    public void invokeFour()
    {
        gameEvents.displayEvent("four");
    }

    /// <summary>
    /// The bowled paths share one pattern. The first segment runs from height 1.5 at x 0 to the
    /// bounce point, and the second continues from there, both on this delivery's z. The bounce
    /// point must match where initializePitchingPosition put the marker, and the marker is hidden
    /// as the path is queued.
    /// </summary>
    public void bowlingFlick()
    {
        projectileList.Clear();
        projectileList.Add(new Projectile(new Vector3(0, 1.5f, -11.65f), new Vector3(14.028f, 0.038f, -11.65f), 0f, 1f));
        projectileList.Add(new Projectile(new Vector3(14.028f, 0.038f, -11.65f), 0.15707964f, 0, 9f, 1f));

        

        projectileHolder = projectileList[0];
        pitchSpot.SetActive(false);
    }
    public void bowlingStraightDrive()
    {
        projectileList.Clear();
        projectileList.Add(new Projectile(new Vector3(0, 1.5f, -11.57f), new Vector3(14.028f, 0.038f, -11.57f), 0f, 1f));
        projectileList.Add(new Projectile(new Vector3(14.028f, 0.038f, -11.57f), 0.15707964f, 0, 9f, 1f));

        

        projectileHolder = projectileList[0];
        pitchSpot.SetActive(false);
    }

    public void bowlingCoverDrive()
    {
        projectileList.Clear();
        projectileList.Add(new Projectile(new Vector3(0, 1.5f, -11.47f), new Vector3(14.028f, 0.038f, -11.47f), 0f, 1f));

        
        projectileList.Add(new Projectile(new Vector3(14.028f, 0.038f, -11.47f), 0.15707964f, 0, 9f, 1f));



        projectileHolder = projectileList[0];
        pitchSpot.SetActive(false);
    }
    /// <summary>
    /// The pull and cut deliveries bounce shorter, at x 12.028, and their second segments pass a
    /// larger second argument than the full-length deliveries.
    /// </summary>
    public void bowlingPullShot()
    {
        projectileList.Clear();
        projectileList.Add(new Projectile(new Vector3(0, 1.5f, -11.6f), new Vector3(12.028f, 0.038f, -11.6f), 0f, 1f));
        projectileList.Add(new Projectile(new Vector3(12.028f, 0.038f, -11.6f), 0.20943952f, 0, 9f, 1f));

        

        projectileHolder = projectileList[0];
        pitchSpot.SetActive(false);
    }

    public void bowlingSquareCut()
    {
        projectileList.Clear();
        projectileList.Add(new Projectile(new Vector3(0, 1.5f, -11.4f), new Vector3(12.028f, 0.038f, -11.4f), 0f, 1f));

        
        projectileList.Add(new Projectile(new Vector3(12.028f, 0.038f, -11.4f), 0.20943952f, 0, 9f, 1f));



        projectileHolder = projectileList[0];
        pitchSpot.SetActive(false);
    }

    /// <summary>
    /// Replaces the path with a single segment starting near the bat, with the third argument
    /// differing per delivery. limitIndex -2 turns off fielder and stump checks, so the ball flies
    /// until the segment completes and the six is scored there.
    /// </summary>
    public void hitSix(int deliveryIndex)
    {
        projectileList.Clear();

        switch (deliveryIndex)
        {
            case 0:
                projectileList.Add(new Projectile(new Vector3(14.92f,0.33f,-11.57f), 0.2617994f, Mathf.PI, 70, 0.25f));
                limitIndex = -2;
                break;
            case 1:
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.47f), 0.2617994f, 2.8797932f, 70, 0.25f));
                limitIndex = -2;
                break;
            case 2:
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.57f), 0.2617994f, 3.4906585f, 70, 0.25f));
                limitIndex = -2;
                break;
            case 3:
                projectileList.Add(new Projectile(new Vector3(16f, 0.9f, -11.4f), 0.2617994f, 2.0943952f, 70, 0.25f));
                limitIndex = -2;
                break;
            case 4:
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.775f, -11.6f), 0.2617994f, 3.8397243f, 70, 0.25f));
                limitIndex = -2;
                break;
            case 5:
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.57f), 0.2617994f, 5.2359877f, 70, 0.25f));
                limitIndex = -2;
                break;
        }        
        
        GetComponent<TrailRenderer>().enabled = true;

        
        projectileHolder = projectileList[0];

        // playApplause reads this value 1.5 seconds later to choose the six card, so it must be
        // set before the Invoke fires.
        currentRuns = 6;

        Invoke("playApplause",1.5f);
    }

    /// <summary>
    /// A four is a short first segment followed by two or three more, each starting at ground
    /// height 0.038 at points spaced along a line. limitIndex -2 means no fielder stops the ball,
    /// and the four is scored when the last segment completes.
    /// </summary>
    public void hitFour(int deliveryIndex)
    {
        projectileList.Clear();

        switch (deliveryIndex)
        {
            case 0:
                projectileList.Add(new Projectile(new Vector3(14.95f, 0.25f, -11.57f), 0f, 3.0892327f, 5f, 3f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(10f, 0.038f, -11.3f), 0.0872664619f, 3.0892327f, 15f, 1f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(-5f, 0.038f, -10.5f), 0.0872664619f, 3.0892327f, 15f, 1f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(-20f, 0.038f, -9.7f), 0.0872664619f, 3.0892327f, 15f, 1f, 0.038f));
                limitIndex = -2;
                break;
            case 1:
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.47f), 0f, 2.8797932f, 5f, 3f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(10.1f, 0.038f, -10.2f), 0.0872664619f, 2.8797932f, 15f, 1f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(-4.4f, 0.038f, -6.3f), 0.0872664619f, 2.8797932f, 15f, 1f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(-18.9f, 0.038f, -2.4f), 0.0872664619f, 2.8797932f, 15f, 1f, 0.038f));
                limitIndex = -2;
                break;
            case 2:
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.57f), 0f, 3.577925f, 5f, 3f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(10.4f, 0.038f, -13.7f), 0.0872664619f, 3.577925f, 15f, 1f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(-3.2f, 0.038f, -20f), 0.0872664619f, 3.577925f, 15f, 1f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(-16.8f, 0.038f, -26.3f), 0.0872664619f, 3.577925f, 15f, 1f, 0.038f));
                limitIndex = -2;
                break;
            case 3:
                projectileList.Add(new Projectile(new Vector3(15.5f, 0.8f, -11.4f), 0f, 2.0943952f, 10f, 3f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(10.5f, 0.038f, -2.7f), 0.0872664619f, 2.0943952f, 15f, 1f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(3f, 0.038f, 10.3f), 0.0872664619f, 2.0943952f, 15f, 1f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(-4.5f, 0.038f, 23.3f), 0.0872664619f, 2.0943952f, 5f, 1f, 0.038f));
                limitIndex = -2;
                break;
            case 4:
                projectileList.Add(new Projectile(new Vector3(15.5f, 0.8f, -11.6f), 0f, 4.363323f, 10f, 3f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(12.1f, 0.038f, -21f), 0.0872664619f, 4.363323f, 15f, 1f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(7f, 0.038f, -35.1f), 0.0872664619f, 4.363323f, 15f, 1f, 0.038f));
                limitIndex = -2;
                break;
            case 5:
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.57f), 0f, 5.4105206f, 5f, 3f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(18.13394f, 0.038f, -15.40022f), 0.0872664619f, 5.4105206f, 15f, 1f, 0.038f));
                projectileList.Add(new Projectile(new Vector3(27.77575f, 0.038f, -26.89089f), 0.0872664619f, 5.4105206f, 15f, 1f, 0.038f));
                limitIndex = -2;
                break;
        }

        GetComponent<TrailRenderer>().enabled = true;


        projectileHolder = projectileList[0];

        currentRuns = 4;

        Invoke("playApplause",1.5f);
    }

    /// <summary>
    /// Replaces the path with a single lofted segment, and limitIndex picks the catch threshold: 3
    /// for deliveries 0, 2 and 4, 0 for delivery 1, and 6 for delivery 3. limitFunction treats all
    /// three indices as catches. gameEnded is set now, so the ball is not bowled again once the
    /// path ends.
    /// </summary>
    public void catchOut(int deliveryIndex)
    {
        switch (deliveryIndex)
        {
            case 0:
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.57f), 0.43633232f, 3.4906585f, 12, 0.5f, 0.038f));
                

                limitIndex = 3;

                projectileHolder = projectileList[0];
                gameEnded = true;
                break;
            case 1:
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.47f), 0.6981317f, 2.7052603f, 8f, 0.5f, 0.038f));


                limitIndex = 0;

                projectileHolder = projectileList[0];
                gameEnded = true;
                break;
            case 2:
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.57f), 0.43633232f, 3.4906585f, 12, 0.5f, 0.038f));
                

                limitIndex = 3;

                projectileHolder = projectileList[0];
                gameEnded = true;
                break;
            case 3:
                print("&&&&&&&&&&&&&&&&&&&&&& catch out 3");
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(14.6f, 0.6f, -11.4f), 0.6981317f, 2.687807f, 8, 0.5f, 0.038f));
                

                limitIndex = 6;

                projectileHolder = projectileList[0];
                gameEnded = true;
                break;
            case 4: 
                print("&&&&&&&&&&&&&&&&&&&&&& catch out 4");
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.57f), 0.43633232f, 3.4906585f, 12, 0.5f, 0.038f));
                

                limitIndex = 3;

                projectileHolder = projectileList[0];
                gameEnded = true;
                break;

        }
    }

    /// <summary>
    /// Builds a two-segment path into fielder3's reaction. limitIndex 5 and 2 both run
    /// ballGrabAnimation2 and differ only in which projectileLimits entry triggers it. The 2 runs
    /// are added when the last segment completes, not at the grab.
    /// </summary>
    public void hitTwo(int deliveryIndex)
    {
        switch (deliveryIndex)
        {
            case 0:
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.57f), 0.0f, 3.3161256f, 10, 2, 0.038f));
                projectileList.Add(new Projectile(new Vector3(5.1f, 0.33f, -13.3f), 0.0f, 3.3161256f, 10, 2, 0.038f));

                limitIndex = 5;

                projectileHolder = projectileList[0];

                currentRuns = 2;
                break;
            case 1:
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.47f), 0.0f, 2.6179938f, 5, 2, 0.038f));
                projectileList.Add(new Projectile(new Vector3(10.6f, 0.038f, -9f), 0.0872664619f, 2.6179938f, 15,1, 0.038f));
                

                limitIndex = 2;

                projectileHolder = projectileList[0];

                currentRuns = 2;
                break;
            case 2:
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.57f), 0.0f, 3.3161256f, 10, 2, 0.038f));
                projectileList.Add(new Projectile(new Vector3(5.1f, 0.33f, -13.3f), 0.0f, 3.3161256f, 10, 2, 0.038f));

                limitIndex = 5;

                projectileHolder = projectileList[0];

                currentRuns = 2;
                break;
            case 3:
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(15.2f, 0.7f,-11.47f), 0, 2.6179938f, 10, 2, 0.038f));
                projectileList.Add(new Projectile(new Vector3(6.5f, 0.038f, -6.5f), 0.05235988f, 2.6179938f, 10, 2, 0.038f));

                limitIndex = 2;

                projectileHolder = projectileList[0];

                currentRuns = 2;
                break;
            case 4:
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(15.2f, 0.7f, -11.6f), 0.0f, 3.3161256f, 10, 2, 0.038f));
                projectileList.Add(new Projectile(new Vector3(5.1f, 0.33f, -13.3f), 0.0f, 3.3161256f, 10, 2, 0.038f));

                limitIndex = 2;
                projectileHolder = projectileList[0];

                currentRuns = 2;
                break;

        }
    }
    

    /// <summary>
    /// A single uses the same pattern. limitIndex 4 and 1 both run fielder2's ballGrabAnimation,
    /// and FixedUpdate skips hiding the ball for these two indices.
    /// </summary>
    public void hitOne(int deliveryIndex)
    {
        switch (deliveryIndex)
        {
            case 0:
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.57f), 0.0f, 3.8397243f, 10, 1, 0.038f));

                limitIndex = 4;

                projectileHolder = projectileList[0];

                currentRuns = 1;
                break;
            case 1:
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.47f), 0, 2.268928f, 8.5f, 1, 0.038f));
                

                limitIndex = 1;

                projectileHolder = projectileList[0];
                currentRuns = 1;
                break;
            case 2:
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.33f, -11.57f), 0.0f, 3.8397243f, 10, 1, 0.038f));

                limitIndex = 4;

                projectileHolder = projectileList[0];

                currentRuns = 1;
                break;
            case 3:
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(14.7f, 0.6f, -11.4f), 0, 2.268928f, 4, 2, 0.038f));
                projectileList.Add(new Projectile(new Vector3(12.1f, 0.0f, -8.3f), 0.08726646f, 2.268928f, 4.5f, 2, 0.038f));

                limitIndex = 1;

                projectileHolder = projectileList[0];

                currentRuns = 1;
                break;
            case 4:
                projectileList.Clear();
                projectileList.Add(new Projectile(new Vector3(14.92f, 0.6f, -11.57f), 0.0f, 3.8397243f, 5, 2, 0.038f));
                projectileList.Add(new Projectile(new Vector3(11.1f, 0.0f, -14.8f), 0.08726646f, 3.8397243f, 5.2f, 2, 0.038f));

                limitIndex = 4;
                projectileHolder = projectileList[0];

                currentRuns = 1;
                break;

        }
    }

    /// <summary>
    /// Runs once per ball because of the shared flag. It always animates fielder, wherever
    /// initializeFielders placed it, shows the out event and plays sound 2.
    /// </summary>
    public void catchOutAnimation()
    {
        if(!catchOutAnimationPlayed)
        {
            ballActiveFunction(false);
            fielder.startCatchingAnimation();
            catchOutAnimationPlayed = true;
            gameEvents.displayEvent("out");
            playSound(2);
        }
    }

    /// <summary>
    /// Only shows the event and the grab. The runs themselves are added later by incrementScore
    /// when the path ends.
    /// </summary>
    public void ballGrabAnimation()
    {
        if (!catchOutAnimationPlayed)
        {
            fielder2.startGrabAnimation();
            catchOutAnimationPlayed = true;
            gameEvents.displayEvent("one");
        }
    }

    public void ballGrabAnimation2()
    {
        if (!catchOutAnimationPlayed)
        {
            fielder3.startGrabAnimation();
            catchOutAnimationPlayed = true;
            gameEvents.displayEvent("two");
        }
    }

    /// <summary>
    /// Maps limitIndex to a reaction: 0, 3 and 6 are catches, 1 and 4 singles, 2 and 5 twos.
    /// Catches count the ball here because gameEnded keeps FixedUpdate's end-of-path branch from
    /// counting it. FixedUpdate only calls this with limitIndex above -1, so -1 and -2 never reach
    /// the switch.
    /// </summary>
    public void limitFunction()
    {
        switch(limitIndex)
        {
            case 0:
                catchOutAnimation();
                scoreController.incrementNumberOfBalls();
                playSound(2);
                break;
            case 1:
                ballGrabAnimation();
                break;
            case 2:
                ballGrabAnimation2();
                break;
            case 3:
                catchOutAnimation();
                scoreController.incrementNumberOfBalls();
                playSound(2);
                break;
            case 4:
                ballGrabAnimation();
                break;
            case 5:
                ballGrabAnimation2();
                break;
            case 6:
                catchOutAnimation();
                scoreController.incrementNumberOfBalls();
                playSound(2);
                break;

        }
    }
    /// <summary>
    /// Marks the active segment done, so the next FixedUpdate advances the queue. It requires a
    /// path to have been queued so that projectileHolder is set.
    /// </summary>
    public void stopProjectile()
    {
        projectileHolder.completed = true;
    }

    /// <summary>
    /// Puts fielder4, fielder5 and fielder6 on the trio of slots initializeFielders left free for
    /// the same setting. That is slots 4 to 6 for settings 0, 2, 4 and 5, and slots 1 to 3 for
    /// settings 1 and 3, so all six slots hold one fielder each.
    /// </summary>
    public void initializeAdditionalFielders(int fieldSetting)
    {
        // x and z stay zero and only y is rewritten before each assignment, so each fielder's
        // world rotation is a pure turn to its slot's angle.
        Vector3 eulerPos = Vector3.zero;
        switch (fieldSetting)
        {
            case 0:
                fielder4.transform.localPosition = fielder_pos_4;
                eulerPos.y = fielder_y_angles[3];
                fielder4.transform.eulerAngles = eulerPos;
                fielder5.transform.localPosition = fielder_pos_5;
                eulerPos.y = fielder_y_angles[4];
                fielder5.transform.eulerAngles = eulerPos;
                fielder6.transform.localPosition = fielder_pos_6;
                eulerPos.y = fielder_y_angles[5];
                fielder6.transform.eulerAngles = eulerPos;
                break;

            case 1:
                fielder4.transform.localPosition = fielder_pos_1;
                eulerPos.y = fielder_y_angles[0];
                fielder4.transform.eulerAngles = eulerPos;
                fielder5.transform.localPosition = fielder_pos_2;
                eulerPos.y = fielder_y_angles[1];
                fielder5.transform.eulerAngles = eulerPos;
                fielder6.transform.localPosition = fielder_pos_3;
                eulerPos.y = fielder_y_angles[2];
                fielder6.transform.eulerAngles = eulerPos;
                break;

            case 2:
                fielder4.transform.localPosition = fielder_pos_4;
                eulerPos.y = fielder_y_angles[3];
                fielder4.transform.eulerAngles = eulerPos;
                fielder5.transform.localPosition = fielder_pos_5;
                eulerPos.y = fielder_y_angles[4];
                fielder5.transform.eulerAngles = eulerPos;
                fielder6.transform.localPosition = fielder_pos_6;
                eulerPos.y = fielder_y_angles[5];
                fielder6.transform.eulerAngles = eulerPos;
                break;

            case 3:
                fielder4.transform.localPosition = fielder_pos_1;
                eulerPos.y = fielder_y_angles[0];
                fielder4.transform.eulerAngles = eulerPos;
                fielder5.transform.localPosition = fielder_pos_2;
                eulerPos.y = fielder_y_angles[1];
                fielder5.transform.eulerAngles = eulerPos;
                fielder6.transform.localPosition = fielder_pos_3;
                eulerPos.y = fielder_y_angles[2];
                fielder6.transform.eulerAngles = eulerPos;
                break;

            case 4:
                fielder4.transform.localPosition = fielder_pos_4;
                eulerPos.y = fielder_y_angles[3];
                fielder4.transform.eulerAngles = eulerPos;
                fielder5.transform.localPosition = fielder_pos_5;
                eulerPos.y = fielder_y_angles[4];
                fielder5.transform.eulerAngles = eulerPos;
                fielder6.transform.localPosition = fielder_pos_6;
                eulerPos.y = fielder_y_angles[5];
                fielder6.transform.eulerAngles = eulerPos;
                break; 

            case 5:
                fielder4.transform.localPosition = fielder_pos_4;
                eulerPos.y = fielder_y_angles[3];
                fielder4.transform.eulerAngles = eulerPos;
                fielder5.transform.localPosition = fielder_pos_5;
                eulerPos.y = fielder_y_angles[4];
                fielder5.transform.eulerAngles = eulerPos;
                fielder6.transform.localPosition = fielder_pos_6;
                eulerPos.y = fielder_y_angles[5];
                fielder6.transform.eulerAngles = eulerPos;
                break;
        }
    }

    /// <summary>
    /// fielder, fielder2 and fielder3 are the ones the catch and grab reactions animate, so this
    /// slot choice decides where those reactions happen. For example, setting 3 puts them on slots
    /// 4, 5 and 6 with fielder_y_angles[3] to [5], and the other three fielders then take slots 1
    /// to 3. A setting outside 0 to 5 moves no fielder here.
    /// </summary>
    public void initializeFielders(int fieldSetting)
    {
        Vector3 eulerPos = Vector3.zero;
        switch (fieldSetting)
        {
            case 0:
                fielder.transform.localPosition = fielder_pos_1;
                eulerPos.y = fielder_y_angles[0];
                fielder.transform.eulerAngles = eulerPos;
                fielder2.transform.localPosition = fielder_pos_2;
                eulerPos.y = fielder_y_angles[1];
                fielder2.transform.eulerAngles = eulerPos;
                fielder3.transform.localPosition = fielder_pos_3;
                eulerPos.y = fielder_y_angles[2];
                fielder3.transform.eulerAngles = eulerPos;
                break;

            case 1:
                fielder.transform.localPosition = fielder_pos_4;
                eulerPos.y = fielder_y_angles[3];
                fielder.transform.eulerAngles = eulerPos;
                fielder2.transform.localPosition = fielder_pos_5;
                eulerPos.y = fielder_y_angles[4];
                fielder2.transform.eulerAngles = eulerPos;
                fielder3.transform.localPosition = fielder_pos_6;
                eulerPos.y = fielder_y_angles[5];
                fielder3.transform.eulerAngles = eulerPos;
                break;

            case 2:
                fielder.transform.localPosition = fielder_pos_1;
                eulerPos.y = fielder_y_angles[0];
                fielder.transform.eulerAngles = eulerPos;
                fielder2.transform.localPosition = fielder_pos_2;
                eulerPos.y = fielder_y_angles[1];
                fielder2.transform.eulerAngles = eulerPos;
                fielder3.transform.localPosition = fielder_pos_3;
                eulerPos.y = fielder_y_angles[2];
                fielder3.transform.eulerAngles = eulerPos;
                break;

            case 3:
                fielder.transform.localPosition = fielder_pos_4;
                eulerPos.y = fielder_y_angles[3];
                fielder.transform.eulerAngles = eulerPos;
                fielder2.transform.localPosition = fielder_pos_5;
                eulerPos.y = fielder_y_angles[4];
                fielder2.transform.eulerAngles = eulerPos;
                fielder3.transform.localPosition = fielder_pos_6;
                eulerPos.y = fielder_y_angles[5];
                fielder3.transform.eulerAngles = eulerPos;
                break;

            case 4:
                fielder.transform.localPosition = fielder_pos_1;
                eulerPos.y = fielder_y_angles[0];
                fielder.transform.eulerAngles = eulerPos;
                fielder2.transform.localPosition = fielder_pos_2;
                eulerPos.y = fielder_y_angles[1];
                fielder2.transform.eulerAngles = eulerPos;
                fielder3.transform.localPosition = fielder_pos_3;
                eulerPos.y = fielder_y_angles[2];
                fielder3.transform.eulerAngles = eulerPos;
                break;

            case 5:
                fielder.transform.localPosition = fielder_pos_1;
                eulerPos.y = fielder_y_angles[0];
                fielder.transform.eulerAngles = eulerPos;
                fielder2.transform.localPosition = fielder_pos_2;
                eulerPos.y = fielder_y_angles[1];
                fielder2.transform.eulerAngles = eulerPos;
                fielder3.transform.localPosition = fielder_pos_3;
                eulerPos.y = fielder_y_angles[2];
                fielder3.transform.eulerAngles = eulerPos;
                break;
        }
        initializeAdditionalFielders(fieldSetting);
    }

    /// <summary>
    /// Reads the field deliveryIndex, so it must run after that is stored. These points equal the
    /// end of the first segment in each bowling method and must be changed together with them.
    /// </summary>
    public void initializePitchingPosition()
    {
        switch(deliveryIndex)
        {
            case 0:
                pitchSpot.transform.localPosition = new Vector3(14.028f, 0.038f, -11.57f);
                break;
            case 1:
                pitchSpot.transform.localPosition = new Vector3(14.028f, 0.038f, -11.47f);                
                break;
            case 2:
                pitchSpot.transform.localPosition = new Vector3(14.028f, 0.038f, -11.57f);
                break;
            case 3:
                pitchSpot.transform.localPosition = new Vector3(12.028f, 0.038f, -11.4f);
                break;
            case 4:
                pitchSpot.transform.localPosition = new Vector3(12.028f, 0.038f, -11.6f);
                break;
            case 5:
                pitchSpot.transform.localPosition = new Vector3(14.028f, 0.038f, -11.65f);
                break;
                
        }
        pitchSpot.SetActive(true);
    }

    public void ballActiveFunction(bool active)
    {
    }

    /// <summary>
    /// Index 0 plays on connecting shots, 1 in playApplause and 2 on wickets, so eventSounds needs
    /// at least three clips. One source is reused, so a new sound cuts off the one playing.
    /// </summary>
    public void playSound(int index)
    {
        eventAudioSource.clip = eventSounds[index];
        eventAudioSource.Play();
    }

    /// <summary>
    /// Invoked by name 1.5 seconds after a boundary. Any currentRuns other than 4 shows the six
    /// card, so it relies on currentRuns still holding the boundary's value when it fires.
    /// </summary>
    public void playApplause()
    {
        playSound(1);
        fireWorks.emmitFireWorks();
        if (currentRuns == 4)
        {
            pluckCard.popPluckCard("four");
        }
        else
        {
            pluckCard.popPluckCard("six");
        }
    }

    /// <summary>
    /// FixedUpdate calls this on every step past the limit, and the flag lets only the first call
    /// through.
    /// </summary>
    public void ballGrabbedFunction()
    {
        if(!ballGrabbed)
        {
            ballGrabbed = true;
            limitFunction();
        }
    }

    /// <summary>
    /// Adds the ball's runs and records them, then bumps the four or six tally. Any other value,
    /// including 0 for a miss or early tap, reaches only the first two calls.
    /// </summary>
    public void incrementScore()
    {
        print("############## incrementScore "+currentRuns);
        scoreController.incrementScore(currentRuns);
        scoreController.insertPreviousBallsRuns(currentRuns);

        switch (currentRuns)
        {
            case 4:
                scoreController.incrementNumberOfFours();
                break;
            case 6:
                scoreController.incrementNumberOfSixes();
                break;
        }
    }

    public void fadeActiveBall(bool fade)
    {
        StartCoroutine(fadeActiveBallCoroutine(fade));
    }

    /// <summary>
    /// Waits 0.5 seconds for even deliveries and 1 second for odd ones, then sets the renderer's
    /// enabled state to fade, so false hides the ball. Each call starts its own coroutine.
    /// </summary>
    IEnumerator fadeActiveBallCoroutine(bool fade)
    {
        float timing;
        if (deliveryIndex % 2 == 0)
        {
            timing = 0.5f;
        }
        else
        {
            timing = 1f;
        }
        yield return new WaitForSeconds(timing);
        GetComponent<Renderer>().enabled = fade;
    }

    IEnumerator fadeAfterSomeTime()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<Renderer>().enabled = true;
    }

    /// <summary>
    /// Spins the ball one degree about its own x and z axes per call, and FixedUpdate calls it
    /// every physics step.
    /// </summary>
    public void rotateBall()
    {
        transform.Rotate(1, 0, 1, Space.Self);
    }

}
