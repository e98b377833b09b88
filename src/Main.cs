/*
 * Runs a direction-matching game on a two-faced cube: the center shows a color, and the player
 * must tap, swipe or press the arrow or WASD key toward the side painted the same color before the
 * timer runs out. startPlay or playAgain moves the camera, Update waits for that animation to end,
 * and startSec then counts down and makes the first flip. Each correct input flips the cube
 * through rightFlip or rightFlipBackwards, which repaint the material set that the next input is
 * judged against, restart the timer and show particles. A wrong input or an expired timer runs
 * loseGame, which ranks the score, writes the tables to PlayerPrefs and shows the game-over view.
 */
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine;

public class Main : MonoBehaviour {

//variables
    public float timeToFade;
    public float timeToFade2;
    /// <summary>
    /// Selects the palette, 1 to 8, used for every repaint and for the per-palette best score; it
    /// is static so buttonColChange can read it. Any other value leaves the materials unchanged on
    /// a flip and skips the per-palette score update.
    /// </summary>
    public static int arrayInt = 1;

    /// <summary>
    /// Wraps one palette's colors so that Unity can serialize arrays of palettes and show them in
    /// the inspector, which it does not do for nested arrays. betterRandomizeColors reads indices 0
    /// to 3 of an entry, so each entry needs at least four colors; with the default empty array,
    /// any index throws.
    /// </summary>
    [System.Serializable]
    public class MultiDimensionalColor {
        public Color[] colArray = new Color[0];
        public Color this[int index] {
            get { return colArray[index]; }
            set { colArray[index] = value; }
        }
        public int Length {
            get { return colArray.Length; }
        }
        public long LongLength {
            get { return colArray.LongLength; }
        }
    }

    /// <summary>
    /// Shuffle reorders these arrays in place on every repaint and only entry 0 is read afterwards,
    /// so the shuffled order carries over to the next flip.
    /// </summary>
    public MultiDimensionalColor[] startColArray;
    public MultiDimensionalColor[] pastelColArray;
    public MultiDimensionalColor[] earthColArray;
    public MultiDimensionalColor[] vibrantColArray;
    public MultiDimensionalColor[] neonColArray;
    public MultiDimensionalColor[] compColArray;
    public MultiDimensionalColor[] tetradicColArray;
    public MultiDimensionalColor[] jewelColArray;
    /// <summary>
    /// TextMesh that shows the best score of the palette in use, written at game over.
    /// </summary>
    public GameObject CurColSetHiScore;
    /// <summary>
    /// Best score per palette, in the same order as the palette arrays (arrayInt 1 to 8); stored
    /// under the hi* keys by save.
    /// </summary>
    public int hiStartColSet;
    public int hiPastelColSet;
    public int hiEarthColSet;
    public int hiVibrantColSet;
    public int hiNeonColSet;
    public int hiCompColSet;
    public int hiTetradicColSet;
    public int hiJewelColSet;

    /// <summary>
    /// Each side has two material sets: set 1 is painted when isFlipped becomes true and set 2 when
    /// it becomes false, so one set can be repainted while the other keeps its colors. The Main
    /// materials take the color of the target side.
    /// </summary>
    public Material MainMat1;
    public Material MainMat2;
    public Material AboveMat1;
    public Material AboveMat2;
    public Material BottomMat1;
    public Material BottomMat2;
    public Material RightMat1;
    public Material RightMat2;
    public Material LeftMat1;
    public Material LeftMat2;

