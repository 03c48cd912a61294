/// <summary>
/// Drives a car on two front WheelColliders from touch buttons and either an on-screen wheel or
/// device tilt, runs a per-level countdown, counts picked-up food and crash lives, and draws the
/// HUD and menus with OnGUI. Update turns held touches into motor and brake torque, tracks the
/// dragged wheel angle and calls SteerCar, which maps that angle or the tilt to steer angles. OnGUI
/// derives the remaining time, ends the game at zero, shows the food once and adds the counts to
/// PlayerPrefs. The trigger and collision coroutines set gameWin or gameOver, which freeze time and
/// switch OnGUI to its menus.
/// </summary>
[System.Serializable]
public class PlayerCar_Script: global::UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The two front wheels take every motor, brake and steer change in this class, while
    /// ShiftGears reads the rpm of FrontLeftWheel alone.
    /// </summary>
    public global::UnityEngine.WheelCollider FrontLeftWheel;
    public global::UnityEngine.WheelCollider FrontRightWheel;
    /// <summary>
    /// Indexed by CurrentGear, which starts at 0, so it needs at least one entry. Update divides
    /// torque by the current ratio and multiplies wheel rpm by it.
    /// </summary>
    public float[] GearRatio;
    /// <summary>
    /// Index into GearRatio; only ShiftGears changes it.
    /// </summary>
    private int CurrentGear = 0;
    /// <summary>
    /// Rigidbody speed truncated to an int each Update; OnGUI shows it doubled with a Km/h label.
    /// </summary>
    private int CurrentSpeed = 0;
    /// <summary>
    /// Divided by the gear ratio to give wheel torque: with a ratio of 4 the race button applies 20
    /// and the brake button -30.
    /// </summary>
    private float EngineTorque = 80f;
    /// <summary>
    /// Upper threshold for ShiftGears and the divisor that scales engine pitch in Update.
    /// </summary>
    private float MaxEngineRPM = 1000f;
    private float MinEngineRPM = 100f;
    private float EngineRPM = 0;
    /// <summary>
    /// Lets the end-of-game code in OnGUI add the counts to PlayerPrefs once, although OnGUI runs
    /// many times while the end menu shows. It is never set back to true; restart and next-level
    /// buttons reload the scene instead.
    /// </summary>
    private bool UpdateFoodItem = true;
    /// <summary>
    /// One-shot flag so the food objects are shown once even though the trigger value holds for a
    /// whole second of OnGUI calls.
    /// </summary>
    private bool foodActive = true;
    private UnityEngine.AudioClip EngineStart;
    private UnityEngine.AudioClip picksound;
    private UnityEngine.AudioClip cardemagesound;
    private UnityEngine.AudioClip TimeAlart;
    public global::UnityEngine.GUITexture race;
    private global::UnityEngine.Texture raceTexture;
    public global::UnityEngine.GUITexture brake;
    private global::UnityEngine.Texture BrakeTexture;
    /// <summary>
    /// Level length in seconds, set by Start from the loaded scene index; for any index other than
    /// 1 to 6 it stays 0 and the remaining time starts at or below zero.
    /// </summary>
    private float countDownSeconds = 0f;
    private float displayMinutes;
    private float displaySeconds;
    private float guiTime;
    private float startTime;
    private float restSeconds;
    private float roundedRestSeconds;
    private float roundedRestSecond = 0f;
    /// <summary>
    /// Time.time of the latest Update; OnGUI measures elapsed time from it once gameOverCounter is
    /// non-zero.
    /// </summary>
    private float lastUpdateTime = 0f;
    /// <summary>
    /// PauseStrt marks when a pause began; PausedTime sums the pause lengths, which OnGUI adds back
    /// to the remaining time.
    /// </summary>
    private float PauseStrt = 0f;
    private float PausedTime = 0f;
    public global::UnityEngine.GUISkin mySkin;
    private bool isPause = false;
    private bool gameOver = false;
    private bool gameWin = false;
    /// <summary>
    /// Counts how often the game ended by timeout or crashes; any non-zero value switches the base
    /// OnGUI uses for guiTime.
    /// </summary>
    private int gameOverCounter = 0;
    /// <summary>
    /// Per-run pickup counts, bumped in OnTriggerEnter and added to the stored totals when the game
    /// ends or is won.
    /// </summary>
    private int Pizza = 0;
    private int IceCream = 0;
    private int Donut = 0;
    /// <summary>
    /// Remaining lives. Each counted crash takes one, the value picks the matching "5" to "0"
    /// texture for customStyles[8], and going below 1 ends the game.
    /// </summary>
    private int chance = 5;
    private global::UnityEngine.Texture2D wheelTexture;
    /// <summary>
    /// Offset added to the wheel rectangle's centre to get the rotation pivot in OnGUI; nothing
    /// here changes it from zero.
    /// </summary>
    private global::UnityEngine.Vector2 deltaPivot = global::UnityEngine.Vector2.zero;
    /// <summary>
    /// Degrees per second the wheel turns back toward 0 when no finger holds it; at 60 frames per
    /// second that is about 8.7 degrees a frame.
    /// </summary>
    private float wheelFreeSpeed = 520f;
    private global::UnityEngine.Rect rect = new UnityEngine.Rect(10,10,200,200);
    /// <summary>
    /// Wheel rotation in degrees, clamped to ±270. Dragging clockwise makes it negative, which
    /// SteerCar turns into a positive (rightward) steer angle.
    /// </summary>
    private float wheelAngle;
    private bool wheelBeingHeld = false;
    /// <summary>
    /// Set in GUI coordinates, with the origin at the top left, which is why touch positions have
    /// their y flipped before testing against it.
    /// </summary>
    private global::UnityEngine.Rect wheelPosition;
    /// <summary>
    /// The wheel centre in touch coordinates (origin bottom left), used for drag angles and
    /// distances.
    /// </summary>
    private global::UnityEngine.Vector2 wheelCenter;
    /// <summary>
    /// Angle of the holding finger from straight up on the previous frame, so each frame adds only
    /// the change.
    /// </summary>
    private float wheelTempAngle;
    /// <summary>
    /// fingerId of the touch that grabbed the wheel; only that touch turns it.
    /// </summary>
    private int touchId = -1;
    /// <summary>
    /// wheelAngle in whole turns with the sign flipped: 90 gives -0.25 and -180 gives 0.5.
    /// </summary>
    private float wheelRotationAngle;
    /// <summary>
    /// Base steer step in degrees; SteerCar applies it times 1, 2 or 3 depending on how far the
    /// wheel is turned or the device is tilted.
    /// </summary>
    private int Streer = 5;
    /// <summary>
    /// Time of the last counted crash. Start sets it, so crashes in the first three seconds of the
    /// level are not counted.
    /// </summary>
    private float lastTime;
    /// <summary>
    /// All food pickups. Start hides them and OnGUI shows them together a few seconds into the
    /// level.
    /// </summary>
    public global::UnityEngine.GameObject[] pizzaa;
    /// <summary>
    /// Holds the loaded scene's build index, used to pick the countdown and shown as "Level N".
    /// </summary>
    private int LevelName;
    public global::UnityEngine.GameObject WinEffect1;
    public global::UnityEngine.GameObject CarDemage;
    public global::UnityEngine.GameObject BrakeLight;
    /// <summary>
    /// Applies the stored music setting: audio is unpaused only when "MusicOn" is exactly "True",
    /// so a missing key leaves it paused. It then plays the engine start sound.
    /// </summary>
    public virtual void Awake()
    {
        // Start sets this again, so the level timer really begins at Start.
        startTime = global::UnityEngine.Time.time;
        if (global::UnityEngine.PlayerPrefs.GetString("MusicOn") == "True")
            global::UnityEngine.AudioListener.pause = false;
        else
            global::UnityEngine.AudioListener.pause = true;
        EngineStart = global::UnityEngine.Resources.Load("EngineStart_update") as UnityEngine.AudioClip;
        audio.PlayOneShot(EngineStart);
    }
    /// <summary>
    /// Sets up physics, the countdown for the loaded level, HUD buttons for the chosen control
    /// mode, sounds and GUI skin fonts, and hides effects and food until they are needed.
    /// </summary>
    public virtual void Start()
    {
        global::AdsManager.HideBanner();
        // Moves the centre of mass to fixed local x and y, keeping z, so the car sits lower and is
        // harder to roll.
        rigidbody.centerOfMass = new global::UnityEngine.Vector3(-0.5f, -1.1f, rigidbody.centerOfMass.z);
        LevelName = global::UnityEngine.Application.loadedLevel;
        // Scene index picks the countdown: for example index 3 gets 70 seconds and index 6 gets
        // 300.
        if (LevelName == 1)
            countDownSeconds = 90;
        else if (LevelName == 2)
            countDownSeconds = 80;
        else if (LevelName == 3)
            countDownSeconds = 70;
        else if (LevelName == 4)
            countDownSeconds = 90;
        else if (LevelName == 5)
            countDownSeconds = 90;
        else if (LevelName == 6)
            countDownSeconds = 300;
        // Effects and food start hidden; the collision, trigger and OnGUI code turn them on later.
        BrakeLight.SetActive(false);
        WinEffect1.SetActive(false);
        CarDemage.SetActive(false);
        {
            int index = default(int);
            for (index = 0; index < pizzaa.Length; index++)
            {
                pizzaa[index].SetActive(false);
            }
        }
        race.texture = global::UnityEngine.Resources.Load("raceOff") as UnityEngine.Texture2D;
        // Height is taken from screen width as well as the width, so the button keeps its
        // proportions on any aspect ratio.
        race.pixelInset = new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.85f, global::UnityEngine.Screen.height * 0.03f, global::UnityEngine.Screen.width * 0.13f, global::UnityEngine.Screen.width * 0.18f);
        brake.texture = global::UnityEngine.Resources.Load("brakes-off") as UnityEngine.Texture2D;
        // The brake moves to the left in tilt mode and sits beside the race button in wheel mode,
        // where the wheel takes the lower left. Any other TurnControl value leaves the brake inset
        // and the wheel unset.
        if (global::UnityEngine.PlayerPrefs.GetString("TurnControl") == "accelometer")
            brake.pixelInset = new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.02f, global::UnityEngine.Screen.height * 0.03f, global::UnityEngine.Screen.width * 0.12f, global::UnityEngine.Screen.width * 0.12f);
        else if (global::UnityEngine.PlayerPrefs.GetString("TurnControl") == "steering")
        {
            brake.pixelInset = new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.71f, global::UnityEngine.Screen.height * 0.03f, global::UnityEngine.Screen.width * 0.12f, global::UnityEngine.Screen.width * 0.12f);
            wheelBeingHeld = false;
            // A square of side 0.49 times screen height at the lower left. On a 1920x1080 screen:
            // x 19.2, y 540, side 529.2, giving wheelCenter (283.8, 275.4) after flipping y.
            wheelPosition = new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.01f, global::UnityEngine.Screen.height * 0.5f, global::UnityEngine.Screen.height * 0.49f, global::UnityEngine.Screen.height * 0.49f);
            wheelCenter = new global::UnityEngine.Vector2(wheelPosition.x + wheelPosition.width * 0.5f, global::UnityEngine.Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
            wheelAngle = 0;
            wheelTexture = global::UnityEngine.Resources.Load("steering_wheel") as UnityEngine.Texture2D;
        }
        picksound = global::UnityEngine.Resources.Load("coin") as UnityEngine.AudioClip;
        cardemagesound = global::UnityEngine.Resources.Load("Crash") as UnityEngine.AudioClip;
        TimeAlart = global::UnityEngine.Resources.Load("TickTock") as UnityEngine.AudioClip;
        // customStyles[8] shows the lives picture. Indices 0 to 12 are used in this class, so the
        // skin needs at least 13 custom styles.
        mySkin.customStyles[8].normal.background = (UnityEngine.Texture2D) global::UnityEngine.Resources.Load("5");
        // Font sizes scale with the smaller screen side: 1080 / 28 gives 38 by integer division.
        mySkin.customStyles[0].fontSize = GetFontSize(28);
        mySkin.customStyles[1].fontSize = GetFontSize(28);
        mySkin.customStyles[7].fontSize = GetFontSize(28);
        mySkin.customStyles[10].fontSize = GetFontSize(30);
        // Starts both the level timer and the crash cooldown from this moment.
        startTime = global::UnityEngine.Time.time;
        lastTime = global::UnityEngine.Time.time;
    }
    /// <summary>
    /// Seconds since the last countdown tick sound; OnGUI resets it so the tick plays about once a
    /// second.
    /// </summary>
    private double time = 0.00;
    private double deltatime = 0.00;
    public virtual void Update()
    {
        time += global::UnityEngine.Time.deltaTime;
        // Escape pauses in the same way as the on-screen Pause button, freezing time and noting
        // when the pause began.
        if (global::UnityEngine.Input.GetKeyDown(global::UnityEngine.KeyCode.Escape))
        {
            global::UnityEngine.AudioListener.pause = true;
            isPause = true;
            global::AdsManager.ShowLeadboltInterstial();
            global::UnityEngine.Time.timeScale = 0;
            PauseStrt = global::UnityEngine.Time.time;
        }
        lastUpdateTime = global::UnityEngine.Time.time;
        // Drag grows with speed: at 50 units per second it is 0.2.
        rigidbody.drag = rigidbody.velocity.magnitude / 250;
        CurrentSpeed = (int) rigidbody.velocity.magnitude;
        // Average front-wheel rpm times the current gear ratio: wheels at 200 and 220 rpm with a
        // ratio of 3 give 630.
        EngineRPM = ((FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2) * GearRatio[CurrentGear];
        ShiftGears();
        // Pitch is 1 at rest and rises to 2 at MaxEngineRPM, then is clamped; 630 rpm gives 1.63.
        // Abs keeps reversing from lowering it.
        audio.pitch = global::UnityEngine.Mathf.Abs((EngineRPM / MaxEngineRPM)) + 1f;
        if (audio.pitch > 2f)
            audio.pitch = 2f;
        {
            // Race and brake react only to Stationary and Ended touches, and only while play is
            // running. Torque set by a held touch stays until a touch ends on one of the buttons,
            // so a finger that slides off keeps driving.
            UnityEngine.Touch[] t = global::UnityEngine.Input.touches;
            for (int i = 0; i < t.Length; i++)
            {
                if (t[i].phase == global::UnityEngine.TouchPhase.Stationary && !isPause && !gameOver && !gameWin)
                {
                    if (race.HitTest(t[i].position))
                    {
                        race.texture = global::UnityEngine.Resources.Load("raceOn") as UnityEngine.Texture2D;
                        FrontLeftWheel.brakeTorque = (float) 0;
                        FrontRightWheel.brakeTorque = (float) 0;
                        // Forward torque is EngineTorque over the gear ratio, so higher ratios
                        // give less torque.
                        FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * 1;
                        FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * 1;
                    }
                    if (brake.HitTest(t[i].position))
                    {
                        brake.texture = global::UnityEngine.Resources.Load("brakes-on") as UnityEngine.Texture2D;
                        FrontLeftWheel.brakeTorque = (float) 0;
                        FrontRightWheel.brakeTorque = (float) 0;
                        // The brake button drives the wheels backward at 1.5 times forward torque
                        // instead of using brakeTorque, so holding it also reverses the car.
                        FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * -1.5f;
                        FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * -1.5f;
                    }
                }
                else if (t[i].phase == global::UnityEngine.TouchPhase.Ended && !isPause && !gameOver && !gameWin)
                {
                    if (race.HitTest(t[i].position))
                    {
                        race.texture = global::UnityEngine.Resources.Load("raceOff") as UnityEngine.Texture2D;
                        FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * 0;
                        FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * 0;
                        // Lifting off either button cuts motor torque and applies 120 brake torque
                        // to both wheels.
                        FrontLeftWheel.brakeTorque = (float) 120;
                        FrontRightWheel.brakeTorque = (float) 120;
                    }
                    if (brake.HitTest(t[i].position))
                    {
                        brake.texture = global::UnityEngine.Resources.Load("brakes-off") as UnityEngine.Texture2D;
                        FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * 0;
                        FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * 0;
                        FrontLeftWheel.brakeTorque = (float) 120;
                        FrontRightWheel.brakeTorque = (float) 120;
                    }
                }
            }
        }
        if (global::UnityEngine.PlayerPrefs.GetString("TurnControl") == "steering")
        {
            if (wheelBeingHeld)
            {
                // If the holding finger is missing from this frame's touches, inputPosition stays
                // at the screen origin.
                UnityEngine.Vector2 inputPosition = global::UnityEngine.Vector2.zero;
                {
                    UnityEngine.Touch[] t = global::UnityEngine.Input.touches;
                    for (int i = 0; i < t.Length; i++)
                    {
                        if (t[i].fingerId == touchId)
                        {
                            inputPosition = t[i].position;
                            // Ending or cancelling the holding touch releases the wheel; the
                            // spring-back starts on the next Update.
                            if (t[i].phase == global::UnityEngine.TouchPhase.Ended || t[i].phase == global::UnityEngine.TouchPhase.Canceled)
                                wheelBeingHeld = false;
                        }
                    }
                }
                // Vector2.Angle is unsigned (0 to 180), so which side of the centre the finger is
                // on gives the sign. A finger on the right moving from 60 to 80 degrees from up
                // takes 20 off wheelAngle.
                float angle = global::UnityEngine.Vector2.Angle(global::UnityEngine.Vector2.up, (inputPosition - wheelCenter));
                // Within 20 pixels of the centre the direction is unreliable, so the angle is not
                // applied, though wheelTempAngle is still updated below.
                if (global::UnityEngine.Vector2.Distance(inputPosition, wheelCenter) > 20f)
                    if (inputPosition.x > wheelCenter.x)
                        wheelAngle = wheelAngle - (angle - wheelTempAngle);
                    else
                        wheelAngle = wheelAngle + (angle - wheelTempAngle);
                // Limits the wheel to three quarters of a turn either way.
                if (wheelAngle > 270)
                    wheelAngle = 270;
                else if (wheelAngle < -270)
                    wheelAngle = -270;
                wheelTempAngle = angle;
            }
            else
            {
                {
                    UnityEngine.Touch[] t = global::UnityEngine.Input.touches;
                    for (int i = 0; i < t.Length; i++)
                    {
                        // A grab needs a new touch inside the wheel rectangle, tested in GUI
                        // coordinates by flipping the touch's y.
                        if (t[i].phase == global::UnityEngine.TouchPhase.Began && !isPause && !gameOver && !gameWin)
                            if (wheelPosition.Contains(new global::UnityEngine.Vector2(t[i].position.x, global::UnityEngine.Screen.height - t[i].position.y)))
                            {
                                wheelBeingHeld = true;
                                wheelTempAngle = global::UnityEngine.Vector2.Angle(global::UnityEngine.Vector2.up, (t[i].position - wheelCenter));
                                touchId = t[i].fingerId;
                            }
                    }
                }
                // Turns the released wheel back toward 0. If one step would pass zero it snaps to
                // 0: at 520 degrees per second and 0.016 seconds the step is 8.32, so an angle of
                // 5 becomes 0.
                if (!global::UnityEngine.Mathf.Approximately(0, wheelAngle))
                {
                    float deltaAngle = wheelFreeSpeed * global::UnityEngine.Time.deltaTime;
                    if (global::UnityEngine.Mathf.Abs(deltaAngle) > global::UnityEngine.Mathf.Abs(wheelAngle))
                    {
                        wheelAngle = 0;
                        // Returning ends this Update, so SteerCar is not called this frame and the
                        // wheels keep their previous steer angle.
                        return;
                    }
                    if (wheelAngle > 0)
                        wheelAngle = wheelAngle - (deltaAngle);
                    else
                        wheelAngle = wheelAngle + (deltaAngle);
                }
            }
            if (wheelAngle > 0)
                wheelRotationAngle = -1 * (wheelAngle / (360));
            else if (wheelAngle < 0)
                wheelRotationAngle = global::UnityEngine.Mathf.Abs(1 * (wheelAngle / (360)));
            else
                wheelRotationAngle = 0;
        }
        SteerCar();
    }
    /// <summary>
    /// Draws the HUD, pause, game-over and win menus, and runs the countdown: it derives the
    /// remaining time, plays the last-seconds tick, ends the game at zero and shows the food once.
    /// Unity may call it several times a frame, which is why the one-shot flags matter.
    /// </summary>
    public virtual void OnGUI()
    {
        // Before game over, elapsed time is measured from level start. Once gameOverCounter is
        // non-zero, it is measured from the time Update last stored in lastUpdateTime.
        if (gameOverCounter == 0)
            guiTime = global::UnityEngine.Time.time - startTime;
        else
            guiTime = global::UnityEngine.Time.time - lastUpdateTime;
        // Does what Escape does in Update: pauses audio and time and records when the pause began.
        if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.83f, global::UnityEngine.Screen.height * 0.01f, global::UnityEngine.Screen.height * 0.25f, global::UnityEngine.Screen.height * 0.083f), "Pause ", mySkin.customStyles[1]))
        {
            global::UnityEngine.AudioListener.pause = true;
            global::UnityEngine.Time.timeScale = 0;
            isPause = true;
            global::AdsManager.ShowLeadboltInterstial();
            PauseStrt = global::UnityEngine.Time.time;
        }
        // Set after the Pause button, but that button passes its own style, so the skin only
        // affects later default styles.
        global::UnityEngine.GUI.skin = mySkin;
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.01f, global::UnityEngine.Screen.height * 0.01f, global::UnityEngine.Screen.height * 0.25f, global::UnityEngine.Screen.height * 0.25f), "", mySkin.customStyles[9]);
        // Pickup counters drawn beside the panel from customStyles[9].
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.08f, global::UnityEngine.Screen.height * 0.0365f, global::UnityEngine.Screen.width * 0.1f, global::UnityEngine.Screen.height * 0.1f), "" + Pizza, mySkin.customStyles[7]);
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.08f, global::UnityEngine.Screen.height * 0.115f, global::UnityEngine.Screen.width * 0.1f, global::UnityEngine.Screen.height * 0.1f), "" + Donut, mySkin.customStyles[7]);
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.08f, global::UnityEngine.Screen.height * 0.195f, global::UnityEngine.Screen.width * 1f, global::UnityEngine.Screen.width * 1f), "" + IceCream, mySkin.customStyles[7]);
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.83f, global::UnityEngine.Screen.height * 0.09f, global::UnityEngine.Screen.height * 0.25f, global::UnityEngine.Screen.height * 0.083f), "", mySkin.customStyles[8]);
        // The display fields are set further down in this call, so the label shows the value from
        // the previous call.
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.83f, global::UnityEngine.Screen.height * 0.17f, global::UnityEngine.Screen.height * 0.25f, global::UnityEngine.Screen.height * 0.083f), string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds), mySkin.customStyles[0]);
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.33f, global::UnityEngine.Screen.height * 0.88f, global::UnityEngine.Screen.width * 0.15f, global::UnityEngine.Screen.height * 0.11f), "Level " + LevelName, mySkin.customStyles[10]);
        global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.525f, global::UnityEngine.Screen.height * 0.88f, global::UnityEngine.Screen.width * 0.15f, global::UnityEngine.Screen.height * 0.11f), CurrentSpeed * 2 + " Km/h", mySkin.customStyles[10]);
        if (global::UnityEngine.PlayerPrefs.GetString("TurnControl") == "steering" && !isPause && !gameOver && !gameWin)
        {
            // RotateAroundPivot changes GUI.matrix for every later draw, so it is saved and
            // restored to keep the rest of the HUD upright. The angle is negated so a clockwise
            // drag turns the picture clockwise.
            UnityEngine.Matrix4x4 matrixBackup = global::UnityEngine.GUI.matrix;
            global::UnityEngine.GUIUtility.RotateAroundPivot(-wheelAngle, (wheelPosition.center + deltaPivot));
            global::UnityEngine.GUI.DrawTexture(wheelPosition, wheelTexture);
            global::UnityEngine.GUI.matrix = matrixBackup;
        }
        if (isPause)
        {
            // Pause panel with buttons to resume, restart the scene or go to the main menu; each
            // sets timeScale back to 1.
            global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.1f, global::UnityEngine.Screen.height * 0.1f, global::UnityEngine.Screen.width * 0.8f, global::UnityEngine.Screen.height * 0.8f), "", mySkin.customStyles[2]);
            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.25f, global::UnityEngine.Screen.height * 0.5f, global::UnityEngine.Screen.height * 0.2f, global::UnityEngine.Screen.height * 0.2f), "", mySkin.customStyles[3]))
            {
                global::UnityEngine.AudioListener.pause = false;
                isPause = false;
                global::UnityEngine.Time.timeScale = 1;
                // Adds this pause's length to the running total that OnGUI adds back to the
                // remaining time.
                PausedTime = (global::UnityEngine.Time.time - PauseStrt) + PausedTime;
            }
            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.45f, global::UnityEngine.Screen.height * 0.5f, global::UnityEngine.Screen.height * 0.2f, global::UnityEngine.Screen.height * 0.2f), "", mySkin.customStyles[4]))
            {
                global::UnityEngine.AudioListener.pause = false;
                isPause = false;
                global::UnityEngine.Time.timeScale = 1;
                // Restarts by reloading the current scene, which also resets every field of this
                // class.
                global::UnityEngine.Application.LoadLevel(global::UnityEngine.Application.loadedLevel);
            }
            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.65f, global::UnityEngine.Screen.height * 0.5f, global::UnityEngine.Screen.height * 0.2f, global::UnityEngine.Screen.height * 0.2f), "", mySkin.customStyles[5]))
            {
                global::UnityEngine.AudioListener.pause = false;
                isPause = false;
                global::UnityEngine.Time.timeScale = 1;
                global::UnityEngine.Application.LoadLevel("mainmenu");
            }
        }
        // Game-over panel; isPause is cleared so the pause panel does not draw over it.
        if (gameOver == true)
        {
            isPause = false;
            if (UpdateFoodItem)
            {
                // Adds this run's counts to the stored totals; GetInt gives 0 for a missing key,
                // so the first game starts from zero.
                global::UnityEngine.PlayerPrefs.SetInt("Pizza", global::UnityEngine.PlayerPrefs.GetInt("Pizza") + Pizza);
                global::UnityEngine.PlayerPrefs.SetInt("Donut", global::UnityEngine.PlayerPrefs.GetInt("Donut") + Donut);
                global::UnityEngine.PlayerPrefs.SetInt("IceCream", global::UnityEngine.PlayerPrefs.GetInt("IceCream") + IceCream);
                UpdateFoodItem = false;
            }
            global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.1f, global::UnityEngine.Screen.height * 0.1f, global::UnityEngine.Screen.width * 0.8f, global::UnityEngine.Screen.height * 0.8f), "", mySkin.customStyles[6]);
            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.3f, global::UnityEngine.Screen.height * 0.5f, global::UnityEngine.Screen.height * 0.2f, global::UnityEngine.Screen.height * 0.2f), "", mySkin.customStyles[4]))
            {
                gameOver = false;
                global::UnityEngine.Time.timeScale = 1;
                global::UnityEngine.Application.LoadLevel(global::UnityEngine.Application.loadedLevel);
            }
            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.57f, global::UnityEngine.Screen.height * 0.5f, global::UnityEngine.Screen.height * 0.2f, global::UnityEngine.Screen.height * 0.2f), "", mySkin.customStyles[5]))
            {
                gameOver = false;
                global::UnityEngine.Time.timeScale = 1;
                global::UnityEngine.Application.LoadLevel("mainmenu");
            }
        }
        if (gameWin == true)
        {
            isPause = false;
            if (UpdateFoodItem)
            {
                global::UnityEngine.PlayerPrefs.SetInt("Pizza", global::UnityEngine.PlayerPrefs.GetInt("Pizza") + Pizza);
                global::UnityEngine.PlayerPrefs.SetInt("Donut", global::UnityEngine.PlayerPrefs.GetInt("Donut") + Donut);
                global::UnityEngine.PlayerPrefs.SetInt("IceCream", global::UnityEngine.PlayerPrefs.GetInt("IceCream") + IceCream);
                UpdateFoodItem = false;
            }
            global::UnityEngine.GUI.Label(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.1f, global::UnityEngine.Screen.height * 0.1f, global::UnityEngine.Screen.width * 0.8f, global::UnityEngine.Screen.height * 0.8f), "", mySkin.customStyles[11]);
            // Next-level button: below index 6 it loads the scene named by the next index as a
            // string, e.g. "4" after level 3. From 6 on it goes to the main menu.
            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.25f, global::UnityEngine.Screen.height * 0.5f, global::UnityEngine.Screen.height * 0.2f, global::UnityEngine.Screen.height * 0.2f), "", mySkin.customStyles[12]))
            {
                gameWin = false;
                int level = global::UnityEngine.Application.loadedLevel;
                if (level < 6)
                    global::UnityEngine.Application.LoadLevel((level + 1).ToString());
                else
                    global::UnityEngine.Application.LoadLevel("mainmenu");
                global::UnityEngine.Time.timeScale = 1;
            }
            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.45f, global::UnityEngine.Screen.height * 0.5f, global::UnityEngine.Screen.height * 0.2f, global::UnityEngine.Screen.height * 0.2f), "", mySkin.customStyles[4]))
            {
                gameWin = false;
                global::UnityEngine.Application.LoadLevel(global::UnityEngine.Application.loadedLevel);
                global::UnityEngine.Time.timeScale = 1;
            }
            if (global::UnityEngine.GUI.Button(new global::UnityEngine.Rect(global::UnityEngine.Screen.width * 0.65f, global::UnityEngine.Screen.height * 0.5f, global::UnityEngine.Screen.height * 0.2f, global::UnityEngine.Screen.height * 0.2f), "", mySkin.customStyles[5]))
            {
                gameWin = false;
                global::UnityEngine.Time.timeScale = 1;
                global::UnityEngine.Application.LoadLevel("mainmenu");
            }
        }
        // Countdown minus elapsed time plus paused time: 90 - 30.4 + 5 = 64.6, which rounds up to
        // 65 and shows as 01:05.
        restSeconds = ((countDownSeconds - guiTime) + PausedTime);
        roundedRestSeconds = global::UnityEngine.Mathf.CeilToInt(restSeconds);
        // The shown time stays frozen while paused or after game over.
        if (roundedRestSeconds > 0 && !isPause && !gameOver)
        {
            displaySeconds = roundedRestSeconds % 60;
            displayMinutes = ((int) (roundedRestSeconds / 60));
        }
        // In the last five seconds, a tick plays when at least one second has passed since the
        // previous one.
        if (roundedRestSeconds >= 1 && roundedRestSeconds <= 5 && time > 1f && !isPause)
        {
            audio.PlayOneShot(TimeAlart);
            time = 0;
        }
        else if (roundedRestSeconds == 0 && !isPause)
        {
            // Time running out ends the game and freezes time, and the display is forced to 00:00.
            gameOver = true;
            global::AdsManager.ShowHeyzapInterstitial();
            gameOverCounter = gameOverCounter + 1;
            displaySeconds = 0;
            displayMinutes = 0;
            global::UnityEngine.Time.timeScale = 0;
        }
        // Shows the food when the rounded remaining time reaches countdown minus 8, for example 82
        // on a 90-second level. foodActive keeps this to once, since that value holds for a whole
        // second.
        if (roundedRestSeconds == (countDownSeconds - 8) && foodActive)
        {
            {
                int index = default(int);
                for (index = 0; index < pizzaa.Length; index++)
                {
                    pizzaa[index].SetActive(true);
                }
            }
            foodActive = false;
        }
    }
    /// <summary>
    /// Runs as a coroutine on trigger entry. Reaching "WinPoint" shows the win effect, waits 0.6
    /// seconds, then sets gameWin and freezes time. Entering a food trigger hides the item, so it
    /// is counted once, then plays the pickup sound and adds one to the matching count.
    /// </summary>
    public virtual global::System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.gameObject.name == "WinPoint")
        {
            WinEffect1.SetActive(true);
            // WaitForSeconds uses scaled time, so a pause during the delay holds back the win.
            yield return new UnityEngine.WaitForSeconds(0.6f);
            gameWin = true;
            global::UnityEngine.Time.timeScale = 0;
            // Winning the highest level reached unlocks one more, up to 6. Replaying an earlier
            // level, or a stored value of 0 or 6 and above, leaves it unchanged.
            if (global::UnityEngine.Application.loadedLevel == global::UnityEngine.PlayerPrefs.GetInt("HighestLevelAchieved"))
            {
                if (global::UnityEngine.PlayerPrefs.GetInt("HighestLevelAchieved") == 1)
                    global::UnityEngine.PlayerPrefs.SetInt("HighestLevelAchieved", 2);
                else if (global::UnityEngine.PlayerPrefs.GetInt("HighestLevelAchieved") == 2)
                    global::UnityEngine.PlayerPrefs.SetInt("HighestLevelAchieved", 3);
                else if (global::UnityEngine.PlayerPrefs.GetInt("HighestLevelAchieved") == 3)
                    global::UnityEngine.PlayerPrefs.SetInt("HighestLevelAchieved", 4);
                else if (global::UnityEngine.PlayerPrefs.GetInt("HighestLevelAchieved") == 4)
                    global::UnityEngine.PlayerPrefs.SetInt("HighestLevelAchieved", 5);
                else if (global::UnityEngine.PlayerPrefs.GetInt("HighestLevelAchieved") == 5)
                    global::UnityEngine.PlayerPrefs.SetInt("HighestLevelAchieved", 6);
            }
        }
        if (other.gameObject.tag == "PizzaCollider")
        {
            other.gameObject.SetActive(false);
            audio.PlayOneShot(picksound);
            Pizza = Pizza + 1;
        }
        else if (other.gameObject.tag == "DonetCollider")
        {
            other.gameObject.SetActive(false);
            audio.PlayOneShot(picksound);
            Donut = Donut + 1;
        }
        else if (other.gameObject.tag == "IceCreamCollider")
        {
            other.gameObject.SetActive(false);
            audio.PlayOneShot(picksound);
            IceCream = IceCream + 1;
        }
    }
    /// <summary>
    /// Runs as a coroutine on collisions with objects tagged "Colliders". A hit counts only if
    /// three seconds have passed since the last counted one: a crash at 10 s counts, one at 12 s is
    /// ignored, and one at 13.5 s counts.
    /// </summary>
    public virtual global::System.Collections.IEnumerator OnCollisionEnter(UnityEngine.Collision other)
    {
        if (other.gameObject.tag == "Colliders")
        {
            float timeDiff = (global::UnityEngine.Time.time - lastTime);
            if (timeDiff >= 3)
            {
                lastTime = global::UnityEngine.Time.time;
                chance = chance - 1;
                CarDemage.SetActive(true);
                audio.PlayOneShot(cardemagesound);
                // Shows the lives picture that matches the new chance value.
                if (chance == 5)
                    mySkin.customStyles[8].normal.background = (UnityEngine.Texture2D) global::UnityEngine.Resources.Load("5");
                else if (chance == 4)
                    mySkin.customStyles[8].normal.background = (UnityEngine.Texture2D) global::UnityEngine.Resources.Load("4");
                else if (chance == 3)
                    mySkin.customStyles[8].normal.background = (UnityEngine.Texture2D) global::UnityEngine.Resources.Load("3");
                else if (chance == 2)
                    mySkin.customStyles[8].normal.background = (UnityEngine.Texture2D) global::UnityEngine.Resources.Load("2");
                else if (chance == 1)
                    mySkin.customStyles[8].normal.background = (UnityEngine.Texture2D) global::UnityEngine.Resources.Load("1");
                // The fifth counted crash takes chance to 0, shows the "0" picture and ends the
                // game like the timeout.
                if (chance < 1)
                {
                    mySkin.customStyles[8].normal.background = (UnityEngine.Texture2D) global::UnityEngine.Resources.Load("0");
                    gameOver = true;
                    global::AdsManager.ShowHeyzapInterstitial();
                    gameOverCounter = gameOverCounter + 1;
                    global::UnityEngine.Time.timeScale = 0;
                }
                // Keeps the damage effect on for one second of scaled time before hiding it.
                yield return new UnityEngine.WaitForSeconds(1f);
                CarDemage.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Sets both front steer angles from the chosen control. In wheel mode, angles from 0 to 90
    /// steer -5 (left) and 90 to 180 steer -10, mirrored for negative angles. Beyond ±180 no band
    /// matches and the steer angle stays as it was. In tilt mode, acceleration.x bands of 0.25 give
    /// 5, 10 or 15 degrees each way; 0.3 gives 10, and values past ±1 leave the angle unchanged.
    /// </summary>
    public virtual void SteerCar()
    {
        {
            if (global::UnityEngine.PlayerPrefs.GetString("TurnControl") == "steering")
            {
                if (wheelAngle > 0 && wheelAngle <= 90)
                {
                    FrontLeftWheel.steerAngle = (float) (0 - Streer);
                    FrontRightWheel.steerAngle = (float) (0 - Streer);
                }
                else if (wheelAngle > 90 && wheelAngle <= 180)
                {
                    FrontLeftWheel.steerAngle = (float) ((0 - Streer) * 2);
                    FrontRightWheel.steerAngle = (float) ((0 - Streer) * 2);
                }
                if (wheelAngle < 0 && wheelAngle >= -90)
                {
                    FrontLeftWheel.steerAngle = (float) Streer;
                    FrontRightWheel.steerAngle = (float) Streer;
                }
                else if (wheelAngle < -90 && wheelAngle >= -180)
                {
                    FrontLeftWheel.steerAngle = (float) (Streer * 2);
                    FrontRightWheel.steerAngle = (float) (Streer * 2);
                }
                if (wheelAngle == 0)
                {
                    FrontLeftWheel.steerAngle = (float) (0);
                    FrontRightWheel.steerAngle = (float) (0);
                }
            }
            else if (global::UnityEngine.PlayerPrefs.GetString("TurnControl") == "accelometer")
            {
                // Positive x, tilting right, gives a positive (rightward) steer angle.
                float h = global::UnityEngine.Input.acceleration.x;
                if (h == 0)
                {
                    FrontLeftWheel.steerAngle = (float) (0);
                    FrontRightWheel.steerAngle = (float) (0);
                }
                if (h > 0 && h <= 0.25)
                {
                    FrontLeftWheel.steerAngle = (float) Streer;
                    FrontRightWheel.steerAngle = (float) Streer;
                }
                else if (h > 0.25 && h <= 0.50)
                {
                    FrontLeftWheel.steerAngle = (float) (Streer * 2);
                    FrontRightWheel.steerAngle = (float) (Streer * 2);
                }
                else if (h > 0.50 && h <= 1)
                {
                    FrontLeftWheel.steerAngle = (float) (Streer * 3);
                    FrontRightWheel.steerAngle = (float) (Streer * 3);
                }
                if (h >= -0.25 && h < 0)
                {
                    FrontLeftWheel.steerAngle = (float) (0 - Streer);
                    FrontRightWheel.steerAngle = (float) (0 - Streer);
                }
                else if (h >= -0.50 && h < -0.25)
                {
                    FrontLeftWheel.steerAngle = (float) ((0 - Streer) * 2);
                    FrontRightWheel.steerAngle = (float) ((0 - Streer) * 2);
                }
                else if (h >= -1 && h < -.50)
                {
                    FrontLeftWheel.steerAngle = (float) ((0 - Streer) * 3);
                    FrontRightWheel.steerAngle = (float) ((0 - Streer) * 3);
                }
            }
        }
    }
    /// <summary>
    /// Current wheel rotation in degrees, positive when turned counter-clockwise.
    /// </summary>
    public virtual float GetAngle()
    {
        return wheelAngle;
    }
    /// <summary>
    /// Smaller screen side divided by Ratio, using integer division: 720 / 30 gives 24. A Ratio of
    /// 0 throws.
    /// </summary>
    public virtual int GetFontSize(int Ratio)
    {
        return global::UnityEngine.Mathf.Min(global::UnityEngine.Screen.width, global::UnityEngine.Screen.height) / Ratio;
    }
    /// <summary>
    /// Chooses a gear from the front-left wheel rpm. When EngineRPM reaches the maximum it takes
    /// the lowest gear whose rpm times ratio is below the maximum. When it drops to the minimum it
    /// takes the highest gear whose product is above the minimum. If no gear fits, the current gear
    /// stays. With ratios {4, 3, 2} and 300 rpm the products are 1200, 900 and 600, so an up-shift
    /// picks gear 1. EngineRPM is not recomputed, so both checks see the same value.
    /// </summary>
    public virtual void ShiftGears()
    {
        int AppropriateGear = 0;
        if (EngineRPM >= MaxEngineRPM)
        {
            AppropriateGear = CurrentGear;
            {
                int i = 0;
                for (; i < GearRatio.Length; i++)
                {
                    if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
                    {
                        AppropriateGear = i;
                        break;
                    }
                }
            }
            CurrentGear = AppropriateGear;
        }
        if (EngineRPM <= MinEngineRPM)
        {
            AppropriateGear = CurrentGear;
            for (int j = GearRatio.Length - 1; j >= 0; j--)
            {
                if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM)
                {
                    AppropriateGear = j;
                    break;
                }
            }
            CurrentGear = AppropriateGear;
        }
    }
    public virtual void Main()
    {
    }
}
