/*
 * Runs the cue ball in trick-shot levels. It aims the table cue (CueInBoard), draws guide lines by
 * sphere-casting from the ball, and on Strike fires the ball with an impulse. It also switches
 * between the cue, 2D, general and per-pocket cameras and their matching shadow objects. OnEnable
 * sets up the level from TrickUIController.Instance._currentLevel, with one path for CoinsStrike
 * and one for ball targets. On ball levels MoveCueToRundomBall spins the cue each physics step
 * until DrawDirectionLines finds a ball and snaps onto it. Every aim change ends in
 * DrawDirectionLines, which stores the aimed ball, the contact point and WatchPocket; Strike reads
 * these to pick a follow camera, while the static Constance fields hold the shared mode and
 * rotation state.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class WhiteBallController : MonoBehaviour
{
    [SerializeField] private GameObject _leftCameraController;
    [SerializeField] private GameObject _rightCameraController;
    [SerializeField] private GameSceneUIController _gameSceneUIController;
    [SerializeField] private GameObject _slowAim;
    [SerializeField] private Camera _camera2D;
    [SerializeField] private Camera _cameraPointStrikeWhiteBall;
    [SerializeField] private Camera _cameraStrikePower;
    [SerializeField] private Camera _cameraGeneralLeft;
    [SerializeField] private Camera _cameraGeneralRight;
    [SerializeField] private Camera _cameraInCue;
    /// <summary>
    /// Looked up by GetTexture, which reads indexes 0 to 15, so the array needs at least sixteen
    /// entries.
    /// </summary>
    [SerializeField] Texture[] textureWhiteBall;
    /// <summary>
    /// Same object as this controller's ball in the shown paths. Its position places the cue and
    /// its SphereCollider radius feeds Radius. StopMovingWhiteBalls freezes or frees it through
    /// this reference.
    /// </summary>
    [SerializeField] Rigidbody WhiteBall;
    [SerializeField] private TrickCoinsObjectController _trickCoinsObjectController;
    [SerializeField] private SpinController _spinController;
    [SerializeField] private GameObject _limitsLine;
    [SerializeField] private GameObject _clickCircle;
    /// <summary>
    /// Its CanStrike flag is the gate for aiming. RotateCenterBall and FastRotate do nothing while
    /// it is false, and Strike and StopTimerTrickModeTime clear it so a second shot cannot start
    /// mid-shot.
    /// </summary>
    [SerializeField] private StrikePower_3D _shotPowerScript;
    [SerializeField] private GameObject _targetLine;
    [SerializeField] private GameController _gameController;
    [SerializeField] private GameObject _click_one;
    /// <summary>
    /// Every pocket exposes ActiveCamera. Strike turns on only the pocket whose _eNamePocket equals
    /// WatchPocket. EnableGeneralCamera, CheckTimeActiveGeneralCamera, TrickLevelFaild and
    /// WinsLevel turn all of them off.
    /// </summary>
    [SerializeField] private List<PocketController> _allPocket;
    /// <summary>
    /// The three shadow objects are switched so that only the one matching the open view is on: 2D
    /// view, left general camera or right general camera.
    /// </summary>
    [SerializeField] private GameObject _shadowCamera2D;
    [SerializeField] private GameObject _shadowCameraRight;
    [SerializeField] private GameObject _shadowCameraLeft;

    /// <summary>
    /// Chooses the colour in ShowClickOnTheBall through GetColorClick; other code writes it before
    /// that call.
    /// </summary>
    public eTextureOnBall TextureClickOnTheBall;
    /// <summary>
    /// Centre for the click-feedback sprites in ShowClickOnTheBall; only x and y are used. Strike
    /// resets it to zero.
    /// </summary>
    public Vector3 PositionClickOntheBall;
    public GameObject CueInBoard;
    public GameObject CueInBoard_3D;
    /// <summary>
    /// Every aim and strike direction is the ball position minus this object's position, flattened
    /// to the table plane and normalized. Turning the cue therefore changes the aim only through
    /// where this object ends up.
    /// </summary>
    public GameObject PositionDetector;
    /// <summary>
    /// Drawn from the ball centre to the contact point found by the sphere cast, at a fixed z of
    /// -0.0836.
    /// </summary>
    [SerializeField] private LineRenderer LongLine;
    /// <summary>
    /// Short line from the contact point showing the cue ball's path after contact, bent 90 degrees
    /// from the object-ball path.
    /// </summary>
    [SerializeField] private LineRenderer LineDirectionWhiteBallAfterStrike;
    [SerializeField] private LineRenderer LineDirectionBallAfterStrike;
    [SerializeField] private LineRenderer LineDirectionBallAfterStrikeWhite;
    /// <summary>
    /// Long line along the object-ball path, drawn at z -0.11 and much further than the coloured
    /// guide.
    /// </summary>
    [SerializeField] private LineRenderer LineCheckPocket;
    [SerializeField] private GameObject WhiteCircle;
    [SerializeField] private GameObject ButtonChangeCamera2dOr3d;
    [SerializeField] private Material _materialWhiteBallHard;
    [SerializeField] private Material _materialWhiteBallSimple;

    /// <summary>
    /// Ball number of the first ball the cue ball touches after Strike. Set once per shot in
    /// OnCollisionEnter.
    /// </summary>
    public BallNumber FirstCollisionTrickShot;
    /// <summary>
    /// Pocket the object-ball path points at, set by the pocket cast in DrawOtherLine. Strike uses
    /// it to open that pocket's camera.
    /// </summary>
    private eNamePocketBot WatchPocket;
    /// <summary>
    /// Layers hit by the aim sphere cast. A hit whose tag contains "Ball" counts as an aimed ball;
    /// any other hit only ends the long line.
    /// </summary>
    public LayerMask layerMask;
    /// <summary>
    /// Layers for the 0.1-radius pocket cast in DrawOtherLine, whose hit tags name the pockets.
    /// </summary>
    public LayerMask layerMaskCheckPots;
    /// <summary>
    /// Centre of the cue ball at the moment of contact: the cast origin plus the unit aim direction
    /// times the hit distance. WhiteCircle is placed here and all guide lines start here.
    /// </summary>
    private Vector3 FinishPosWhiteBall;
    /// <summary>
    /// Reused by every cast in DrawDirectionLines. After a cast that misses, it still holds
    /// whatever the last call left in it.
    /// </summary>
    private RaycastHit HitInfo = new RaycastHit();
    private Ray ray = new Ray();
    /// <summary>
    /// Effective ball radius for the aim sphere cast, set in OnEnable. OnEnable computes it before
    /// MissionWindowPlay, whose DrawDirectionLines call casts with it.
    /// </summary>
    private float Radius;
    /// <summary>
    /// Offset added to the point where Strike applies its impulse. Any non-zero value pushes off
    /// the centre of mass, so the ball also gets torque. OnEnable resets it to zero.
    /// </summary>
    public Vector3 TrickShotAdd = Vector3.zero;
    /// <summary>
    /// Read by RotateCuePlayer. While it is false the cue is not turned, and the stored rotation is
    /// not rewritten.
    /// </summary>
    public bool DisplayTouched;
    /// <summary>
    /// When true, RotateCuePlayer ignores that call's mouse delta and clears the flag, so the first
    /// movement after a touch does not jolt the cue.
    /// </summary>
    public bool IsFirstTouch;
    public bool ClickOnTheBall { get; set; }
    public bool StartMonitoringCollisionWhiteBallTrickShot { get; set; }
    public bool WasStrikeTrickMode { get; set; }
    /// <summary>
    /// Shot strength read by Strike. It becomes (int)(Steps / 0.8) impulse steps of 0.031 each. For
    /// example, Steps = 40 gives 50 steps and an impulse of 1.55 along the aim direction.
    /// </summary>
    public int Steps;
    /// <summary>
    /// Centre of the aimed ball, rounded to two decimals in x and y. DrawOtherLine replaces its z
    /// before using it; here z keeps whatever value it had before.
    /// </summary>
    public Vector3 EndPos_Test;
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other code reaches through Instance.
    /// </summary>
    public static WhiteBallController Instance;

    /// <summary>
    /// Texture of the aimed ball, copied in DrawDirectionLines. DrawOtherLine turns it into the
    /// guide colour.
    /// </summary>
    private eTextureOnBall TextureOnLineRenderer;

    /// <summary>
    /// True when the latest aim cast hit an object whose tag contains "Ball". Strike uses it to
    /// decide between a pocket camera and the general camera.
    /// </summary>
    private bool WatchBall { get; set; }

    /// <summary>
    /// Handle to the CheckTimeActiveGeneralCamera timer. Several methods stop it through this
    /// handle before they switch cameras themselves.
    /// </summary>
    private Coroutine CheckTimeActiveGeneralCameraCoroutine;
   

    /// <summary>
    /// A set-only property. It puts the ball back on the table, clears WhiteInPocket, and reapplies
    /// the material and texture for the current quality: levels 2 and 3 get the hard material,
    /// others the simple one.
    /// </summary>
    public Vector3 PositionWhiteBall {
        set {
            gameObject.GetComponent<Ball>().WhiteInPocket = false;
            gameObject.transform.position = value;
            if (ProfilePlayer.GetQuality == 2 || ProfilePlayer.GetQuality == 3) {
                Material materialOriginal = Resources.Load("BallMaterial", typeof(Material)) as Material;
                gameObject.transform.GetComponent<MeshRenderer>().material = materialOriginal;
                gameObject.transform.GetComponent<MeshRenderer>().material = _materialWhiteBallHard;
                // Reading .material gives this renderer its own material instance, so setting
                // _MainTex retextures only this ball and not the shared asset.
                gameObject.GetComponent<Renderer>().material.SetTexture("_MainTex", GetTexture(gameObject.transform.GetComponent<Ball>().TextureOnBall));
            } else {
                Material materialOriginal = Resources.Load("BallMaterial", typeof(Material)) as Material;
                gameObject.transform.GetComponent<MeshRenderer>().material = materialOriginal;
                gameObject.transform.GetComponent<MeshRenderer>().material = _materialWhiteBallSimple;
                gameObject.GetComponent<Renderer>().material.SetTexture("_MainTex", GetTexture(gameObject.transform.GetComponent<Ball>().TextureOnBall));
            }
        }
    }

    public bool CanSlowAim { get; set; }

    public bool MissionWindowActive { get; set; }

    /// <summary>
    /// Puts the level into its aiming state each time the object is enabled. It clears the static
    /// touch flags in Constance so input from an earlier screen cannot carry over, and hides every
    /// camera except the 2D shadow. It then sets up either the coins layout or the ball layout for
    /// the current level.
    /// </summary>
    void OnEnable()
    {
        Constance.SlowAimTouch = false;
        Constance.ActiveCameraRotateTable = false;
        Constance.StrikePowerTouch = false;
        Constance.SpinControllerTouch = false;
        GeneralCameraWasActive = false;
        WatchPocket = eNamePocketBot.None;
        Constance.TrickShotGameMode = "3D";
        _camera2D.gameObject.SetActive(false);
        _shadowCamera2D.SetActive(true);
        _shadowCameraLeft.SetActive(false);
        _shadowCameraRight.SetActive(false);
        _slowAim.SetActive(true);
        _cameraPointStrikeWhiteBall.gameObject.SetActive(false);
        _cameraStrikePower.gameObject.SetActive(false);
        CueInBoard.SetActive(false);
        _cameraInCue.gameObject.SetActive(false);
        _cameraGeneralLeft.gameObject.SetActive(false);
        _leftCameraController.SetActive(false);
        _cameraGeneralRight.gameObject.SetActive(false);
        _rightCameraController.SetActive(false);
        _trickCoinsObjectController.gameObject.SetActive(false);
        TrickShotAdd = new Vector3(0, 0, 0);
        _targetLine.SetActive(true);
        WasStrikeTrickMode = false;

        // Scales the collider radius by the x scale only, which assumes uniform scale. A radius of
        // 0.5 at scale 0.1 gives a cast radius of 0.05.
        Radius = WhiteBall.GetComponent<SphereCollider>().radius * gameObject.transform.localScale.x;

        // Parks the cue at the ball's x and y with z set to -0.15. The same z is used by
        // SetPositionCueInBoard and the coins setup.
        Vector3 PosOffsetCueBoard = transform.position;
        PosOffsetCueBoard.z = -0.15f;
        CueInBoard.transform.position = PosOffsetCueBoard;

        // Must come after Radius is set, because MissionWindowPlay ends in DrawDirectionLines,
        // which sphere-casts with Radius.
        MissionWindowPlay();

        ClickOnTheBall = false;

        // Coins levels show no guide lines and hide the 2D/3D toggle. Instead they enable the
        // coins controller, which Strike later starts monitoring.
        if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike) {

            ButtonChangeCamera2dOr3d.gameObject.SetActive(false);

            Material materialOriginal = Resources.Load("BallMaterial", typeof(Material)) as Material;
            gameObject.transform.GetComponent<MeshRenderer>().material = materialOriginal;
            gameObject.GetComponent<Renderer>().material.SetTexture("_MainTex", GetTexture(gameObject.transform.GetComponent<Ball>().TextureOnBall));

            _limitsLine.SetActive(false);
            WhiteCircle.SetActive(false);
            WhiteCircle.SetActive(false);
            LongLine.gameObject.SetActive(false);
            LineDirectionWhiteBallAfterStrike.gameObject.SetActive(false);
            LineDirectionBallAfterStrike.gameObject.SetActive(false);
            LineDirectionBallAfterStrikeWhite.gameObject.SetActive(false);
            LineCheckPocket.gameObject.SetActive(false);
            _shotPowerScript.CanStrike = true;
            _trickCoinsObjectController.gameObject.SetActive(true);

        } else {

            ButtonChangeCamera2dOr3d.gameObject.SetActive(true);

            _limitsLine.SetActive(false);
            // Ball levels start from the level's stored ball position. The body is kinematic so it
            // stays put until Strike clears isKinematic.
            gameObject.transform.position = TrickUIController.Instance._currentLevel._positionWhiteBall;
            gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
            CueInBoard.transform.position = new Vector3(WhiteBall.transform.position.x, WhiteBall.transform.position.y, -0.15f);
            Quaternion RotateCue = CueInBoard.transform.rotation;
            RotateCue.eulerAngles = new Vector3(0, 1.3f, 0);
            CueInBoard.transform.rotation = RotateCue;

            _shotPowerScript.CanStrike = true;

            // Draws the guides once, 0.05 s after enabling. By then the ball has its level
            // position and the cue its rotation.
            DrawLineInStartCoroutine = StartCoroutine(DrawLineInStart());

            _spinController.DoPointStrike = false;
            // FoundBallStart must be true before the coroutine starts. That sends
            // MoveCueToRundomBall into its 1-degree spin and DrawDirectionLines into its start
            // branch, which stops the spin and snaps the cue onto the first ball it hits that is
            // not in a pocket.
            FoundBallStart = true;
            RotateCueToRandomBallCoroutine = StartCoroutine(MoveCueToRundomBall());
        }
        // Runs for both level types. In the coins case it hides the cue that MissionWindowPlay had
        // just activated.
        _spinController.DoPointStrike = false;
        CueInBoard.SetActive(false);
        _cameraInCue.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fires the shot in two phases. First it disables the aim cameras, makes the ball dynamic,
    /// locks out further strikes and starts pinning z. Then it tweens CueInBoard_3D back to its
    /// pre-strike position over 0.5 s. The impulse, sound, camera choice and score updates all run
    /// in the tween's completion callback, so the ball starts moving half a second after this call.
    /// </summary>
    public void Strike()
    {
        _cameraPointStrikeWhiteBall.gameObject.SetActive(false);
        _cameraStrikePower.gameObject.SetActive(false);

        // Stops any timer left running from an earlier shot before a new one may be started below.
        if (TrickUIController.Instance._currentLevel._eTargetType != eTarget.CoinsStrike && CheckTimeActiveGeneralCameraCoroutine != null) {
            StopCoroutine(CheckTimeActiveGeneralCameraCoroutine);
        }

        gameObject.transform.GetComponent<Rigidbody>().isKinematic = false;
        _shotPowerScript.CanStrike = false;
        _shotPowerScript.mouseDown = false;
        // From here on, Update forces the ball's z to Constance.PositionZBallsInTable every frame.
        FixPositionZWhiteBall = true;

        CueInBoard_3D.transform.DOMove(_shotPowerScript.StartPositionCueBeforeStrikePlayer, 0.5f).OnComplete(() =>
        {
            // Closes whichever general camera is open and clears GeneralCameraWasActive.
            // EnableGeneralCamera or the timer can then open a general camera again after the
            // shot.
            DeactiveCameraForRatate();
            if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike) {
                CueInBoard.SetActive(false);
                _cameraStrikePower.gameObject.SetActive(false);
                _camera2D.gameObject.SetActive(true);
                _shadowCamera2D.SetActive(true);
                _shadowCameraLeft.SetActive(false);
                _shadowCameraRight.SetActive(false);
                _gameSceneUIController.ChangeUICamera(eTypeCamera.camera2D);
                _slowAim.SetActive(false);

            } else {

                // WatchBall and WatchPocket come from the last DrawDirectionLines and
                // DrawOtherLine calls. A named pocket opens that pocket's camera and starts the
                // timer, which moves to the general camera about four seconds later.
                if (WatchBall) {
                    switch (WatchPocket) {
                        // The aimed path points at no named pocket, so the general camera opens at
                        // once and no timer is started.
                        case eNamePocketBot.None:
                            GeneralCameraWasActive = false;
                            EnableGeneralCamera();
                            CueInBoard.SetActive(false);
                            break;
                        case eNamePocketBot.UpLeft:
                            GeneralCameraWasActive = false;
                            CheckTimeActiveGeneralCameraCoroutine = StartCoroutine(CheckTimeActiveGeneralCamera());
                            CueInBoard.SetActive(false);
                            _cameraInCue.gameObject.SetActive(false);
                            _shadowCamera2D.SetActive(false);
                            _shadowCameraLeft.SetActive(false);
                            _shadowCameraRight.SetActive(false);
                            _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraPot_UpLeft);
                            foreach (var pocket in _allPocket) {
                                if (pocket._eNamePocket == eNamePocketBot.UpLeft)
                                    pocket.ActiveCamera(true);
                            }
                            break;
                        case eNamePocketBot.UpCenter:
                            GeneralCameraWasActive = false;
                            CheckTimeActiveGeneralCameraCoroutine = StartCoroutine(CheckTimeActiveGeneralCamera());
                            CueInBoard.SetActive(false);
                            _cameraInCue.gameObject.SetActive(false);
                            _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraPot_UpCenter);
                            foreach (var pocket in _allPocket) {
                                if (pocket._eNamePocket == eNamePocketBot.UpCenter)
                                    pocket.ActiveCamera(true);
                            }
                            break;
                        case eNamePocketBot.UpRight:
                            GeneralCameraWasActive = false;
                            CheckTimeActiveGeneralCameraCoroutine = StartCoroutine(CheckTimeActiveGeneralCamera());
                            CueInBoard.SetActive(false);
                            _cameraInCue.gameObject.SetActive(false);
                            _shadowCamera2D.SetActive(false);
                            _shadowCameraLeft.SetActive(false);
                            _shadowCameraRight.SetActive(false);
                            _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraPot_UpRight);
                            foreach (var pocket in _allPocket) {
                                if (pocket._eNamePocket == eNamePocketBot.UpRight)
                                    pocket.ActiveCamera(true);
                            }
                            break;
                        case eNamePocketBot.DownLeft:
                            GeneralCameraWasActive = false;
                            CheckTimeActiveGeneralCameraCoroutine = StartCoroutine(CheckTimeActiveGeneralCamera());
                            CueInBoard.SetActive(false);
                            _cameraInCue.gameObject.SetActive(false);
                            _shadowCamera2D.SetActive(false);
                            _shadowCameraLeft.SetActive(false);
                            _shadowCameraRight.SetActive(false);
                            _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraPot_DownLeft);
                            foreach (var pocket in _allPocket) {
                                if (pocket._eNamePocket == eNamePocketBot.DownLeft)
                                    pocket.ActiveCamera(true);
                            }
                            break;
                        case eNamePocketBot.DownCenter:
                            GeneralCameraWasActive = false;
                            CheckTimeActiveGeneralCameraCoroutine = StartCoroutine(CheckTimeActiveGeneralCamera());
                            CueInBoard.SetActive(false);
                            _cameraInCue.gameObject.SetActive(false);
                            _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraPot_DownCenter);
                            foreach (var pocket in _allPocket) {
                                if (pocket._eNamePocket == eNamePocketBot.DownCenter)
                                    pocket.ActiveCamera(true);
                            }
                            break;
                        case eNamePocketBot.DownRight:
                            GeneralCameraWasActive = false;
                            CheckTimeActiveGeneralCameraCoroutine = StartCoroutine(CheckTimeActiveGeneralCamera());
                            CueInBoard.SetActive(false);
                            _cameraInCue.gameObject.SetActive(false);
                            _shadowCamera2D.SetActive(false);
                            _shadowCameraLeft.SetActive(false);
                            _shadowCameraRight.SetActive(false);
                            _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraPot_DownRight);
                            foreach (var pocket in _allPocket) {
                                if (pocket._eNamePocket == eNamePocketBot.DownRight)
                                    pocket.ActiveCamera(true);
                            }
                            break;
                        // EnableGeneralCamera runs with GeneralCameraWasActive false here, so it
                        // stops the timer started two lines above and opens the general camera at
                        // once.
                        default:
                            GeneralCameraWasActive = false;
                            CheckTimeActiveGeneralCameraCoroutine = StartCoroutine(CheckTimeActiveGeneralCamera());
                            CueInBoard.SetActive(false);
                            _cameraInCue.gameObject.SetActive(false);
                            EnableGeneralCamera();
                            CueInBoard.SetActive(false);
                            break;
                    }
                } else {
                    // No ball was aimed at, so the follow camera is the general one straight away.
                    GeneralCameraWasActive = false;
                    EnableGeneralCamera();
                    CueInBoard.SetActive(false);
                }
                Constance.TrickShotGameMode = "3D";

                _camera2D.gameObject.SetActive(false);
            }
            ButtonChangeCamera2dOr3d.gameObject.SetActive(false);
            _slowAim.SetActive(false);
            // Restores the standard cue-camera rotation (0.6, 283.6, 90.3). The same rotation is
            // written wherever the cue camera is reset.
            Quaternion RotZ = _cameraInCue.transform.localRotation;
            RotZ.eulerAngles = new Vector3(0.6f, 283.6f, 90.3f);
            _cameraInCue.transform.localRotation = RotZ;
            PositionClickOntheBall = Vector3.zero;

            // Same direction the aim cast used: from PositionDetector to the ball, flattened to
            // the table plane and made unit length. The impulse therefore follows the drawn long
            // line.
            Vector3 forward = gameObject.transform.position - PositionDetector.transform.position;
            forward.z = 0;
            forward = forward.normalized;
            float StepLine = 0.031f;

            // The int cast truncates the step count. For example, Steps = 10 gives 12.5, which
            // becomes 12, for an impulse length of 0.372.
            int CountIteration = (int)(Steps / 0.8f);
            Vector3 StepMultiply = (forward * CountIteration) * StepLine;
            Vector3 HitPoint = gameObject.transform.position;
            // The impulse acts at the ball centre plus TrickShotAdd. A zero offset gives a pure
            // push; any other offset also adds spin torque.
            HitPoint += TrickShotAdd;
            gameObject.GetComponent<Rigidbody>().WakeUp();
            gameObject.transform.GetComponent<Rigidbody>().isKinematic = false;
            // Impulse mode changes velocity at once by force divided by mass. The body must be
            // non-kinematic here, which the line before ensures.
            gameObject.transform.GetComponent<Rigidbody>().AddForceAtPosition(StepMultiply, HitPoint, ForceMode.Impulse);

            SoundManager.Instance.PlaySound(SoundManager.Instance.StrikeCue);

            HitPoint = new Vector3(0, 0, 0);
            // Arms OnCollisionEnter so that the first ball hit from now on is stored in
            // FirstCollisionTrickShot.
            StartMonitoringCollisionWhiteBallTrickShot = true;

            // Ball levels flag a life to be deducted, count the strike, hide the target line,
            // reset spin and ask the game controller to watch the moving balls. Coins levels count
            // the strike and start coin monitoring instead.
            if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike || TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallTime) {
                WasStrikeTrickMode = true;
                GameSceneUIController.Instance.MinusCountLife = true;
                GameSceneUIController.Instance.AddCurrentCountStrike();
                _gameController.WhiteBallInPocket = false;
                _shotPowerScript.CanStrike = false;
                _shotPowerScript.mouseDown = false;
                _targetLine.SetActive(false);
                _spinController.ResetPositions();
                _gameController.CheckMovingBallsInTable(true);

            } else if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike) {

                GameSceneUIController.Instance.AddCurrentCountStrike();
                _gameController.WhiteBallInPocket = false;
                _shotPowerScript.CanStrike = false;
                _shotPowerScript.mouseDown = false;
                _targetLine.SetActive(false);
                _spinController.ResetPositions();
                _trickCoinsObjectController.StartMonitoringPosition = true;
                _trickCoinsObjectController.StartMonitoring(true);
            }
        });
    }

    /// <summary>
    /// Returns to aiming after a shot without re-enabling the object. StopAllCoroutines ends any
    /// spin or timer left running. Setting GeneralCameraWasActive to true keeps EnableGeneralCamera
    /// from acting until it is cleared again. The search spin is then restarted with
    /// FoundRandomBall set.
    /// </summary>
    public void ChangeStateFromCurrentPosition()
    {
        Constance.ActiveCameraRotateTable = false;
        GeneralCameraWasActive = true;
        StopAllCoroutines();
        if (CheckTimeActiveGeneralCameraCoroutine != null) {
            StopCoroutine(CheckTimeActiveGeneralCameraCoroutine);
        }
        WatchPocket = eNamePocketBot.None;
        Constance.TrickShotGameMode = "3D";
        _camera2D.gameObject.SetActive(false);
        _slowAim.SetActive(true);
        _cameraInCue.gameObject.SetActive(false);

        _gameController.ActiveButtonOpenSelectCueWindow();

        _shotPowerScript.CanStrike = true;
        SetPositionCueInBoard();

        // MoveCueToRundomBall takes its 2-degree, limited search only if FoundBallStart has been
        // cleared. Otherwise it takes the endless 1-degree start spin.
        FoundRandomBall = true;
        RotateCueToRandomBallCoroutine = StartCoroutine(MoveCueToRundomBall());
    }

    /// <summary>
    /// Plays impact sounds with a loudness value, and records the first ball struck after Strike.
    /// Tags are compared exactly here, while DrawDirectionLines matches any tag containing "Ball".
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "bumper") {
            var CurVelocity = gameObject.GetComponent<Rigidbody>().velocity;
            // The loudness value is the sum of the absolute velocity components, not the speed. A
            // velocity of (1, -2, 0) gives 3.
            var Force = Mathf.Abs(CurVelocity.x) + Mathf.Abs(CurVelocity.y) + Mathf.Abs(CurVelocity.z);
            SoundManager.Instance.PlayCollisionBallWidthBumpper(Force);
        }

        if (collision.gameObject.tag == "Ball") {
            var CurVelocity = GetComponent<Rigidbody>().velocity;
            var Force = Mathf.Abs(CurVelocity.x) + Mathf.Abs(CurVelocity.y) + Mathf.Abs(CurVelocity.z);
            SoundManager.Instance.PlayCollisionBallWidthBall(Force);

            // Clearing the flag right after the first ball contact means later contacts in the
            // same shot do not overwrite FirstCollisionTrickShot.
            if (StartMonitoringCollisionWhiteBallTrickShot) {
                FirstCollisionTrickShot = collision.gameObject.GetComponent<Ball>().BallNumber;
                StartMonitoringCollisionWhiteBallTrickShot = false;
            }
        }
    }

    /// <summary>
    /// Guard shared by EnableGeneralCamera and CheckTimeActiveGeneralCamera: neither switches
    /// cameras while it is true. Opening a general camera sets it; DeactiveCameraForRatate and
    /// Strike clear it.
    /// </summary>
    public bool GeneralCameraWasActive { get; set; }

    /// <summary>
    /// Opens the general camera on the side where the contact marker WhiteCircle lies. x greater
    /// than zero picks the right camera, and zero or less picks the left. It first stops the timer
    /// and all pocket cameras so no other view competes. Nothing happens while
    /// GeneralCameraWasActive is true.
    /// </summary>
    public void EnableGeneralCamera()
    {
        if (!GeneralCameraWasActive) {
            if (CheckTimeActiveGeneralCameraCoroutine != null) {
                StopCoroutine(CheckTimeActiveGeneralCameraCoroutine);
            }
            foreach (var pocket in _allPocket) {
                pocket.ActiveCamera(false);
            }

            if (WhiteCircle.transform.position.x > 0) {
                _rightCameraController.SetActive(true);
                _cameraGeneralRight.gameObject.SetActive(true);
                _cameraGeneralRight.fieldOfView = 31.5f;

                _shadowCamera2D.SetActive(false);
                _shadowCameraLeft.SetActive(false);
                _shadowCameraRight.SetActive(true);

                _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraGeneralRight);

                _cameraInCue.gameObject.SetActive(false);
                GeneralCameraWasActive = true;

            } else {
                _leftCameraController.SetActive(true);
                _cameraGeneralLeft.gameObject.SetActive(true);
                _cameraGeneralLeft.fieldOfView = 31.5f;

                _shadowCamera2D.SetActive(false);
                _shadowCameraLeft.SetActive(true);
                _shadowCameraRight.SetActive(false);

                _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraGeneralLeft);

                _cameraInCue.gameObject.SetActive(false);
                GeneralCameraWasActive = true;
            }
        }
    }

    /// <summary>
    /// Shows the cue and the cue camera with the standard pose: local position (8, -0.06, -1.2) and
    /// the usual rotation. It also turns on the strike-point and strike-power cameras.
    /// </summary>
    public void ActiveCueInBoardAndCueCamera()
    {
        CueInBoard.SetActive(true);
        _cameraInCue.transform.localPosition = new Vector3(8f, -0.06f, -1.2f);
        _cameraInCue.gameObject.SetActive(true);
        _cameraStrikePower.gameObject.SetActive(true);
        _cameraPointStrikeWhiteBall.gameObject.SetActive(true);

        Quaternion RotZ = _cameraInCue.transform.localRotation;
        RotZ.eulerAngles = new Vector3(0.6f, 283.6f, 90.3f);
        _cameraInCue.transform.localRotation = RotZ;

        _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraInCue);
    }


    /// <summary>
    /// Toggles the static mode string that RotateCuePlayer and DrawDirectionLines branch on. 2D
    /// shows the top camera with its shadow object. 3D returns to the cue camera and leaves the
    /// shadow objects as they were.
    /// </summary>
    public void ChangeCamera2DOr3D()
    {
        if (Constance.TrickShotGameMode == "3D") {

            Constance.TrickShotGameMode = "2D";
            _camera2D.gameObject.SetActive(true);
            _shadowCamera2D.SetActive(true);
            _shadowCameraLeft.SetActive(false);
            _shadowCameraRight.SetActive(false);
            _slowAim.SetActive(true);
            _cameraInCue.gameObject.SetActive(false);

            _gameSceneUIController.ChangeUICamera(eTypeCamera.camera2D);

        } else {

            Constance.TrickShotGameMode = "3D";
            _slowAim.SetActive(true);

            _camera2D.gameObject.SetActive(false);
            _cameraInCue.gameObject.SetActive(true);
            _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraInCue);
        }
    }

    /// <summary>
    /// Closes the general camera after a shot. If the right controller is not active it assumes the
    /// left one is open. Either way GeneralCameraWasActive is cleared so a new general view can
    /// open later.
    /// </summary>
    public void DeactiveCameraForRatate()
    {
        Constance.ActiveCameraRotateTable = false;
        _cameraInCue.gameObject.SetActive(true);
        if (_rightCameraController.activeSelf) {
            _cameraGeneralRight.gameObject.SetActive(false);
            _rightCameraController.SetActive(false);
            GeneralCameraWasActive = false;
        } else {
            _leftCameraController.SetActive(false);
            _cameraGeneralLeft.gameObject.SetActive(false);
            _cameraInCue.gameObject.SetActive(true);
            GeneralCameraWasActive = false;
        }
    }

    /// <summary>
    /// Toggles the free table-rotation view. While Constance.ActiveCameraRotateTable is true,
    /// RotateCuePlayer and FastRotate ignore input. Turning it off restores the cue camera and
    /// moves the cue to the ball at z -0.19. Turning it on opens the general camera on the side of
    /// WhiteCircle's x, as EnableGeneralCamera does, but without changing the UI camera.
    /// </summary>
    public void ChangeCameraForRatate()
    {
        if (Constance.ActiveCameraRotateTable) {
            Constance.ActiveCameraRotateTable = false;
            if (_rightCameraController.activeSelf) {
                _cameraGeneralRight.gameObject.SetActive(false);
                _rightCameraController.SetActive(false);

                // Leaves on the shadow object for the side that was just closed, right here and
                // left in the other branch.
                _shadowCamera2D.SetActive(false);
                _shadowCameraLeft.SetActive(false);
                _shadowCameraRight.SetActive(true);

                _cameraInCue.transform.localPosition = new Vector3(8f, -0.06f, -1.2f);
                _cameraInCue.gameObject.SetActive(true);
                GeneralCameraWasActive = false;
                Quaternion RotZ = _cameraInCue.transform.localRotation;
                RotZ.eulerAngles = new Vector3(0.6f, 283.6f, 90.3f);
                _cameraInCue.transform.localRotation = RotZ;
                CueInBoard.transform.position = new Vector3(WhiteBall.transform.position.x, WhiteBall.transform.position.y, -0.19f);
            } else {
                _leftCameraController.SetActive(false);
                _cameraGeneralLeft.gameObject.SetActive(false);

                _shadowCamera2D.SetActive(false);
                _shadowCameraLeft.SetActive(true);
                _shadowCameraRight.SetActive(false);

                _cameraInCue.transform.localPosition = new Vector3(8f, -0.06f, -1.2f);
                _cameraInCue.gameObject.SetActive(true);
                GeneralCameraWasActive = false;
                Quaternion RotZ = _cameraInCue.transform.localRotation;
                RotZ.eulerAngles = new Vector3(0.6f, 283.6f, 90.3f);
                _cameraInCue.transform.localRotation = RotZ;
                CueInBoard.transform.position = new Vector3(WhiteBall.transform.position.x, WhiteBall.transform.position.y, -0.19f);
            }
        } else {
            Constance.ActiveCameraRotateTable = true;
            _cameraInCue.gameObject.SetActive(false);
            if (WhiteCircle.transform.position.x > 0) {
                _rightCameraController.SetActive(true);
                _cameraGeneralRight.gameObject.SetActive(true);
                _cameraGeneralRight.fieldOfView = 31.5f;

                _shadowCamera2D.SetActive(false);
                _shadowCameraLeft.SetActive(false);
                _shadowCameraRight.SetActive(true);

                _cameraInCue.gameObject.SetActive(false);
                GeneralCameraWasActive = true;
            } else {
                _leftCameraController.SetActive(true);
                _cameraGeneralLeft.gameObject.SetActive(true);
                _cameraGeneralLeft.fieldOfView = 31.5f;

                _shadowCamera2D.SetActive(false);
                _shadowCameraLeft.SetActive(true);
                _shadowCameraRight.SetActive(false);

                _cameraInCue.gameObject.SetActive(false);
                GeneralCameraWasActive = true;
            }
        }
    }

    /// <summary>
    /// After a failed coins attempt, returns to the cue camera with the cue visible and the
    /// slow-aim control hidden.
    /// </summary>
    public void FaildCoinsLevel()
    {
        _camera2D.gameObject.SetActive(false);
        _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraInCue);
        _slowAim.SetActive(false);
        CueInBoard.SetActive(true);
    }

    /// <summary>
    /// Closes the general and pocket cameras and restores the cue camera in its standard local
    /// position, with the cue visible.
    /// </summary>
    public void TrickLevelFaild()
    {
        _cameraGeneralLeft.gameObject.SetActive(false);
        _leftCameraController.SetActive(false);
        _cameraGeneralRight.gameObject.SetActive(false);
        _rightCameraController.SetActive(false);

        foreach (var pocket in _allPocket) {
            pocket.ActiveCamera(false);
        }


        CueInBoard.SetActive(true);
        _cameraInCue.transform.localPosition = new Vector3(8f, -0.06f, -1.2f);
        _cameraInCue.gameObject.SetActive(true);
        _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraInCue);
    }

    /// <summary>
    /// StopAllCoroutines comes first so a running search spin or camera timer cannot switch views
    /// after the level is won. The method then shows only the cue camera and hides CueInBoard_3D,
    /// slow aim and every shadow object.
    /// </summary>
    public void WinsLevel()
    {
        StopAllCoroutines();

        _cameraPointStrikeWhiteBall.gameObject.SetActive(false);
        _cameraStrikePower.gameObject.SetActive(false);

        _cameraGeneralLeft.gameObject.SetActive(false);
        _leftCameraController.SetActive(false);
        _cameraGeneralRight.gameObject.SetActive(false);
        _rightCameraController.SetActive(false);

        foreach (var pocket in _allPocket) {
            pocket.ActiveCamera(false);
        }

        CueInBoard.SetActive(true);
        _cameraInCue.transform.localPosition = new Vector3(8f, -0.06f, -1.2f);
        _cameraInCue.gameObject.SetActive(true);
        _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraInCue);
        _shadowCamera2D.SetActive(false);
        _shadowCameraLeft.SetActive(false);
        _shadowCameraRight.SetActive(false);
        CueInBoard_3D.SetActive(false);
        _slowAim.SetActive(false);
    }

    /// <summary>
    /// Handle used by DrawDirectionLines and by the coroutine itself to stop the cue spin once a
    /// ball is found.
    /// </summary>
    private Coroutine RotateCueToRandomBallCoroutine;
    private Coroutine DrawLineInStartCoroutine;

    /// <summary>
    /// Turns the cue every physics step while DrawDirectionLines looks for a ball. The axis (0, 0,
    /// 90) normalizes to +z, and multiplying on the right applies the step in the cue's local
    /// frame. Neither loop ends on its own terms; it stops when DrawDirectionLines or the search
    /// limit stops the coroutine.
    /// </summary>
    public IEnumerator MoveCueToRundomBall()
    {
        if (FoundBallStart) {
            while (true) {
                yield return new WaitForFixedUpdate();
                _targetLine.SetActive(false);
                // Start spin: one degree per fixed step, with no limit. DrawDirectionLines'
                // FoundBallStart branch stops it as soon as the cast hits a ball that is not in a
                // pocket.
                var stepRotation = Quaternion.AngleAxis(1f, new Vector3(0, 0, 90));
                CueInBoard.transform.rotation *= stepRotation;
                DrawDirectionLines();
            }
        } else {
            float Value = 0;
            // The camera masks are switched off while searching. DrawDirectionLines switches them
            // back on when it finds a ball.
            _leftCameraController.transform.GetComponent<CameraRotatePlayer>().ChangeMaskCamera(false);
            _rightCameraController.transform.GetComponent<CameraRotatePlayer>().ChangeMaskCamera(false);
            while (true) {
                yield return new WaitForFixedUpdate();
                _targetLine.SetActive(false);
                var stepRotation = Quaternion.AngleAxis(2f, new Vector3(0, 0, 90));
                Value++;
                // Value counts steps of two degrees, so 360 steps is 720 degrees, two full turns
                // with no ball found. The coroutine then stops itself and restores the cue camera.
                // Stopping a coroutine from inside only takes effect at its next yield, so the
                // rotation and redraw below still run once, with FoundRandomBall already cleared.
                if (Value >= 360) {
                    StopCoroutine(RotateCueToRandomBallCoroutine);
                    FoundRandomBall = false;
                    _targetLine.SetActive(true);
                    CueInBoard.SetActive(true);
                    _cameraInCue.transform.localPosition = new Vector3(8f, -0.06f, -1.2f);
                    _cameraInCue.gameObject.SetActive(true);
                    _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraInCue);
                    ButtonChangeCamera2dOr3d.gameObject.SetActive(true);
                }
                CueInBoard.transform.rotation *= stepRotation;
                DrawDirectionLines();
            }
        }
    }

    /// <summary>
    /// Set while the limited search runs. It sends DrawDirectionLines into its branch that snaps
    /// the cue to the first ball found and restores the cue camera.
    /// </summary>
    public bool FoundRandomBall { get; set; }
    /// <summary>
    /// Set by OnEnable for ball levels. It sends DrawDirectionLines into its start branch, which
    /// snaps the cue with RotateCenterBallStart and clears this flag.
    /// </summary>
    public bool FoundBallStart { get; set; }
    public bool FastRotateTrue { get; set; }
    /// <summary>
    /// Turns the cue, or moves the cue camera, from the mouse axes. It does nothing while the
    /// rotate-table view is on. In 2D it needs no spin drag, no pending point strike and a
    /// non-coins level. In 3D it needs no spin drag and a non-coins level.
    /// </summary>
    public void RotateCuePlayer()
    {
        if (!Constance.ActiveCameraRotateTable) {
            if (Constance.TrickShotGameMode == "2D") {
                if (!_spinController.MouseDown && !(TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike) && !_spinController.DoPointStrike) {
                    float angleDelta = 0.0F; // 0.0F, so result will be Float type.

                    Quaternion AngleCueInBoardSecond = CueInBoard.transform.rotation;

                    if (DisplayTouched && !IsFirstTouch) {
                        // The larger of the two axis deltas sets the turn. Its sign is flipped by
                        // which side of the ball the pointer is on, so a drag turns the cue the
                        // same way around the ball from any side.
                        if (Mathf.Abs(Input.GetAxis("Mouse X")) > Mathf.Abs(Input.GetAxis("Mouse Y"))) {
                            angleDelta = Input.GetAxis("Mouse X");
                            if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y > transform.position.y)
                                angleDelta = -angleDelta;
                        } else {
                            angleDelta = Input.GetAxis("Mouse Y");
                            if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x < transform.position.x)
                                angleDelta = -angleDelta;
                        }

                        var Taheler = 1.4f;

                        Taheler *= Constance.SpeedRotateCueInBoard_2D_TrickShot;

                        // Dividing by 1.4 times the speed setting: at 0.55, set while a ball is
                        // aimed at, Taheler is 0.77 and a delta of 0.5 turns 0.649 degrees. At
                        // 1.1, set when no ball is aimed, Taheler is 1.54 and the same delta turns
                        // only 0.325 degrees.
                        angleDelta *= (1 / Taheler);
                    }
                    else {
                        IsFirstTouch = false;
                    }

                    if (DisplayTouched) {
                        AngleCueInBoardSecond.eulerAngles = new Vector3(AngleCueInBoardSecond.eulerAngles.x, AngleCueInBoardSecond.eulerAngles.y, AngleCueInBoardSecond.eulerAngles.z + angleDelta);
                        CueInBoard.transform.rotation = AngleCueInBoardSecond;
                        if (angleDelta != 0) {

                            DrawDirectionLines();
                        }

                    }
                }
            } else {
                if (!_spinController.MouseDown && !(TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike)) {

                    // In 3D, any accepted drag first closes an open general camera, so the cue
                    // camera view takes over.
                    if (_cameraGeneralLeft.gameObject.activeSelf || _cameraGeneralRight.gameObject.activeSelf) {
                        _cameraGeneralLeft.gameObject.SetActive(false);
                        _leftCameraController.SetActive(false);
                        _cameraGeneralRight.gameObject.SetActive(false);
                        _rightCameraController.SetActive(false);
                    }
                    float angleDelta = 0.0F; // 0.0F, so result will be Float type.
                    float mouseDeltaY = 0.0F; // 0.0F, so result will be Float type.
                    Quaternion AngleBeforeDrag = CueInBoard.transform.rotation;
                    Quaternion AngleCurrentPositionCamera = _cameraInCue.transform.localRotation;
                    if (DisplayTouched && !IsFirstTouch) {
                        if (Mathf.Abs(Input.GetAxis("Mouse X")) > Mathf.Abs(Input.GetAxis("Mouse Y"))) {
                            angleDelta = Input.GetAxis("Mouse X");
                            // Horizontal drags scale by the inverse distance to the contact marker
                            // times the speed setting, with distances of 0.5 or less treated as
                            // 0.6. For example, distance 2, speed 0.55 and delta 1 turn 0.275
                            // degrees; distance 0.3 turns about 0.917 degrees.
                            var NewDistance = Vector2.Distance(WhiteCircle.transform.position, WhiteBall.transform.position);
                            if (Vector2.Distance(WhiteCircle.transform.position, WhiteBall.transform.position) <= 0.5f) {
                                NewDistance = 0.6f;
                            }
                            angleDelta *= ((1 / NewDistance) * Constance.SpeedRotateCueInBoard_2D_TrickShot);
                            // In 3D, horizontal drags turn the cue only on BallStrike and BallTime
                            // levels.
                            if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike || TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallTime) {
                                AngleBeforeDrag.eulerAngles = new Vector3(AngleBeforeDrag.eulerAngles.x, AngleBeforeDrag.eulerAngles.y, AngleBeforeDrag.eulerAngles.z + angleDelta);
                                CueInBoard.transform.rotation = AngleBeforeDrag;
                                if (angleDelta != 0) {
                                    DrawDirectionLines();
                                }
                            }
                        } else if (Mathf.Abs(Input.GetAxis("Mouse Y")) > Mathf.Abs(Input.GetAxis("Mouse X")) && !_slowAim.transform.GetComponent<SlowAim>().Move) {
                            // Both the current and the proposed z are rounded to one decimal and
                            // tested against -1.2f and -3.5f. A move that would leave that band is
                            // dropped, not clamped. Each unit of delta changes z by 0.04, yaw by
                            // -0.2 degrees and local x by -0.09.
                            if (System.Math.Round(_cameraInCue.transform.position.z, 1) <= -1.2f && System.Math.Round(_cameraInCue.transform.position.z, 1) >= -3.5f) {
                                mouseDeltaY = Input.GetAxis("Mouse Y");
                                var posz = _cameraInCue.transform.position.z + mouseDeltaY * 0.04f;
                                var roty = AngleCurrentPositionCamera.eulerAngles.y - (mouseDeltaY * 0.2f);
                                var posx = _cameraInCue.transform.localPosition.x - mouseDeltaY * 0.09f;
                                if (System.Math.Round(posz, 1) <= -1.2f && System.Math.Round(posz, 1) >= -3.5f) {
                                    // Sets world z with world y at 0, then overwrites local x and
                                    // y while keeping the new local z. The order of these two
                                    // writes matters.
                                    _cameraInCue.transform.position = new Vector3(_cameraInCue.transform.position.x, 0, posz);
                                    AngleCurrentPositionCamera.eulerAngles = new Vector3(AngleCurrentPositionCamera.eulerAngles.x, roty, AngleCurrentPositionCamera.eulerAngles.z);
                                    _cameraInCue.transform.localRotation = AngleCurrentPositionCamera;
                                    _cameraInCue.transform.localPosition = new Vector3(posx, -0.06f, _cameraInCue.transform.localPosition.z);
                                }
                            }
                        }
                    } else {
                        IsFirstTouch = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recomputes aim and guides for the current cue direction. Each branch sphere-casts from the
    /// ball centre along the PositionDetector-to-ball direction, up to 3000 units against
    /// layerMask. On a hit it moves WhiteCircle to the contact point and draws the long line. If
    /// the cast misses, nothing is updated. The flags decide what a ball hit does: the normal
    /// branch draws the full guides, and the search branches snap the cue onto the ball.
    /// </summary>
    private void DrawDirectionLines()
    {
        if (!FoundRandomBall && !FoundBallStart) {
            Vector3 Diraction = gameObject.transform.position - PositionDetector.transform.position;
            Diraction.z = 0;
            Diraction = Diraction.normalized;

            Vector3 LinePosition = transform.position;
            LinePosition.z = -0.0836f;

            LongLine.SetPosition(0, LinePosition);

            ray.origin = transform.position;
            ray.direction = Diraction;

            // A sphere cast's hit distance is how far the sphere's centre travels before touching.
            // Origin plus direction times distance is therefore where the cue ball's centre sits
            // at contact, not the touched surface point.
            if (Physics.SphereCast(ray, Radius, out HitInfo, 3000f, layerMask)) {
                FinishPosWhiteBall = ray.origin + ray.direction.normalized * HitInfo.distance;
                FinishPosWhiteBall.z = -0.0836f;
                WhiteCircle.transform.position = FinishPosWhiteBall;

                LongLine.SetPosition(1, FinishPosWhiteBall);
                if (HitInfo.transform.tag.Contains("Ball")) {
                    WatchBall = true;
                    _gameController._ballNumberAim = HitInfo.collider.GetComponent<Ball>().BallNumber;
                    // The rotation speed setting changes with what is aimed at: 0.55 on a ball,
                    // otherwise 1.1 in 2D or 4 in 3D. RotateCuePlayer reads it on the next drag.
                    Constance.SpeedRotateCueInBoard_2D_TrickShot = 0.55f;
                    var hitBall = HitInfo.collider.GetComponent<Ball>();
                    // Rounds through decimal to two places. Math.Round on decimal rounds halves to
                    // even, so 0.125 becomes 0.12 and 0.135 becomes 0.14.
                    var roundedX = (float)System.Math.Round((decimal)hitBall.transform.position.x, 2);
                    var roundedY = (float)System.Math.Round((decimal)hitBall.transform.position.y, 2);
                    EndPos_Test = new Vector3(roundedX, roundedY, EndPos_Test.z);
                    TextureOnLineRenderer = hitBall.TextureOnBall;
                    _targetLine.SetActive(true);
                    // Draws the object-ball, cue-ball and pocket lines from the contact point.
                    // Non-ball hits instead disable those renderers below.
                    DrawOtherLine(LinePosition);
                } else {
                    WatchBall = false;
                    if (Constance.TrickShotGameMode == "2D")
                        Constance.SpeedRotateCueInBoard_2D_TrickShot = 1.1f;
                    else
                        Constance.SpeedRotateCueInBoard_2D_TrickShot = 4f;
                    _gameController._ballNumberAim = BallNumber.None;
                    LineDirectionWhiteBallAfterStrike.enabled = false;
                    LineDirectionBallAfterStrike.enabled = false;
                    LineDirectionBallAfterStrikeWhite.enabled = false;
                    LineCheckPocket.enabled = false;
                }
            }

        } else if (FoundRandomBall) {
            Vector3 Diraction = gameObject.transform.position - PositionDetector.transform.position;
            Diraction.z = 0;
            Diraction = Diraction.normalized;

            Vector3 LinePosition = transform.position;
            LinePosition.z = -0.0836f;

            LongLine.SetPosition(0, LinePosition);

            ray.origin = transform.position;
            ray.direction = Diraction;

            if (Physics.SphereCast(ray, Radius, out HitInfo, 3000f, layerMask)) {
                FinishPosWhiteBall = ray.origin + ray.direction.normalized * HitInfo.distance;
                FinishPosWhiteBall.z = -0.0836f;
                WhiteCircle.transform.position = FinishPosWhiteBall;

                LongLine.SetPosition(1, FinishPosWhiteBall);
                if (HitInfo.transform.tag.Contains("Ball")) {
                    WatchBall = true;
                    _gameController._ballNumberAim = HitInfo.collider.GetComponent<Ball>().BallNumber;
                    var hitBall = HitInfo.collider.GetComponent<Ball>();

                    var roundedX = (float)System.Math.Round((decimal)hitBall.transform.position.x, 2);
                    var roundedY = (float)System.Math.Round((decimal)hitBall.transform.position.y, 2);
                    EndPos_Test = new Vector3(roundedX, roundedY, EndPos_Test.z);
                    // Balls already in a pocket are skipped, and the search spin keeps turning
                    // past them.
                    if (hitBall.BallInPocket == eInPocket.None) {

                        TextureOnLineRenderer = hitBall.TextureOnBall;


                        // FoundRandomBall is cleared only when a handle exists. The clear comes
                        // before RotateCenterBall, whose immediate DrawDirectionLines call then
                        // takes the normal branch and draws the full guides.
                        if (RotateCueToRandomBallCoroutine != null) {
                            StopCoroutine(RotateCueToRandomBallCoroutine);
                            FoundRandomBall = false;
                        }

                        // Snaps the cue onto the found ball's centre and then restores the
                        // standard cue-camera pose. It also re-enables the camera masks that the
                        // search had turned off and closes both general cameras.
                        RotateCenterBall(hitBall.gameObject.transform.position);
                        _cameraInCue.transform.localPosition = new Vector3(8f, -0.06f, -1.2f);
                        _cameraInCue.gameObject.SetActive(true);
                        _leftCameraController.transform.GetComponent<CameraRotatePlayer>().ChangeMaskCamera(true);
                        _rightCameraController.transform.GetComponent<CameraRotatePlayer>().ChangeMaskCamera(true);

                        _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraInCue);
                        Quaternion RotZ = _cameraInCue.transform.localRotation;
                        RotZ.eulerAngles = new Vector3(0.6f, 283.6f, 90.3f);
                        _cameraInCue.transform.localRotation = RotZ;
                        ButtonChangeCamera2dOr3d.gameObject.SetActive(true);
                        _cameraPointStrikeWhiteBall.gameObject.SetActive(true);
                        _cameraStrikePower.gameObject.SetActive(true);
                        _cameraGeneralLeft.gameObject.SetActive(false);
                        _leftCameraController.SetActive(false);
                        _cameraGeneralRight.gameObject.SetActive(false);
                        _rightCameraController.SetActive(false);
                    }
                }
                else {
                    WatchBall = false;
                    _gameController._ballNumberAim = BallNumber.None;
                    LineDirectionWhiteBallAfterStrike.enabled = false;
                    LineDirectionBallAfterStrike.enabled = false;
                    LineDirectionBallAfterStrikeWhite.enabled = false;
                    LineCheckPocket.enabled = false;
                }
            }
        } else if (FoundBallStart) {
            Vector3 Diraction = gameObject.transform.position - PositionDetector.transform.position;
            Diraction.z = 0;
            Diraction = Diraction.normalized;

            Vector3 LinePosition = transform.position;
            LinePosition.z = -0.0836f;

            LongLine.SetPosition(0, LinePosition);

            ray.origin = transform.position;
            ray.direction = Diraction;

            if (Physics.SphereCast(ray, Radius, out HitInfo, 3000f, layerMask)) {
                FinishPosWhiteBall = ray.origin + ray.direction.normalized * HitInfo.distance;
                FinishPosWhiteBall.z = -0.0836f;
                WhiteCircle.transform.position = FinishPosWhiteBall;

                LongLine.SetPosition(1, FinishPosWhiteBall);
                if (HitInfo.transform.tag.Contains("Ball")) {
                    WatchBall = true;
                    _gameController._ballNumberAim = HitInfo.collider.GetComponent<Ball>().BallNumber;
                    var hitBall = HitInfo.collider.GetComponent<Ball>();

                    var roundedX = (float)System.Math.Round((decimal)hitBall.transform.position.x, 2);
                    var roundedY = (float)System.Math.Round((decimal)hitBall.transform.position.y, 2);
                    EndPos_Test = new Vector3(roundedX, roundedY, EndPos_Test.z);
                    if (hitBall.BallInPocket == eInPocket.None) {

                        TextureOnLineRenderer = hitBall.TextureOnBall;


                        if (RotateCueToRandomBallCoroutine != null) {
                            StopCoroutine(RotateCueToRandomBallCoroutine);
                        }
                        // Clearing FoundBallStart before RotateCenterBallStart means its
                        // completion redraw takes the normal branch.
                        FoundBallStart = false;
                        RotateCenterBallStart(hitBall.gameObject.transform.position);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws the object-ball, cue-ball and pocket-check lines from the latest contact point, and
    /// sets WatchPocket. velocityDir runs from the contact centre to the aimed ball's centre and is
    /// not normalized. Its length is the centre-to-centre distance at contact, so every length
    /// below scales with ball size.
    /// </summary>
    public void DrawOtherLine(Vector3 linePos)
    {
        // Colors Long Line
        RaycastHit hitLine = new RaycastHit();
        var longLineColor = GetColorLongLine(TextureOnLineRenderer);
        // The object-ball guide fades from alpha 250 at the ball to 0 at its end, in the aimed
        // ball's colour.
        LineDirectionBallAfterStrike.SetColors(new Color32(longLineColor.r, longLineColor.g, longLineColor.b, 250), new Color32(longLineColor.r, longLineColor.g, longLineColor.b, 0));
        WhiteCircle.GetComponent<LineRenderer>().enabled = true;
        var currentEndPos_Test = EndPos_Test;
        currentEndPos_Test.z = -0.0836f;

        Vector3 velocityDir = currentEndPos_Test - FinishPosWhiteBall;
        Ray ray = new Ray(currentEndPos_Test, velocityDir);
        // Both coloured guides and the check line start a tenth of velocityDir beyond the aimed
        // ball's centre.
        var startLongLinePoint = ray.origin + 0.1f * velocityDir;
        LineDirectionBallAfterStrike.SetPosition(0, startLongLinePoint);
        LineDirectionBallAfterStrikeWhite.SetPosition(0, startLongLinePoint);
        LineCheckPocket.SetPosition(0, new Vector3(startLongLinePoint.x, startLongLinePoint.y, -0.11f));

        Vector3 velocityDirWhiteBallAfterHit = currentEndPos_Test - FinishPosWhiteBall;
        Ray RayForMiss = new Ray(currentEndPos_Test, velocityDirWhiteBallAfterHit);
        var PosForRay = RayForMiss.origin + 1.5f * velocityDirWhiteBallAfterHit;
        PosForRay.z = -1;
        LineDirectionWhiteBallAfterStrike.SetPosition(0, FinishPosWhiteBall);

        // contactAngle is the angle at the contact point between the cue-ball start and a point
        // 1.5 direction lengths along the object-ball path. The branches below set how long the
        // object-ball guide line is drawn.
        float contactAngle = AngleBetweenThreePoints(linePos, FinishPosWhiteBall, PosForRay);
        // Only the exact angles 90, 180 and 270 use fixed lengths: the minimum at 90 and 270, the
        // maximum at 180. In those cases the check line goes out a fixed 120 × 1.2 × 130 times
        // velocityDir.
        if (contactAngle == 90) {
            var SecondPosition = RayForMiss.origin + Constance.MinLongLineAfterStrikeBall * velocityDirWhiteBallAfterHit * 1.2f * Constance.CoefColorLongLineForTrickShot;
            var SecondRayPosition = RayForMiss.origin + 120f * velocityDirWhiteBallAfterHit * 1.2f * 130f;
            LineDirectionBallAfterStrike.SetPosition(1, new Vector3(SecondPosition.x, SecondPosition.y, -0.0836f));
            LineDirectionBallAfterStrikeWhite.SetPosition(1, new Vector3(SecondPosition.x, SecondPosition.y, -0.0836f));
            LineCheckPocket.SetPosition(1, new Vector3(SecondRayPosition.x, SecondRayPosition.y, -0.11f));
        } else if (contactAngle == 180) {
            var SecondPosition = RayForMiss.origin + Constance.MaxLongLineAfterStrike * velocityDirWhiteBallAfterHit * 1.2f * Constance.CoefColorLongLineForTrickShot;
            var SecondRayPosition = RayForMiss.origin + 120f * velocityDirWhiteBallAfterHit * 1.2f * 130f;
            LineDirectionBallAfterStrike.SetPosition(1, new Vector3(SecondPosition.x, SecondPosition.y, -0.0836f));
            LineDirectionBallAfterStrikeWhite.SetPosition(1, new Vector3(SecondPosition.x, SecondPosition.y, -0.0836f));
            LineCheckPocket.SetPosition(1, new Vector3(SecondRayPosition.x, SecondRayPosition.y, -0.11f));
        } else if (contactAngle == 270) {
            var SecondPosition = RayForMiss.origin + Constance.MinLongLineAfterStrikeBall * velocityDirWhiteBallAfterHit * 1.2f * Constance.CoefColorLongLineForTrickShot;
            var SecondRayPosition = RayForMiss.origin + 120f * velocityDirWhiteBallAfterHit * 1.2f * 130f;
            LineDirectionBallAfterStrike.SetPosition(1, new Vector3(SecondPosition.x, SecondPosition.y, -0.0836f));
            LineDirectionBallAfterStrikeWhite.SetPosition(1, new Vector3(SecondPosition.x, SecondPosition.y, -0.0836f));
            LineCheckPocket.SetPosition(1, new Vector3(SecondRayPosition.x, SecondRayPosition.y, -0.11f));
        } else if (contactAngle >= 90 && contactAngle < 180) {

            var CoefDist = 180 - contactAngle;
            var CoefDist1 = (Constance.MinLongLineAfterStrikeBall * 90) / (CoefDist);
            if (CoefDist1 >= Constance.MaxLongLineAfterStrike) {
                CoefDist1 = Constance.MaxLongLineAfterStrike;
            }

            var SecondPosition = RayForMiss.origin + CoefDist1 * velocityDirWhiteBallAfterHit * 1.2f * Constance.CoefColorLongLineForTrickShot;
            var SecondRayPosition = RayForMiss.origin + CoefDist1 * velocityDirWhiteBallAfterHit * 1.2f * 130f;
            LineDirectionBallAfterStrike.SetPosition(1, new Vector3(SecondPosition.x, SecondPosition.y, -0.0836f));
            LineDirectionBallAfterStrikeWhite.SetPosition(1, new Vector3(SecondPosition.x, SecondPosition.y, -0.0836f));
            LineCheckPocket.SetPosition(1, new Vector3(SecondRayPosition.x, SecondRayPosition.y, -0.11f));
        } else if (contactAngle > 180 && contactAngle < 270) {

            var CoefDist = Mathf.Abs(contactAngle - 180);

            var CoefDist1 = (Constance.MinLongLineAfterStrikeBall * 90) / (CoefDist);
            if (CoefDist1 >= Constance.MaxLongLineAfterStrike) {
                CoefDist1 = Constance.MaxLongLineAfterStrike;
            }
            var SecondPosition = RayForMiss.origin + CoefDist1 * velocityDirWhiteBallAfterHit * 1.2f * Constance.CoefColorLongLineForTrickShot;
            var SecondRayPosition = RayForMiss.origin + CoefDist1 * velocityDirWhiteBallAfterHit * 1.2f * 130f;
            LineDirectionBallAfterStrike.SetPosition(1, new Vector3(SecondPosition.x, SecondPosition.y, -0.0836f));
            LineDirectionBallAfterStrikeWhite.SetPosition(1, new Vector3(SecondPosition.x, SecondPosition.y, -0.0836f));
            LineCheckPocket.SetPosition(1, new Vector3(SecondRayPosition.x, SecondRayPosition.y, -0.11f));
        }

        // Casts a 0.1-radius sphere along the object-ball path against layerMaskCheckPots and maps
        // the hit tag to a pocket. The centre-pocket tags and any other hit give None. A miss
        // leaves WatchPocket unchanged.
        if (Physics.SphereCast(RayForMiss, 0.1f, out hitLine, 1000f, layerMaskCheckPots)) {
            if (hitLine.transform.tag.Contains("ColliderUpLeft")) {
                WatchPocket = eNamePocketBot.UpLeft;
            } else
            if (hitLine.transform.tag.Contains("ColliderUpRight")) {
                WatchPocket = eNamePocketBot.UpRight;
            } else
            if (hitLine.transform.tag.Contains("ColliderUpCenter")) {
                WatchPocket = eNamePocketBot.None;
            } else
            if (hitLine.transform.tag.Contains("ColliderDownLeft")) {
                WatchPocket = eNamePocketBot.DownLeft;
            } else
            if (hitLine.transform.tag.Contains("ColliderDownRight")) {
                WatchPocket = eNamePocketBot.DownRight;
            } else
            if (hitLine.transform.tag.Contains("ColliderDownCenter")) {
                WatchPocket = eNamePocketBot.None;
            } else {
                WatchPocket = eNamePocketBot.None;
            }
        }

        // Line White After Strike  
        Vector3 whiteLinePoint = Constance.MinLongLineAfterStrikeWhiteBallAfterStrike * velocityDirWhiteBallAfterHit;
        // The reference point is velocityDir turned -90 degrees about z from the contact point.
        // Its angle against the cue path tells which side the cue ball will deflect to.
        whiteLinePoint = Quaternion.Euler(0, 0, -90) * whiteLinePoint + FinishPosWhiteBall;
        whiteLinePoint.z = -0.11f;
        LineDirectionWhiteBallAfterStrike.SetPosition(0, FinishPosWhiteBall);
        float whiteLineAngle = AngleBetweenThreePoints(linePos, FinishPosWhiteBall, whiteLinePoint);
        // Angles up to 90, and from 270 to 340, draw the cue-ball line turned +90 degrees from the
        // object-ball path. The negated branches below draw it on the opposite perpendicular.
        // Angles above 340 leave the previous end point.
        if (whiteLineAngle <= 90 || whiteLineAngle >= 270) {
            if (whiteLineAngle <= 90) {
                var diffAngle = Mathf.Abs(contactAngle - 180);
                // The deflection length is |contactAngle - 180| / 90, capped at
                // MaxLongLineAfterStrike. A straight-on hit (contactAngle = 180) gives length 0, so
                // the cue ball stops; a hit at 90 gives 1.
                var Coef = (1 * diffAngle) / 90;
                if (Coef >= Constance.MaxLongLineAfterStrike) {
                    Coef = Constance.MaxLongLineAfterStrike;
                }
                Vector3 v = Coef * velocityDirWhiteBallAfterHit * 1.2f * Constance.CoefLineWhiteBallTrickShot;
                v = Quaternion.Euler(0, 0, 90) * v + FinishPosWhiteBall;
                v.z = -0.11f;
                LineDirectionWhiteBallAfterStrike.SetPosition(1, v);
            } else if (whiteLineAngle >= 270 && whiteLineAngle <= 340) {
                var diffAngle = Mathf.Abs(contactAngle - 180);
                var Coef = (1 * diffAngle) / 90;
                if (Coef >= Constance.MaxLongLineAfterStrike) {
                    Coef = Constance.MaxLongLineAfterStrike;
                }
                Vector3 v = Coef * velocityDirWhiteBallAfterHit * 1.2f * Constance.CoefLineWhiteBallTrickShot;
                v = Quaternion.Euler(0, 0, 90) * v + FinishPosWhiteBall;
                v.z = -0.11f;
                LineDirectionWhiteBallAfterStrike.SetPosition(1, v);
            }
        } else if (whiteLineAngle > 90 && whiteLineAngle < 180) {

            var diffAngle = Mathf.Abs(contactAngle - 180);
            var Coef = (1 * diffAngle) / 90;
            if (Coef >= Constance.MaxLongLineAfterStrike) {
                Coef = Constance.MaxLongLineAfterStrike;
            }
            // Negating Coef before the +90 degree turn flips the line to the other perpendicular
            // side of the object-ball path.
            Vector3 v = -Coef * velocityDirWhiteBallAfterHit * 1.2f * Constance.CoefLineWhiteBallTrickShot;
            v = Quaternion.Euler(0, 0, 90) * v + FinishPosWhiteBall;
            v.z = -0.11f;
            LineDirectionWhiteBallAfterStrike.SetPosition(1, v);
        } else if (whiteLineAngle >= 180 && whiteLineAngle < 270) {

            var diffAngle = Mathf.Abs(contactAngle - 180);
            var Coef = (1 * diffAngle) / 90;
            if (Coef >= Constance.MaxLongLineAfterStrike) {
                Coef = Constance.MaxLongLineAfterStrike;
            }
            Vector3 v = -Coef * velocityDirWhiteBallAfterHit * 1.2f * Constance.CoefLineWhiteBallTrickShot;
            v = Quaternion.Euler(0, 0, 90) * v + FinishPosWhiteBall;
            v.z = -0.11f;
            LineDirectionWhiteBallAfterStrike.SetPosition(1, v);
        }
        // All four renderers are re-enabled at the end, undoing the disables done on an earlier
        // non-ball hit.
        LineDirectionWhiteBallAfterStrike.enabled = true;
        LineDirectionBallAfterStrike.enabled = true;
        LineDirectionBallAfterStrikeWhite.enabled = true;
        LineCheckPocket.enabled = true;
    }

    /// <summary>
    /// Prepares the aim state for a fresh attempt. It turns all guide objects on and clears
    /// MissionWindowActive. Coins levels then move the ball to a random spot on the limits line,
    /// give the cue a random roll and hide the guides. Other levels get a fixed half-turn cue
    /// rotation. Both end by redrawing the guides.
    /// </summary>
    public void MissionWindowPlay()
    {
        _shotPowerScript.CanStrike = true;
        WhiteCircle.SetActive(true);
        WhiteCircle.SetActive(true);
        LongLine.gameObject.SetActive(true);
        LineDirectionWhiteBallAfterStrike.gameObject.SetActive(true);
        LineDirectionBallAfterStrike.gameObject.SetActive(true);
        LineDirectionBallAfterStrikeWhite.gameObject.SetActive(true);
        LineCheckPocket.gameObject.SetActive(true);
        MissionWindowActive = false;
        if (TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike) {
            _camera2D.gameObject.SetActive(false);
            _slowAim.SetActive(false);
            Constance.TrickShotGameMode = "3D";
            RandomPositionForWhiteBallTrickModeCoins();
            CueInBoard.transform.position = new Vector3(WhiteBall.transform.position.x, WhiteBall.transform.position.y, -0.15f);
            Quaternion RotateCue = CueInBoard.transform.rotation;
            // The integer overload of Random.Range excludes its upper bound, so the roll is a
            // whole number of degrees from 164 to 194.
            RotateCue.eulerAngles = new Vector3(0, 0, Random.Range(164, 195));
            CueInBoard.transform.rotation = RotateCue;
            CueInBoard.SetActive(true);
            _shotPowerScript.CanStrike = true;
            WhiteCircle.SetActive(false);
            WhiteCircle.SetActive(false);
            LongLine.gameObject.SetActive(false);
            LineDirectionWhiteBallAfterStrike.gameObject.SetActive(false);
            LineDirectionBallAfterStrike.gameObject.SetActive(false);
            LineDirectionBallAfterStrikeWhite.gameObject.SetActive(false);
            LineCheckPocket.gameObject.SetActive(false);
        } else {
            // Quaternion (0, 0, -1, 0) is a 180-degree turn about the z axis.
            CueInBoard.transform.rotation = new Quaternion(0, 0, -1f, 0);
        }

        _shotPowerScript.CanStrike = true;
        DrawDirectionLines();
    }

    /// <summary>
    /// Waits 0.05 s, then draws the guides once. The stop call that follows acts on a coroutine
    /// that is finishing anyway.
    /// </summary>
    private IEnumerator DrawLineInStart()
    {
        yield return new WaitForSeconds(0.05f);
        DrawDirectionLines();
        if (DrawLineInStartCoroutine != null) {
            StopCoroutine(DrawLineInStartCoroutine);
        }
    }

    /// <summary>
    /// Returns the spin controller's DoPointStrike flag unchanged.
    /// </summary>
    public bool CheckSpinController()
    {
        bool resultSpinController = false;
        if (_spinController.DoPointStrike) {
            resultSpinController = true;
        } else {
            resultSpinController = false;
        }
        return resultSpinController;
    }

    /// <summary>
    /// Turns the cue so its local -x axis points at the given position in the table plane. For a
    /// ball straight above the cue, the rotation is -90 degrees about z, read back as a z euler of
    /// 270. The 0.0001 s tween finishes on its first update, and its callback then redraws the
    /// guides.
    /// </summary>
    public void RotateCenterBallStart(Vector3 position)
    {
        Vector3 direction = position - CueInBoard.transform.position;
        direction.z = 0;
        var rot = Quaternion.FromToRotation(Vector3.left, direction);
        CueInBoard.transform.DORotate(rot.eulerAngles, 0.0001f, RotateMode.Fast).OnComplete(() =>
        {
            DrawDirectionLines();
        });
    }

    /// <summary>
    /// Same snap as RotateCenterBallStart, but only while a strike is allowed. DrawLineUpdate stays
    /// true during the tween so Update redraws every frame. The completion callback shows the cue,
    /// clears the flag and redraws once more. The redraw right after starting the tween uses the
    /// rotation from before it.
    /// </summary>
    public void RotateCenterBall(Vector3 position)
    {
        Vector3 direction = position - CueInBoard.transform.position;
        direction.z = 0;
        if (_shotPowerScript.CanStrike) {
            DrawLineUpdate = true;
            var rot = Quaternion.FromToRotation(Vector3.left, direction);
            DrawLineUpdate = true;
            CueInBoard.transform.DORotate(rot.eulerAngles, 0.0001f, RotateMode.Fast).OnComplete(() =>
            {
                CueInBoard.SetActive(true);
                DrawLineUpdate = false;
                DrawDirectionLines();
            });
            FastRotateTrue = true;
            DrawDirectionLines();
        }
    }

    /// <summary>
    /// While true, Update calls DrawDirectionLines every frame. The rotate methods set it for the
    /// length of their tween.
    /// </summary>
    public bool DrawLineUpdate { get; set; }
    
    /// <summary>
    /// Set by Strike. While true, Update forces the ball's z to the table height each frame.
    /// </summary>
    public bool FixPositionZWhiteBall { get; set; }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Turns the cue toward a position over 0.25 s, with redraws every frame through
    /// DrawLineUpdate. It runs only on ball levels, outside the rotate-table view, while the cue is
    /// visible and a strike is allowed.
    /// </summary>
    public void FastRotate(Vector3 position)
    {
        if (!(TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike) && !Constance.ActiveCameraRotateTable && CueInBoard.activeSelf) {
            Vector3 direction = position - CueInBoard.transform.position;
            direction.z = 0;
            if (_shotPowerScript.CanStrike) {
                DrawLineUpdate = true;
                var rot = Quaternion.FromToRotation(Vector3.left, direction);
                DrawLineUpdate = true;
                // When the computed rotation has a y euler of 180, it is replaced by a pure
                // 180-degree z turn that keeps its x euler. The tweened cue then stays rotated
                // only in the table plane.
                if (rot.eulerAngles.y == 180f) {
                    CueInBoard.transform.DORotate(new Vector3(rot.eulerAngles.x, 0f, 180f), 0.25f, RotateMode.Fast).OnComplete(() => {
                        DrawLineUpdate = false;
                        DrawDirectionLines();
                    });
                } else {
                    CueInBoard.transform.DORotate(rot.eulerAngles, 0.25f, RotateMode.Fast).OnComplete(() => {
                        DrawLineUpdate = false;
                        DrawDirectionLines();
                    });
                }
                FastRotateTrue = true;
                DrawDirectionLines();
            }
        }
    }

    /// <summary>
    /// Locks out strikes and hides the target line.
    /// </summary>
    public void StopTimerTrickModeTime()
    {
        _targetLine.SetActive(false);
        _shotPowerScript.CanStrike = false;
        _shotPowerScript.mouseDown = false;
    }

    /// <summary>
    /// Maps a ball texture to the guide colour. Texture_n and Texture_(n+8) share a colour for n
    /// from 0 to 6. Any other value, including White, falls through to opaque white.
    /// </summary>
    private Color32 GetColorLongLine(eTextureOnBall texture)
    {
        Color32 resultColor = new Color32(255, 255, 255, 255);

        switch (texture) {
            case eTextureOnBall.Texture_0:
                resultColor = new Color32(255, 255, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_1:
                resultColor = new Color32(0, 63, 255, 255);
                return resultColor;
            case eTextureOnBall.Texture_2:
                resultColor = new Color32(255, 0, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_3:
                resultColor = new Color32(255, 0, 255, 255);
                return resultColor;
            case eTextureOnBall.Texture_4:
                resultColor = new Color32(255, 71, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_5:
                resultColor = new Color32(43, 184, 43, 255);
                return resultColor;
            case eTextureOnBall.Texture_6:
                resultColor = new Color32(124, 0, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_7:
                resultColor = new Color32(0, 0, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_8:
                resultColor = new Color32(255, 255, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_9:
                resultColor = new Color32(0, 63, 255, 255);
                return resultColor;
            case eTextureOnBall.Texture_10:
                resultColor = new Color32(255, 0, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_11:
                resultColor = new Color32(255, 0, 255, 255);
                return resultColor;
            case eTextureOnBall.Texture_12:
                resultColor = new Color32(255, 71, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_13:
                resultColor = new Color32(43, 184, 43, 255);
                return resultColor;
            case eTextureOnBall.Texture_14:
                resultColor = new Color32(124, 0, 0, 255);
                return resultColor;
        }

        return resultColor;
    }

    /// <summary>
    /// Adds result degrees to the cue's z euler and redraws only when the angle changed. A z of
    /// 359.5 plus 1 gives 360.5, which is the same heading as 0.5.
    /// </summary>
    public void SlowRotateCue(float result)
    {
        Quaternion AngleCueInBoardSecond = CueInBoard.transform.rotation;
        AngleCueInBoardSecond.eulerAngles = new Vector3(AngleCueInBoardSecond.eulerAngles.x, AngleCueInBoardSecond.eulerAngles.y, AngleCueInBoardSecond.eulerAngles.z + result);
        CueInBoard.transform.rotation = AngleCueInBoardSecond;
        if (result != 0) {
            DrawDirectionLines();
        }
    }

    /// <summary>
    /// Puts the cue at the ball's x and y, at z -0.15, and shows it.
    /// </summary>
    public void SetPositionCueInBoard()
    {
        CueInBoard.transform.position = new Vector3(WhiteBall.transform.position.x, WhiteBall.transform.position.y, -0.15f);
        CueInBoard.SetActive(true);
    }

    /// <summary>
    /// Restarts a coins attempt. It repeats the coins setup in MissionWindowPlay, but also shows
    /// the strike-power camera and switches the UI to the cue camera, and it does not redraw the
    /// guides.
    /// </summary>
    public void ContinueGameTrickModeCoins()
    {
        _camera2D.gameObject.SetActive(false);
        _slowAim.SetActive(false);
        _cameraStrikePower.gameObject.SetActive(true);
        RandomPositionForWhiteBallTrickModeCoins();
        CueInBoard.transform.position = new Vector3(WhiteBall.transform.position.x, WhiteBall.transform.position.y, -0.15f);
        Quaternion RotateCue = CueInBoard.transform.rotation;
        RotateCue.eulerAngles = new Vector3(0, 0, Random.Range(164, 195));
        CueInBoard.transform.rotation = RotateCue;
        CueInBoard.SetActive(true);
        _shotPowerScript.CanStrike = true;
        WhiteCircle.SetActive(false);
        WhiteCircle.SetActive(false);
        LongLine.gameObject.SetActive(false);
        LineDirectionWhiteBallAfterStrike.gameObject.SetActive(false);
        LineDirectionBallAfterStrike.gameObject.SetActive(false);
        LineDirectionBallAfterStrikeWhite.gameObject.SetActive(false);
        LineCheckPocket.gameObject.SetActive(false);
        _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraInCue);
    }

    /// <summary>
    /// Keeps x at the limits sprite's centre and picks y uniformly inside the sprite's height, 0.1
    /// in from each end. A sprite centred at y 0 with height 2 gives y between -0.9 and 0.9. z is
    /// unchanged.
    /// </summary>
    public void RandomPositionForWhiteBallTrickModeCoins()
    {
        var yMinLimit = _limitsLine.transform.position.y - _limitsLine.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2 + 0.1f;
        var yMaxLimit = _limitsLine.transform.position.y + _limitsLine.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2 - 0.1f;
        gameObject.transform.position = new Vector3(_limitsLine.transform.position.x, Random.Range(yMinLimit, yMaxLimit), gameObject.transform.position.z);
    }

    /// <summary>
    /// Waits 0.1 s, redraws the guides and then shows the target line.
    /// </summary>
    IEnumerator ShowTargetLine()
    {
        yield return new WaitForSeconds(0.1f);
        DrawDirectionLines();
        _targetLine.SetActive(true);
    }

    /// <summary>
    /// true freezes and hides the ball's body. false makes it dynamic and visible again.
    /// </summary>
    public void StopMovingWhiteBalls(bool state)
    {
        if (state) {
            WhiteBall.isKinematic = true;
            WhiteBall.gameObject.SetActive(false);
        } else {
            WhiteBall.isKinematic = false;
            WhiteBall.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Texture_n maps to array index n + 1 and White maps to index 0. Any other value returns null.
    /// </summary>
    public Texture GetTexture(eTextureOnBall TextureOnBall)
    {
        Texture resultTexture = null;
        switch (TextureOnBall) {
            case eTextureOnBall.Texture_0:
                resultTexture = textureWhiteBall[1];
                return resultTexture;
            case eTextureOnBall.Texture_1:
                resultTexture = textureWhiteBall[2];
                return resultTexture;
            case eTextureOnBall.Texture_2:
                resultTexture = textureWhiteBall[3];
                return resultTexture;
            case eTextureOnBall.Texture_3:
                resultTexture = textureWhiteBall[4];
                return resultTexture;
            case eTextureOnBall.Texture_4:
                resultTexture = textureWhiteBall[5];
                return resultTexture;
            case eTextureOnBall.Texture_5:
                resultTexture = textureWhiteBall[6];
                return resultTexture;
            case eTextureOnBall.Texture_6:
                resultTexture = textureWhiteBall[7];
                return resultTexture;
            case eTextureOnBall.Texture_7:
                resultTexture = textureWhiteBall[8];
                return resultTexture;
            case eTextureOnBall.Texture_8:
                resultTexture = textureWhiteBall[9];
                return resultTexture;
            case eTextureOnBall.Texture_9:
                resultTexture = textureWhiteBall[10];
                return resultTexture;
            case eTextureOnBall.Texture_10:
                resultTexture = textureWhiteBall[11];
                return resultTexture;
            case eTextureOnBall.Texture_11:
                resultTexture = textureWhiteBall[12];
                return resultTexture;
            case eTextureOnBall.Texture_12:
                resultTexture = textureWhiteBall[13];
                return resultTexture;
            case eTextureOnBall.Texture_13:
                resultTexture = textureWhiteBall[14];
                return resultTexture;
            case eTextureOnBall.Texture_14:
                resultTexture = textureWhiteBall[15];
                return resultTexture;
            case eTextureOnBall.White:
                resultTexture = textureWhiteBall[0];
                return resultTexture;
        }
        return resultTexture;
    }

    /// <summary>
    /// Same mapping as GetColorLongLine except Texture_4/12 and Texture_5/13, which use brighter
    /// colours. Unlisted values give opaque white.
    /// </summary>
    private Color32 GetColorClick(eTextureOnBall texture)
    {
        Color32 resultColor = new Color32(255, 255, 255, 255);

        switch (texture) {
            case eTextureOnBall.Texture_0:
                resultColor = new Color32(255, 255, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_1:
                resultColor = new Color32(0, 63, 255, 255);
                return resultColor;
            case eTextureOnBall.Texture_2:
                resultColor = new Color32(255, 0, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_3:
                resultColor = new Color32(255, 0, 255, 255);
                return resultColor;
            case eTextureOnBall.Texture_4:
                resultColor = new Color32(255, 128, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_5:
                resultColor = new Color32(0, 255, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_6:
                resultColor = new Color32(124, 0, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_7:
                resultColor = new Color32(0, 0, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_8:
                resultColor = new Color32(255, 255, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_9:
                resultColor = new Color32(0, 63, 255, 255);
                return resultColor;
            case eTextureOnBall.Texture_10:
                resultColor = new Color32(255, 0, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_11:
                resultColor = new Color32(255, 0, 255, 255);
                return resultColor;
            case eTextureOnBall.Texture_12:
                resultColor = new Color32(255, 128, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_13:
                resultColor = new Color32(0, 255, 0, 255);
                return resultColor;
            case eTextureOnBall.Texture_14:
                resultColor = new Color32(124, 0, 0, 255);
                return resultColor;
        }
        return resultColor;
    }

    /// <summary>
    /// Plays a two-ring pulse at the click point with z -0.09. The opaque ring grows from 0.3 to
    /// 0.76 over 0.5 s and shrinks over 0.3 s. The translucent ring, alpha 120, grows to 0.6 over
    /// 0.6 s and shrinks over 0.5 s. Both completions clear ClickOnTheBall, so it first becomes
    /// false after 0.8 s.
    /// </summary>
    public void ShowClickOnTheBall()
    {
        _clickCircle.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        var color = GetColorClick(TextureClickOnTheBall);
        _clickCircle.transform.GetComponent<SpriteRenderer>().color = new Color32(color.r, color.g, color.b, 255);
        _clickCircle.SetActive(true);
        _clickCircle.transform.position = new Vector3(PositionClickOntheBall.x, PositionClickOntheBall.y, -0.09f);
        _clickCircle.transform.DOScale(new Vector3(0.76f, 0.76f, 0.76f), 0.5f).OnComplete(() =>
        {
            _clickCircle.transform.DOScale(new Vector3(0.3f, 0.3f, 0.3f), 0.3f).OnComplete(() =>
            {
                _clickCircle.SetActive(false);
                ClickOnTheBall = false;
            });
        });
        _click_one.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        var color1 = GetColorClick(TextureClickOnTheBall);
        _click_one.transform.GetComponent<SpriteRenderer>().color = new Color32(color1.r, color1.g, color1.b, 120);
        _click_one.SetActive(true);
        _click_one.transform.position = new Vector3(PositionClickOntheBall.x, PositionClickOntheBall.y, -0.09f);
        _click_one.transform.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.6f).OnComplete(() => {
            _click_one.transform.DOScale(new Vector3(0.3f, 0.3f, 0.3f), 0.5f).OnComplete(() => {
                _click_one.SetActive(false);
                ClickOnTheBall = false;
            });
        });
    }

    /// <summary>
    /// Wakes every second. From the fourth tick, about four seconds after Strike, it opens the
    /// general camera if none is open yet. The side comes from the ball's own x, whereas
    /// EnableGeneralCamera uses WhiteCircle, and the field of view is left as it is. Stopping
    /// itself through its handle takes effect at the next yield.
    /// </summary>
    IEnumerator CheckTimeActiveGeneralCamera()
    {
        int CountSecond = 0;
        while (true) {
            yield return new WaitForSeconds(1);
            CountSecond++;
            if (CountSecond >= 4 && !GeneralCameraWasActive) {
                if (CheckTimeActiveGeneralCameraCoroutine != null) {
                    StopCoroutine(CheckTimeActiveGeneralCameraCoroutine);
                }
                foreach (var pocket in _allPocket) {
                    pocket.ActiveCamera(false);
                }

                if (gameObject.transform.position.x > 0) {
                    _rightCameraController.SetActive(true);
                    _cameraGeneralRight.gameObject.SetActive(true);

                    _shadowCamera2D.SetActive(false);
                    _shadowCameraLeft.SetActive(false);
                    _shadowCameraRight.SetActive(true);

                    _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraGeneralRight);

                    _cameraInCue.gameObject.SetActive(false);
                    GeneralCameraWasActive = true;

                } else {
                    _leftCameraController.SetActive(true);
                    _cameraGeneralLeft.gameObject.SetActive(true);

                    _shadowCamera2D.SetActive(false);
                    _shadowCameraLeft.SetActive(true);
                    _shadowCameraRight.SetActive(false);

                    _gameSceneUIController.ChangeUICamera(eTypeCamera.cameraGeneralLeft);

                    _cameraInCue.gameObject.SetActive(false);
                    GeneralCameraWasActive = true;
                }
            }
        }
    }

    /// <summary>
    /// Redraws the guides while a rotate tween runs and keeps the ball on the table plane after a
    /// strike. The W key sets the cue to a fixed z rotation of 137.3 and redraws.
    /// </summary>
    void Update()
    {
        if (DrawLineUpdate) {
            DrawDirectionLines();
        }
        if (FixPositionZWhiteBall) {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, Constance.PositionZBallsInTable);
        }
 
        if (Input.GetKeyDown(KeyCode.W)) {
            Quaternion RotateCue = CueInBoard.transform.localRotation;
            RotateCue.eulerAngles = new Vector3(0,0, 137.3f);
            CueInBoard.transform.localRotation = RotateCue;
             DrawDirectionLines();
        }
    }

    /// <summary>
    /// Uses only x and y. Mathf.Atan2 is called with x first, so each heading is measured from +y.
    /// The result is the absolute difference between the headings of B − A and B − C, from 0 to
    /// 360, not folded to 180. For example, A (0,0), B (1,0), C (1,1) gives |180 − 90| = 90, and a
    /// straight-on hit with C beyond B gives 180.
    /// </summary>
    public float AngleBetweenThreePoints(Vector3 pointA, Vector3 pointB, Vector3 pointC)
    {
        float _distanceAtoB_X = pointB.x - pointA.x;
        float _distanceAtoB_Y = pointB.y - pointA.y;

        float _distanceCtoB_X = pointB.x - pointC.x;
        float _distanceCtoB_Y = pointB.y - pointC.y;

        float AngleA = Mathf.Atan2(_distanceAtoB_X, _distanceAtoB_Y) * Mathf.Rad2Deg;
        float AngleC = Mathf.Atan2(_distanceCtoB_X, _distanceCtoB_Y) * Mathf.Rad2Deg;
        float DiffAngle = AngleC - AngleA;
        DiffAngle = Mathf.Abs(DiffAngle);

        return DiffAngle;
    }
}