    private static System.Random _random = new System.Random();
    /// <summary>
    /// Target direction for set 1 (judged while isFlipped is true) and for set 2 (judged while it
    /// is false): 1 up, 2 right, 3 down, 4 left, meaning the side whose color equals the center's.
    /// </summary>
    private int boxNum1;
    private int boxNum2;
    /// <summary>
    /// Scratch value from UnityEngine.Random, redrawn before each branch choice in
    /// betterRandomizeColors.
    /// </summary>
    private float random;
    private Animation anim;
    private Animation cameraAnim;
    /// <summary>
    /// True while material set 1 is the one judged; each flip and loseGame toggles it.
    /// </summary>
    public bool isFlipped;
    public AudioClip flip;
    private timer timer;
    public float seconds;
    public float secs2;
    /// <summary>
    /// Set by startPlay or playAgain so that Update starts the countdown only after the camera
    /// animation has finished.
    /// </summary>
    private bool startSecond;
    public GameObject cam;
    private AudioSource source;
    private AudioSource mainSource;
    public GameObject readyGoText;
    public GameObject partEmit1;
    public GameObject partEmit2;
    public GameObject partEmit3;
    public GameObject partEmit4;
    /// <summary>
    /// Blocks startPlay and playAgain from running again until loseGame clears it.
    /// </summary>
    private bool startedPlay;
    private int countdownStage = 1;
    /// <summary>
    /// Lets the GO stage run; cleared once GO has shown, and set again only after the first flip's
    /// secs2 wait.
    /// </summary>
    private bool isGo = true;
    public Color black;
    public GameObject mainSource2;
    /// <summary>
    /// Update judges input and checks the timer only while this is true; startSec sets it and
    /// loseGame clears it.
    /// </summary>
    public bool inPlay;
    public GameObject textTimer;
    /// <summary>
    /// Top five scores, highest first; checkForNewHiScores shifts lower entries down when it
    /// inserts a score.
    /// </summary>
    public int hi1;
    public int hi2;
    public int hi3;
    public int hi4;
    public int hi5;
    public GameObject hiScoreAtGameOver;
    /// <summary>
    /// Horizontal band, 40% to 60% of the screen width, where taps count as up or down rather than
    /// left or right.
    /// </summary>
    public float maxx;
    public float minx;
    /// <summary>
    /// 0 on frames where no touch began, otherwise 1 up, 2 right, 3 down, 4 left.
    /// </summary>
    private int touchDirection;
    private Vector2 touchPosition;
    private Touch touch;
    /// <summary>
    /// 0 while unmuted and 1 while muted; muteMusic reads it to choose the next state.
    /// </summary>
    private int muted;
    /// <summary>
    /// True only on a frame where a touch began, so that a touch matching no target counts as a
    /// miss.
    /// </summary>
    private bool beganTouch;



    /// <summary>
    /// Scores load first, so the tables are filled before any game can end. The second material set
    /// starts black.
    /// </summary>
    void Start () {
        load();
        anim = GetComponent<Animation>();
        cameraAnim = cam.GetComponent<Animation>();
        timer = textTimer.GetComponent<timer>();
        source = GetComponent<AudioSource>();
        mainSource = Camera.main.GetComponent<AudioSource>();
        AboveMat2.color = black;
        RightMat2.color = black;
        LeftMat2.color = black;
        BottomMat2.color = black;
        MainMat2.color = black;
        // Integer division runs before the multiply: a width of 1005 gives 1005/10 = 100, so maxx
        // is 600 and minx is 400.
        maxx = Screen.width / 10 * 6;
        minx = Screen.width / 10 * 4;

    }

    void Update() {
        // The first touch is cached on every frame that has one, so touch and touchPosition keep
        // their last values after fingers lift.
        if(Input.touchCount > 0){
            touch = Input.GetTouch(0);
        }
        if (Input.touchCount > 0) {
            touchPosition = touch.position;
        }
        // Waits for the camera move started by startPlay or playAgain; clearing startSecond keeps
        // the countdown from starting again on each later frame.
        if (startSecond){
            if (!cameraAnim.isPlaying){
                StartCoroutine("startSec");
                startSecond = false;
            }
        }
        if (inPlay) {

            // Starts only once per expiry, because loseGame clears inPlay before its first yield.
            if(timer.time <= 0){
                StartCoroutine("loseGame");
            }

            // Any frame without a new touch resets touchDirection to 0, so a touch counts only on the
            // frame it begins.
            if (Input.touchCount > 0 && touch.phase == TouchPhase.Began) {
                beganTouch = true;
                // Top half inside the middle band is up (1), and bottom half inside it is down
                // (3); anywhere else splits at the screen center into right (2) and left (4).
                // Touch y grows upward from the bottom edge.
                if(touchPosition.y > Screen.height/2 && touchPosition.x > minx && touchPosition.x < maxx){
                    touchDirection = 1;
                }else if(touchPosition.y < Screen.height/2 && touchPosition.x > minx && touchPosition.x < maxx){
                    touchDirection = 3;
                }else if (touchPosition.x > Screen.width/2){
                    touchDirection = 2;
                }else if(touchPosition.x < Screen.width/2){
                    touchDirection = 4;
                }
            }else{
                touchDirection = 0;
                beganTouch = false;
            }

            // startSec sets the judged target to a value from 1 to 4 before inPlay becomes true,
            // so a touchDirection of 0 on frames without a touch never matches it. A touch that
            // began but misses the judged target loses.
            if (boxNum1 == touchDirection && isFlipped == true){
                rightFlipBackwards();
            }else if(boxNum2 == touchDirection && isFlipped == false){
                rightFlip();
            }else if (beganTouch == true){
                StartCoroutine("loseGame");
                Debug.Log("ran");
            }

            // Each key follows the same rule: W/Up is 1, D/Right 2, S/Down 3 and A/Left 4, and a
            // key that does not match the judged target loses.
            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow)){
                if (boxNum1 == 1 && isFlipped == true){
                    rightFlipBackwards();
                } else if (boxNum2 == 1 && isFlipped == false){
                    rightFlip();
                } else{
                   StartCoroutine("loseGame");
                }
            }


            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (boxNum1 == 4 && isFlipped == true){
                    rightFlipBackwards();
                } else if (boxNum2 == 4 && isFlipped == false){
                    rightFlip();
                }else{
                    StartCoroutine("loseGame");
                }
            }

            if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (boxNum1 == 3 && isFlipped == true)
                {
                    rightFlipBackwards();
                }
                else if (boxNum2 == 3 && isFlipped == false)
                {
                    rightFlip();
                }
                else{
                    StartCoroutine("loseGame");
                }
            }

            if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (boxNum1 == 2 && isFlipped == true)
                {
                    rightFlipBackwards();
                }
                else if (boxNum2 == 2 && isFlipped == false)
                {
                    rightFlip();
                }
                else{
                    StartCoroutine("loseGame");
                }
            }
        }
    }

    /// <summary>
    /// Starts a run from the menu: fades the menu music out, clears the text, plays the camera move
    /// and sets startSecond so that Update launches the countdown after the move. The score resets
    /// here, before the countdown.
    /// </summary>
    public void startPlay(){
        if (!startedPlay){
            StartCoroutine("fadeOut");
            readyGoText.GetComponent<TextMesh>().text = string.Format("");
            cameraAnim.Play("moveUp");
            startSecond = true;
            startedPlay = true;
            timer.score = 0;
            colorSwap.atMain = false;
        }
    }

    /// <summary>
    /// Same sequence as startPlay but from the game-over view, with its own camera animation and
    /// clearing colorSwap.atGameOver instead of atMain.
    /// </summary>
    public void playAgain() {
        if (!startedPlay){
            StartCoroutine("fadeOut");
            readyGoText.GetComponent<TextMesh>().text = string.Format("");
            cameraAnim.Play("playAgain");
            startSecond = true;
            startedPlay = true;
            timer.score = 0;
            colorSwap.atGameOver = false;
        }
    }

    /// <summary>
    /// Plays the camera's return to the menu and sets the colorSwap flags for the menu; startedPlay
    /// was already cleared by loseGame.
    /// </summary>
    public void backToMenuAfterLoss(){
        cameraAnim.Play("toMenuAfterLose");
        colorSwap.atMain = true;
        colorSwap.atGameOver = false;
    }

    /// <summary>
    /// Handles a correct input while set 1 is judged: rotates back, makes set 2 the judged set and
    /// repaints it with a new target from the current palette, then restarts the timer and shows
    /// particles.
    /// </summary>
    void rightFlipBackwards() {
        touchDirection = 0;
        anim.Play("rotateBackwards");
        isFlipped = false;
        if(arrayInt == 1){
            betterRandomizeColors(2, startColArray);
        }else if(arrayInt == 2){  
            betterRandomizeColors(2, pastelColArray);
        }else if (arrayInt == 3){
            betterRandomizeColors(2, earthColArray);
        }else if(arrayInt == 4){
            betterRandomizeColors(2, vibrantColArray);
        }else if (arrayInt == 5){
            betterRandomizeColors(2, neonColArray);
        }else if (arrayInt == 6){
            betterRandomizeColors(2, compColArray);
        }else if (arrayInt == 7){
            betterRandomizeColors(2, tetradicColArray);
        }else if (arrayInt == 8){
            betterRandomizeColors(2, jewelColArray);
        }

        timer.restartTimer();
        StartCoroutine("particle");
    }

    /// <summary>
    /// Handles a correct input while set 2 is judged, the same way: rotates forward, makes set 1
    /// judged and repaints it.
    /// </summary>
    void rightFlip() {
        touchDirection = 0;
        anim.Play("rotateAll");
        isFlipped = true;
        if (arrayInt == 1)
        {
            betterRandomizeColors(1, startColArray);
        }
        else if (arrayInt == 2)
        {
            betterRandomizeColors(1, pastelColArray);
        }else if (arrayInt == 3){
            betterRandomizeColors(1, earthColArray);
        }else if(arrayInt == 4){
            betterRandomizeColors(1, vibrantColArray);
        }else if (arrayInt == 5){
            betterRandomizeColors(1, neonColArray);
        }else if (arrayInt == 6){
            betterRandomizeColors(1, compColArray);
        }else if (arrayInt == 7){
            betterRandomizeColors(1, tetradicColArray);
        }else if (arrayInt == 8){
            betterRandomizeColors(1, jewelColArray);
        }
        timer.restartTimer();
        StartCoroutine("particle");
    }

		/// <summary>
		/// Shows the four particle emitters for 0.3 seconds after each correct flip by switching
		/// their GameObjects on and off.
		/// </summary>
		IEnumerator particle(){
		partEmit1.SetActive (true);
		partEmit2.SetActive (true);
		partEmit3.SetActive (true);
		partEmit4.SetActive (true);
		yield return new WaitForSeconds (.3f);
		partEmit1.SetActive (false);
		partEmit2.SetActive (false);
		partEmit3.SetActive (false);
		partEmit4.SetActive (false);
  	}

    /// <summary>
    /// Countdown: "Ready...", then "GO!!!!", then the first flip and play begins. countdownStage records
    /// the stage so later stages are skipped on a new run until loseGame sets it back to 1.
    /// </summary>
    IEnumerator startSec(){
        // seconds is the pause before "Ready..." and between it and "GO!!!!"; secs2 is how long GO
        // stays up, and also the delay after the first flip before isGo is restored.
        yield  return new WaitForSeconds(seconds);
        if (countdownStage == 1)
        {
            readyGoText.GetComponent<TextMesh>().text = string.Format("Ready...");
            // Turns on the game music object at full volume; loseGame fades it out and turns it
            // off again.
            mainSource2.SetActive(true);
            mainSource2.GetComponent<AudioSource>().volume = 1;
            yield return new WaitForSeconds(seconds);
            countdownStage = 2;
        }
        if (countdownStage == 2 && isGo == true)
        {
            readyGoText.GetComponent<TextMesh>().text = string.Format("GO!!!!");
            yield return new WaitForSeconds(secs2);
            countdownStage = 3;
            isGo = false;
        }
        if (countdownStage == 3)
        {
            readyGoText.GetComponent<TextMesh>().text = string.Format("");
            // The first flip repeats the work of rightFlip or rightFlipBackwards without
            // particles: isFlipped picks the direction, and the set that becomes judged is
            // repainted.
            if (inPlay == false)
            {
                countdownStage = 3;
                if (isFlipped == false)
                {
                    anim.Play("rotateAll");
                    isFlipped = true;
                    if (arrayInt == 1)
                    {
                        betterRandomizeColors(1, startColArray);
                    }
                    else if (arrayInt == 2)
                    {
                        betterRandomizeColors(1, pastelColArray);
                    }
                    else if (arrayInt == 3)
                    {
                        betterRandomizeColors(1, earthColArray);
                    }
                    else if (arrayInt == 4)
                    {
                        betterRandomizeColors(1, vibrantColArray);
                    }
                    else if (arrayInt == 5)
                    {
                        betterRandomizeColors(1, neonColArray);
                    }
                    else if (arrayInt == 6)
                    {
                        betterRandomizeColors(1, compColArray);
                    }
                    else if (arrayInt == 7)
                    {
                        betterRandomizeColors(1, tetradicColArray);
                    }
                    else if (arrayInt == 8)
                    {
                        betterRandomizeColors(1, jewelColArray);
                    }
                }
                else
                {
                    anim.Play("rotateBackwards");
                    isFlipped = false;
                    if (arrayInt == 1)
                    {
                        betterRandomizeColors(2, startColArray);
                    }
                    else if (arrayInt == 2)
                    {
                        betterRandomizeColors(2, pastelColArray);
                    }
                    else if (arrayInt == 3)
                    {
                        betterRandomizeColors(2, earthColArray);
                    }
                    else if (arrayInt == 4)
                    {
                        betterRandomizeColors(2, vibrantColArray);
                    }
                    else if (arrayInt == 5)
                    {
                        betterRandomizeColors(2, neonColArray);
                    }
                    else if (arrayInt == 6)
                    {
                        betterRandomizeColors(2, compColArray);
                    }
                    else if (arrayInt == 7)
                    {
                        betterRandomizeColors(2, tetradicColArray);
                    }
                    else if (arrayInt == 8)
                    {
                        betterRandomizeColors(2, jewelColArray);
                    }
                }
                // Play starts only after the target is painted, so Update never judges input
                // against an unset target.
                inPlay = true;
                timer.restartTimer();
                yield return new WaitForSeconds(secs2);
                isGo = true;
                StopCoroutine("startSec");
            }
        }
    }

    /// <summary>
    /// Ends a run. The state changes before the first yield take effect at once, so Update stops
    /// judging input and checking the timer from the next frame.
    /// </summary>
    IEnumerator loseGame() {
        StartCoroutine("fadeOut2");
        touchDirection = 0;
        inPlay = false;
        startedPlay = false;
        timer.endTimer();
        readyGoText.GetComponent<TextMesh>().text = string.Format("Lose...");
        cameraAnim.Play("lose");
        countdownStage = 1;
        // Ranks and saves the score before the hi1 label is written, so the label includes this
        // run when it is the new best.
        checkForNewHiScores();
        hiScoreAtGameOver.GetComponent<TextMesh>().text = string.Format("Hi Score: " + hi1);
        colorSwap.atGameOver = true;
        // After one second the menu music fades back in and the cube turns to its other material
        // set, which is painted black for the game-over view.
        yield return new WaitForSeconds(1);
        StartCoroutine("fadeIn");
        if (isFlipped == false)
        {
            anim.Play("rotateAll");
            isFlipped = true;
            AboveMat1.color = black;
            RightMat1.color = black;
            LeftMat1.color = black;
            BottomMat1.color = black;
            MainMat1.color = black;
        }
        else
        {
            anim.Play("rotateBackwards");
            isFlipped = false;
            AboveMat2.color = black;
            RightMat2.color = black;
            LeftMat2.color = black;
            BottomMat2.color = black;
            MainMat2.color = black;
        }
        yield return new WaitForSeconds(1);
        // The game music object is turned off a second after the flip; startSec turns it back on
        // in the next run.
        mainSource2.SetActive(false);
    }

    /// <summary>
    /// Toggles mute on both the camera's menu music and the game music; muted starts at 0, so the
    /// first call mutes.
    /// </summary>
    public void muteMusic(){
        if(muted == 0){
            mainSource.mute = true;
            mainSource2.GetComponent<AudioSource>().mute = true;
            muted = 1;
        }else{
            mainSource.mute = false;
            mainSource2.GetComponent<AudioSource>().mute = false;
            muted = 0;
        }
    }

    /// <summary>
    /// Raises the camera source volume from 0 to 1 over about timeToFade seconds. Each frame adds
    /// deltaTime/timeToFade to i, so with timeToFade 2 at 60 fps i grows by about 0.0083 and passes
    /// 1 after roughly 120 frames. Mathf.Lerp clamps i above 1, so the last step lands on full
    /// volume.
    /// </summary>
    IEnumerator fadeIn () {
        for (float i = 0f; i <= 1f; ) {
            i += (1f / timeToFade) * Time.deltaTime;
            mainSource.volume = Mathf.Lerp(0f, 1f, i);
            yield return null;
        }
    }

    /// <summary>
    /// Lowers the camera source volume from 1 to 0 over about timeToFade2 seconds, stepping the
    /// same way as fadeIn.
    /// </summary>
    IEnumerator fadeOut () {
        for (float i = 0f; i <= 1f; ) {
            i += (1f / timeToFade2) * Time.deltaTime;
            mainSource.volume = Mathf.Lerp(1f, 0f, i);
            yield return null;
        }
    }

    /// <summary>
    /// Fades the game music from 1 to 0 over about timeToFade seconds, with the same per-frame step
    /// as fadeIn.
    /// </summary>
    IEnumerator fadeOut2()
    {
        for (float i = 0f; i <= 1f; ) {
            i += (1f / timeToFade) * Time.deltaTime;
            mainSource2.GetComponent<AudioSource>().volume = Mathf.Lerp(1f, 0f, i);
            yield return null;
        }
    }


    /// <summary>
    /// Inserts the score into the top five by shifting every lower entry down one place; because
    /// the comparisons are strict, a score equal to an entry goes below it. Example: with 50, 40,
    /// 30, 20, 10 and a score of 35, hi3 becomes 35, 30 and 20 move to hi4 and hi5, and 10 drops
    /// off. The comparisons use the raw score but the stored values are floored, so 40.5 against a
    /// hi2 of 40 goes in as another 40.
    /// </summary>
    void checkForNewHiScores(){
        if(timer.score > hi1){
            hi5 = hi4;
            hi4 = hi3;
            hi3 = hi2;
            hi2 = hi1;
            hi1 = Mathf.FloorToInt(timer.score);
        }else if (timer.score > hi2){
            hi5 = hi4;
            hi4 = hi3;
            hi3 = hi2;
            hi2 = Mathf.FloorToInt(timer.score);
        }else if (timer.score > hi3)
        {
            hi5 = hi4;
            hi4 = hi3;
            hi3 = Mathf.FloorToInt(timer.score);
        }else if (timer.score > hi4){
            hi5 = hi4;
            hi4 = Mathf.FloorToInt(timer.score);
        }else if (timer.score > hi5){
            hi5 = Mathf.FloorToInt(timer.score);
        }
        // Updates only the best score of the palette in use and shows it; an arrayInt outside 1 to
        // 8 matches no case and leaves both unchanged.
        switch(arrayInt) {
            case 1:
                if(timer.score > hiStartColSet){
                    hiStartColSet = Mathf.FloorToInt(timer.score);
                }
                CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + hiStartColSet);
                break;
            case 2:
                if(timer.score > hiPastelColSet){
                    hiPastelColSet = Mathf.FloorToInt(timer.score);
                }
                CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + hiPastelColSet);
                break;
            case 3:
                if (timer.score > hiEarthColSet){
                    hiEarthColSet = Mathf.FloorToInt(timer.score);
                }
                CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + hiEarthColSet);
                break;
            case 4:
                if (timer.score > hiVibrantColSet){
                    hiVibrantColSet = Mathf.FloorToInt(timer.score);
                }
                CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + hiVibrantColSet);
                break;
            case 5:
                if (timer.score > hiNeonColSet){
                    hiNeonColSet = Mathf.FloorToInt(timer.score);
                }
                CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + hiNeonColSet);
                break;
            case 6:
                if (timer.score > hiCompColSet){
                    hiCompColSet = Mathf.FloorToInt(timer.score);
                }
                CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + hiCompColSet);
                break;
            case 7:
                if (timer.score > hiTetradicColSet){
                    hiTetradicColSet = Mathf.FloorToInt(timer.score);
                }
                CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + hiTetradicColSet);
                break;
            case 8:
                if (timer.score > hiJewelColSet){
                    hiJewelColSet = Mathf.FloorToInt(timer.score);
                }
                CurColSetHiScore.GetComponent<TextMesh>().text = string.Format("" + hiJewelColSet);
                break;

        }
        // Both tables are written at every game over, whether or not a value changed.
        save();
    }

    /// <summary>
    /// Repaints material set j (1, or set 2 for any other value) from a random palette entry and
    /// records its target direction in boxNum1 or boxNum2. After Shuffle, entry 0 supplies the
    /// colors: the target side and the center both take the color at the target's own index (up 0,
    /// right 1, down 2, left 3), and the other three colors go to the other sides in one of three
    /// layouts. Each side therefore shows a different color when the entry's four colors differ.
    /// </summary>
    void betterRandomizeColors(int j, MultiDimensionalColor[] myColArray){
        if (Input.GetKey(KeyCode.Keypad1))
        {
            AboveMat1.color = myColArray[0][0];
            MainMat1.color = myColArray[0][0];
            RightMat1.color = myColArray[0][1];
            BottomMat1.color = myColArray[0][2];
            LeftMat1.color = myColArray[0][3];
        }
        // Shuffles the whole palette array in place so that a different entry may sit at index 0;
        // the new order stays for the next call.
        Shuffle(myColArray);
        if (j == 1){
            // Target pick: below .25 is up, .251 to .499 right, .50 to .7499 down, and every other
            // value, including the narrow gaps between these bounds, is left. A second draw picks
            // the layout of the other sides: below .30, between .31 and .6, or otherwise. Example:
            // 0.62 then 0.1 makes down the target, with center and bottom in color 2, right color
            // 0, above color 1 and left color 3.
            random = UnityEngine.Random.value;
            if (random < .25f){
                boxNum1 = 1;
                AboveMat1.color = myColArray[0][0];
                MainMat1.color = myColArray[0][0];
                random = UnityEngine.Random.value;
                if(random < .30f){
                    RightMat1.color = myColArray[0][1];
                    BottomMat1.color = myColArray[0][2];
                    LeftMat1.color = myColArray[0][3];
                }else if(random > .31f && random < .6f){
                    BottomMat1.color = myColArray[0][1];
                    LeftMat1.color = myColArray[0][2];
                    RightMat1.color = myColArray[0][3];
                }else{
                    LeftMat1.color = myColArray[0][1];
                    RightMat1.color = myColArray[0][2];
                    BottomMat1.color = myColArray[0][3];
                }
            }else if (random > .251f && random < .499f){
                boxNum1 = 2;
                RightMat1.color = myColArray[0][1];
                MainMat1.color = myColArray[0][1];
                random = UnityEngine.Random.value;
                if (random < .30f){
                    AboveMat1.color = myColArray[0][0];
                    BottomMat1.color = myColArray[0][2];
                    LeftMat1.color = myColArray[0][3];
                }else if (random > .31f && random < .6f){
                    BottomMat1.color = myColArray[0][0];
                    LeftMat1.color = myColArray[0][2];
                    AboveMat1.color = myColArray[0][3];
                }else{
                    LeftMat1.color = myColArray[0][0];
                    AboveMat1.color = myColArray[0][2];
                    BottomMat1.color = myColArray[0][3];
                }
            }else if (random > .50f && random < .7499f){
                boxNum1 = 3;
                BottomMat1.color = myColArray[0][2];
                MainMat1.color = myColArray[0][2];
                random = UnityEngine.Random.value;
                if(random < .30f){
                    RightMat1.color = myColArray[0][0];
                    AboveMat1.color = myColArray[0][1];
                    LeftMat1.color = myColArray[0][3];
                }else if(random > .31f && random < .6f){
                    AboveMat1.color = myColArray[0][0];
                    LeftMat1.color = myColArray[0][1];
                    RightMat1.color = myColArray[0][3];
                }else{
                    LeftMat1.color = myColArray[0][0];
                    RightMat1.color = myColArray[0][1];
                    AboveMat1.color = myColArray[0][3];
                }
            }else{
                boxNum1 = 4;
                LeftMat1.color = myColArray[0][3];
                MainMat1.color = myColArray[0][3];
                random = UnityEngine.Random.value;
                if (random < .30f){
                    RightMat1.color = myColArray[0][0];
                    BottomMat1.color = myColArray[0][1];
                    AboveMat1.color = myColArray[0][2];
                }else if (random > .31f && random < .6f){
                    BottomMat1.color = myColArray[0][0];
                    AboveMat1.color = myColArray[0][1];
                    RightMat1.color = myColArray[0][2];
                }else{
                    AboveMat1.color = myColArray[0][0];
                    RightMat1.color = myColArray[0][1];
                    BottomMat1.color = myColArray[0][2];
                }
            }
        }else{
            // Same choice as for set 1, applied to the set 2 materials and boxNum2.
            random = UnityEngine.Random.value;
            if (random < .25f){
                boxNum2 = 1;
                AboveMat2.color = myColArray[0][0];
                MainMat2.color = myColArray[0][0];
                random = UnityEngine.Random.value;
                if (random < .30f){
                    RightMat2.color = myColArray[0][1];
                    BottomMat2.color = myColArray[0][2];
                    LeftMat2.color = myColArray[0][3];
                }else if (random > .31f && random < .6f){
                    BottomMat2.color = myColArray[0][1];
                    LeftMat2.color = myColArray[0][2];
                    RightMat2.color = myColArray[0][3];
                }else{
                    LeftMat2.color = myColArray[0][1];
                    RightMat2.color = myColArray[0][2];
                    BottomMat2.color = myColArray[0][3];
                }
            }else if (random > .251f && random < .499f){
                boxNum2 = 2;
                RightMat2.color = myColArray[0][1];
                MainMat2.color = myColArray[0][1];
                random = UnityEngine.Random.value;
                if(random < .30f){
                    AboveMat2.color = myColArray[0][0];
                    BottomMat2.color = myColArray[0][2];
                    LeftMat2.color = myColArray[0][3];
                }else if (random > .31f && random < .6f){
                    BottomMat2.color = myColArray[0][0];
                    LeftMat2.color = myColArray[0][2];
                    AboveMat2.color = myColArray[0][3];
                }else{
                    LeftMat2.color = myColArray[0][0];
                    AboveMat2.color = myColArray[0][2];
                    BottomMat2.color = myColArray[0][3];
                }
            }else if (random > .50f && random < .7499f){
                boxNum2 = 3;
                BottomMat2.color = myColArray[0][2];
                MainMat2.color = myColArray[0][2];
                random = UnityEngine.Random.value;
                if (random < .30f){
                    RightMat2.color = myColArray[0][0];
                    AboveMat2.color = myColArray[0][1];
                    LeftMat2.color = myColArray[0][3];
                }else if (random > .31f && random < .6f){
                    AboveMat2.color = myColArray[0][0];
                    LeftMat2.color = myColArray[0][1];
                    RightMat2.color = myColArray[0][3];
                }else{
                    LeftMat2.color = myColArray[0][0];
                    RightMat2.color = myColArray[0][1];
                    AboveMat2.color = myColArray[0][3];
                }
            }else{
                boxNum2 = 4;
                LeftMat2.color = myColArray[0][3];
                MainMat2.color = myColArray[0][3];
                random = UnityEngine.Random.value;
                if (random < .30f){
                    RightMat2.color = myColArray[0][0];
                    BottomMat2.color = myColArray[0][1];
                    AboveMat2.color = myColArray[0][2];
                }else if (random > .31f && random < .6f){
                    BottomMat2.color = myColArray[0][0];
                    AboveMat2.color = myColArray[0][1];
                    RightMat2.color = myColArray[0][2];
                }else{
                    AboveMat2.color = myColArray[0][0];
                    RightMat2.color = myColArray[0][1];
                    BottomMat2.color = myColArray[0][2];
                }
            }
        }
    }

    /// <summary>
    /// Forward Fisher–Yates shuffle: position i swaps with a random index r from i to n-1, and
    /// since NextDouble stays below 1, r stays below n. With n = 3, i = 0 picks r in 0..2, i = 1
    /// picks 1..2, and i = 2 swaps with itself. An empty array is left as is.
    /// </summary>
    static void Shuffle<T>(T[] array){
        int n = array.Length;
        for (int i = 0; i < n; i++){
            int r = i + (int)(_random.NextDouble() * (n - i));
            T t = array[r];
            array[r] = array[i];
            array[i] = t;
        }
    }
    /// <summary>
    /// Writes both score tables under fixed PlayerPrefs keys, which must match the keys in load,
    /// and flushes them with PlayerPrefs.Save before calling KongScript.submitScores.
    /// </summary>
    void save()
    {
        PlayerPrefs.SetInt("Hi1", hi1);
        PlayerPrefs.SetInt("Hi2", hi2);
        PlayerPrefs.SetInt("Hi3", hi3);
        PlayerPrefs.SetInt("Hi4", hi4);
        PlayerPrefs.SetInt("Hi5", hi5);
        PlayerPrefs.SetInt("hiStart", hiStartColSet);
        PlayerPrefs.SetInt("hiPastel", hiPastelColSet);
        PlayerPrefs.SetInt("hiEarth", hiEarthColSet);
        PlayerPrefs.SetInt("hiVibrant", hiVibrantColSet);
        PlayerPrefs.SetInt("hiNeon", hiNeonColSet);
        PlayerPrefs.SetInt("hiComp", hiCompColSet);
        PlayerPrefs.SetInt("hiTet", hiTetradicColSet);
        PlayerPrefs.SetInt("hiJewel", hiJewelColSet);
        PlayerPrefs.Save();
        KongScript.submitScores();
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a key that is missing, so on a first run every score starts
    /// at zero.
    /// </summary>
    void load()
    {
        hi1 = PlayerPrefs.GetInt("Hi1");
        hi2 = PlayerPrefs.GetInt("Hi2");
        hi3 = PlayerPrefs.GetInt("Hi3");
        hi4 = PlayerPrefs.GetInt("Hi4");
        hi5 = PlayerPrefs.GetInt("Hi5");
        hiStartColSet = PlayerPrefs.GetInt("hiStart");
        hiPastelColSet = PlayerPrefs.GetInt("hiPastel");
        hiEarthColSet = PlayerPrefs.GetInt("hiEarth");
        hiVibrantColSet = PlayerPrefs.GetInt("hiVibrant");
        hiNeonColSet = PlayerPrefs.GetInt("hiNeon");
        hiCompColSet = PlayerPrefs.GetInt("hiComp");
        hiTetradicColSet = PlayerPrefs.GetInt("hiTet");
        hiJewelColSet = PlayerPrefs.GetInt("hiJewel");

    }
}
