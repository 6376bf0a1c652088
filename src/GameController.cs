/*
 * Sets up and runs a trick-shot level on a pool table. When the object is enabled in "Trick" mode,
 * it spawns numbered balls from the current level's positions, textures and rotations, adds the
 * white ball to the same list and switches on pocket blockers. CheckMovingBallsInTable(true)
 * starts a strike by unfreezing the balls and launching a coroutine that polls every two seconds.
 * Once every ball still on the table is slow enough, the coroutine freezes the balls and decides,
 * by the level's target type, whether the level is won, failed or the next shot begins. The
 * quality level picks room and ball materials, lighting and the physics step. Popups are animated
 * with DOTween and update counters on Constance, which is shared with other controllers.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Switched on when the object is enabled and at the end of each strike, so the view returns to
    /// aiming after pocket cameras were in use.
    /// </summary>
    [SerializeField]
    private Camera _cueCamera;
    [SerializeField]
    private Button _buttonOpenSelectCuePanel;
    [SerializeField]
    private GameObject _cueInBoard;
    [SerializeField]
    private Texture[] texturesArray;
    [SerializeField]
    private GameObject _whiteBall;
    /// <summary>
    /// Template cloned once per level position in OnEnable. The clones are kept in the ball list
    /// alongside the scene's white ball.
    /// </summary>
    [SerializeField]
    private GameObject _ballForTrickMode;

    /// <summary>
    /// The three popup objects are scaled from zero by ShowCombo, ShowAmazing and ShowTrickShot,
    /// then hidden again when their tween chain ends.
    /// </summary>
    [SerializeField]
    private GameObject _combo;
    [SerializeField]
    private GameObject _amazing;
    [SerializeField]
    private GameObject _trickShot;
    /// <summary>
    /// The six blocker objects match the numbers 1 to 6 in the level's block list: 1 up-left, 2
    /// up-center, 3 up-right, 4 down-right, 5 down-center, 6 down-left. See
    /// CheckAactiveBlockerPots.
    /// </summary>
    [SerializeField]
    private GameObject _blocPotUpLeft;
    [SerializeField]
    private GameObject _blockPotUpCenter;
    [SerializeField]
    private GameObject _blockPotUpRight;
    [SerializeField]
    private GameObject _blockPotDownRight;
    [SerializeField]
    private GameObject _blockPotDownCenter;
    [SerializeField]
    private GameObject _blockPotDownLeft;
    /// <summary>
    /// Badge sprites for counts 2 to 13, one per count in order. GetSpriteCount reads index count
    /// minus 2 and touches index 0 first, so the array must not be empty.
    /// </summary>
    [SerializeField]
    private Sprite[] _spriteCountComboAmazing;
    [SerializeField]
    private GameObject _imageCountCombo;
    [SerializeField]
    private GameObject _imageCountAmazing;
    [SerializeField]
    private GameObject _settingsWindow;
    public BallNumber _ballNumberAim;

    /// <summary>
    /// Each pocket's camera is switched off when a strike ends. The cue camera is re-enabled inside
    /// that same loop, so with an empty list it is not re-enabled there.
    /// </summary>
    [SerializeField]
    private List<PocketController> _allPocket;
    [SerializeField]
    private GameObject _bortDerevo_1Object;
    [SerializeField]
    private GameObject _bortDerevo_2Object;
    [SerializeField]
    private GameObject _luzaMetalObject;
    [SerializeField]
    private GameObject _luzaNoMetalObject;
    [SerializeField]
    private GameObject _luzaNoMetal2Object;
    [SerializeField]
    private GameObject _kiy;

    /// <summary>
    /// Paired simple and hard material sets for the quality presets. The ball and white-ball
    /// materials are applied per ball by SimpleBall and HardBall; the rest are applied by the three
    /// room methods.
    /// </summary>
    [SerializeField]
    private Material _materialBallSimple;
    [SerializeField]
    private Material _materialBortSimple;
    [SerializeField]
    private Material _materialLuzaMetalSimple;
    [SerializeField]
    private Material _materialLuzaNoMetalSimple;
    [SerializeField]
    private Material _materialKiySimple;
    [SerializeField]
    private Material _materialWhiteBallSimple;
    [SerializeField]
    private Material _materialBallHard;
    [SerializeField]
    private Material _materialBortHard;
    [SerializeField]
    private Material _materialLuzaMetalHard;
    [SerializeField]
    private Material _materialLuzaNoMetalHard;
    [SerializeField]
    private Material _materialKiyHard;
    [SerializeField]
    private Material _materialWhiteBallHard;
    /// <summary>
    /// Every camera here has its rendering path set by whichever room preset runs.
    /// </summary>
    [SerializeField]
    private List<Camera> _allCamera;

    /// <summary>
    /// Balls in play: the cloned level balls in level order, then the white ball last. The list is
    /// filled only when the object is enabled in Trick mode. Each spawned ball's index matches its
    /// slot in the level's texture and rotation lists. Potted balls stay in the list and are
    /// skipped by their BallInPocket value.
    /// </summary>
    private List<GameObject> _ballsInTableTrickMode = new List<GameObject>();
    /// <summary>
    /// Exactly one of these two lights is active after any room preset runs.
    /// </summary>
    [SerializeField]
    private GameObject _lightSimple;
    [SerializeField]
    private GameObject _lightHard;
    /// <summary>
    /// Read when a strike settles, to choose between respawning the white ball and the normal next
    /// shot. It is reset to false on enable, and this class never sets it to true.
    /// </summary>
    public bool WhiteBallInPocket { get; set; }
    public bool CheckCombo {get;set;}
    /// <summary>
    /// Per-strike flags. They suppress overlapping popup sounds and are cleared each time all balls
    /// settle.
    /// </summary>
    public bool WasTrickShotInCurrentStrike{get;set;}
    public bool WasAmazingCurrentStrike{get;set;}
    /// <summary>
    /// Compared with the level's CountBall to choose which settling rule the polling coroutine
    /// uses. This class only resets it to 0 on enable and reads it.
    /// </summary>
    public int CheckCountPottedBall;
    private bool Resturt;
    /// <summary>
    /// Handle of the polling coroutine, kept so that ending a strike can stop it.
    /// </summary>
    private Coroutine CheckMovingBallsCoroutine;
    /// <summary>
    /// Handles for the delayed result-window coroutines, kept so each coroutine can stop itself
    /// after opening its window.
    /// </summary>
    private Coroutine DelayShowWindowsWinCoroutine;
    private Coroutine DelayShowWindowsFaildCoroutine;

    /// <summary>
    /// Quality 1 gives the simple room and simple balls, 2 the medium room with hard balls, and 3
    /// the hard room with hard balls. Any other value leaves the materials as they are in the
    /// scene. The ball methods work over the ball list, so this must run after the list is built,
    /// as it does at the end of OnEnable.
    /// </summary>
    private void CheckQualitySettings()
    {
        
        switch (ProfilePlayer.GetQuality)
        {
            case 1:
                    SimpleMaterialsRoom();
                    SimpleBall();
            break;
            case 2:
                    
                     HardBall();
                     MediumMaterialsRoom();

            break;
            case 3: 
                        HardMaterialsRoom();
                        HardBall();
            break;
        }
    }

    /// <summary>
    /// Uses the simple table materials but the hard light and the player's rendering path. It sets
    /// a physics step of 0.008 s (125 steps per second), against 0.01 s (100 per second) in the
    /// other two presets.
    /// </summary>
    public void MediumMaterialsRoom()
    {
        Time.fixedDeltaTime = 0.008f;
        _bortDerevo_1Object.transform.GetComponent<MeshRenderer>().material = _materialBortSimple;
        _bortDerevo_2Object.transform.GetComponent<MeshRenderer>().material = _materialBortSimple;
        _luzaMetalObject.transform.GetComponent<MeshRenderer>().material = _materialLuzaMetalSimple;
        _luzaNoMetalObject.transform.GetComponent<MeshRenderer>().material = _materialLuzaNoMetalSimple;
        _luzaNoMetal2Object.transform.GetComponent<MeshRenderer>().material = _materialLuzaNoMetalSimple;
        _kiy.transform.GetComponent<MeshRenderer>().material = _materialKiySimple;
        foreach(var camera in _allCamera)
        {
            camera.transform.GetComponent<Camera>().renderingPath = RenderingPath.UsePlayerSettings;
        }

        _lightSimple.SetActive(false);
        _lightHard.SetActive(true);    
    }

    /// <summary>
    /// Lowest preset: simple materials, the VertexLit rendering path on every listed camera, and
    /// the simple light instead of the hard one.
    /// </summary>
    public void SimpleMaterialsRoom()
    {
        Time.fixedDeltaTime = 0.01f;
        _bortDerevo_1Object.transform.GetComponent<MeshRenderer>().material = _materialBortSimple;
        _bortDerevo_2Object.transform.GetComponent<MeshRenderer>().material = _materialBortSimple;
        _luzaMetalObject.transform.GetComponent<MeshRenderer>().material = _materialLuzaMetalSimple;
        _luzaNoMetalObject.transform.GetComponent<MeshRenderer>().material = _materialLuzaNoMetalSimple;
        _luzaNoMetal2Object.transform.GetComponent<MeshRenderer>().material = _materialLuzaNoMetalSimple;
        _kiy.transform.GetComponent<MeshRenderer>().material = _materialKiySimple;
        foreach(var camera in _allCamera)
        {
            camera.transform.GetComponent<Camera>().renderingPath = RenderingPath.VertexLit;
        }
        _lightSimple.SetActive(true);
        _lightHard.SetActive(false);     
    }

    /// <summary>
    /// Built like the simple preset but with the hard materials, the player-settings rendering path
    /// and the hard light.
    /// </summary>
    public void HardMaterialsRoom()
    {
        Time.fixedDeltaTime = 0.01f;
        _bortDerevo_1Object.transform.GetComponent<MeshRenderer>().material = _materialBortHard;
        _bortDerevo_2Object.transform.GetComponent<MeshRenderer>().material = _materialBortHard;
        _luzaMetalObject.transform.GetComponent<MeshRenderer>().material = _materialLuzaMetalHard;
        _luzaNoMetalObject.transform.GetComponent<MeshRenderer>().material = _materialLuzaNoMetalHard;
        _luzaNoMetal2Object.transform.GetComponent<MeshRenderer>().material = _materialLuzaNoMetalHard;
        _kiy.transform.GetComponent<MeshRenderer>().material = _materialKiyHard;
        foreach(var camera in _allCamera)
        {
            camera.transform.GetComponent<Camera>().renderingPath = RenderingPath.UsePlayerSettings;
        }
        _lightSimple.SetActive(false);
        _lightHard.SetActive(true);                      
    }

    /// <summary>
    /// Swaps materials on balls still on the table and on the white ball, whatever the white ball's
    /// pocket state; potted coloured balls keep their material. Assigning a new material leaves the
    /// texture set on the old instance behind, so the texture is looked up again from the ball's
    /// stored TextureOnBall. For example, Texture_7 gives GetNumberTexture 7 and then
    /// texturesArray[7].
    /// </summary>
    public void HardBall()
    {
        for(int i = 0;i < _ballsInTableTrickMode.Count;i++)
        {
            // The white ball is excluded from this test so it never receives a numbered texture
            // and is handled by the second branch instead.
            if(_ballsInTableTrickMode[i].transform.GetComponent<Ball>().BallInPocket != eInPocket.InPocket
                   && _ballsInTableTrickMode[i].transform.GetComponent<Ball>().BallNumber != BallNumber.White)
            {
                _ballsInTableTrickMode[i].transform.GetComponent<MeshRenderer>().material = _materialBallHard; 
                _ballsInTableTrickMode[i].GetComponent<Renderer>().material.SetTexture("_MainTex",texturesArray[GetNumberTexture(_ballsInTableTrickMode[i].transform.GetComponent<Ball>().TextureOnBall)]);
             }
            else if(_ballsInTableTrickMode[i].transform.GetComponent<Ball>().BallNumber == BallNumber.White)
            { 
                _ballsInTableTrickMode[i].transform.GetComponent<MeshRenderer>().material = _materialWhiteBallHard; 
            }
        }
    }

    /// <summary>
    /// Mirror of HardBall with the simple materials. Both rely on TextureOnBall having been set
    /// when the ball was spawned in OnEnable.
    /// </summary>
    public void SimpleBall()
    {
        for(int i = 0;i < _ballsInTableTrickMode.Count;i++)
        {
            if(_ballsInTableTrickMode[i].transform.GetComponent<Ball>().BallInPocket != eInPocket.InPocket
                   && _ballsInTableTrickMode[i].transform.GetComponent<Ball>().BallNumber != BallNumber.White)
            {
                _ballsInTableTrickMode[i].transform.GetComponent<MeshRenderer>().material = _materialBallSimple; 
                _ballsInTableTrickMode[i].GetComponent<Renderer>().material.SetTexture("_MainTex",texturesArray[GetNumberTexture(_ballsInTableTrickMode[i].transform.GetComponent<Ball>().TextureOnBall)]);
             }
            else if(_ballsInTableTrickMode[i].transform.GetComponent<Ball>().BallNumber == BallNumber.White)
            { 
                _ballsInTableTrickMode[i].transform.GetComponent<MeshRenderer>().material = _materialWhiteBallSimple; 
            }
        }
    }

    /// <summary>
    /// Resets per-level state and, in Trick mode, builds the table. Order matters: blockers are
    /// cleared before the level's blockers are switched on, the ball list is rebuilt before the
    /// white ball is added, and CheckQualitySettings runs last so the new balls get the right
    /// materials.
    /// </summary>
    void OnEnable()
    {
        Resturt = false;
        _cueCamera.gameObject.SetActive(true);
        _ballNumberAim = BallNumber.None;
        // Keeps the device screen awake for the whole game scene.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The cue panel button is locked for coins-strike levels and enabled for the others.
        // ActiveButtonOpenSelectCueWindow can unlock it later.
        if(TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike){
            _buttonOpenSelectCuePanel.interactable = false;
        }
        else{
            _buttonOpenSelectCuePanel.interactable = true;
        }
        GoogleAnalyticsV3.instance.LogScreen("Game_Scene_01.03");
        // Runs in every mode, so blockers never carry over from a previous level. The Trick branch
        // clears them again before CheckAactiveBlockerPots.
        DeactiveAllBlockerPots();
        if(Constance.GetGameMode == "Trick")
        {
            WasTrickShotInCurrentStrike = false;
            WasAmazingCurrentStrike = false;
            DeactiveAllBlockerPots();
            CheckAactiveBlockerPots();
            // These counters on Constance are shared state. They are zeroed here so combo, amazing
            // and trick-shot results start fresh for each level.
            CheckCountPottedBall = 0;
            Constance.CountAmazing = 0;
            Constance.CountCombo = 0;
            Constance.ResultCombo = 0;
            Constance.ResultAmazing = 0;
            Constance.ResultTrickShot = 0;
            CheckCombo = true;
            _combo.SetActive(false);
            _amazing.SetActive(false);
            _trickShot.SetActive(false);
            WhiteBallInPocket = false;
            // A new list drops references to balls from the previous enable. The white ball is a
            // scene object and is added again below.
            _ballsInTableTrickMode = new List<GameObject>();

            _whiteBall.SetActive(true);

            // Ball numbering starts at 1 and follows the order of the level's positions.
            // GetNumberForBallIntrickMode wraps after 14, so the 15th ball is Ball_1 again.
            int count = 1;
            if(TrickUIController.Instance._currentLevel._ballsPosition != null)
            {
                foreach(var ballPosition in TrickUIController.Instance._currentLevel._ballsPosition)
                {
                    GameObject ball;
                    // Each ball is cloned from the template, parented next to this object and held
                    // kinematic, so it cannot move before its texture and rotation are applied in
                    // the second pass.
                    ball =  Instantiate(_ballForTrickMode);    
                    ball.transform.parent = transform.parent; 
                    ball.transform.position = ballPosition;
                    ball.transform.GetComponent<Ball>().BallNumber = GetNumberForBallIntrickMode(count);
                    // For every non-white ball, this random rotation is replaced by the level's
                    // stored rotation in the second pass below.
                    float x = Random.Range(-1,1);
                    float z = Random.Range(-1,1);
                    ball.transform.rotation = new Quaternion(x,z,1,0);
                    ball.SetActive(true);
                    _ballsInTableTrickMode.Add(ball);
                    ball.transform.GetComponent<Rigidbody>().isKinematic = true;
                    count = count + 1;
                }
            }
            
            // Second pass over the spawned balls only, since the white ball is not added yet.
            // Index i reads the same slot of the level's texture and rotation lists as the
            // position the ball came from, so those lists need at least as many entries as there
            // are positions.
            if(_ballsInTableTrickMode.Count > 0)
            {
                for(int i = 0;i < _ballsInTableTrickMode.Count;i++)
                {
                    if(_ballsInTableTrickMode[i].transform.GetComponent<Ball>().BallNumber != BallNumber.White)
                    {
                        _ballsInTableTrickMode[i].GetComponent<Renderer>().material.SetTexture("_MainTex",texturesArray[TrickUIController.Instance._currentLevel._numberBallsTexture[i]]);
                        // The texture number is also stored on the ball as an enum, so HardBall
                        // and SimpleBall can restore the texture after a material swap.
                        _ballsInTableTrickMode[i].transform.GetComponent<Ball>().TextureOnBall = GetTextureOnBall(TrickUIController.Instance._currentLevel._numberBallsTexture[i]);
                        _ballsInTableTrickMode[i].transform.rotation = TrickUIController.Instance._currentLevel._ballsRotation[i];
                        // Released from kinematic only after the rotation is set.
                        _ballsInTableTrickMode[i].transform.GetComponent<Rigidbody>().isKinematic = false;
                    }
                }
            }
            // The white ball is reused from the scene: it is unfrozen, marked as on the table and
            // added last, after every level ball.
            _whiteBall.transform.GetComponent<Rigidbody>().isKinematic = false;
            _whiteBall.GetComponent<Ball>().BallInPocket = eInPocket.None;
            _ballsInTableTrickMode.Add(_whiteBall);
        
            // Coins-strike levels block all six pockets, regardless of the level's block list.
            if(TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike)
            {
                _blocPotUpLeft.SetActive(true);
                _blockPotUpCenter.SetActive(true);
                _blockPotUpRight.SetActive(true);
                _blockPotDownRight.SetActive(true);
                _blockPotDownCenter.SetActive(true);
                _blockPotDownLeft.SetActive(true);
            }
        }
        CheckQualitySettings();
    }

    /// <summary>
    /// Re-enables the cue panel button, which OnEnable locks for coins-strike levels and which
    /// starting a strike also locks.
    /// </summary>
    public void ActiveButtonOpenSelectCueWindow()
    {
        _buttonOpenSelectCuePanel.interactable = true;
    }

    /// <summary>
    /// Converts a level texture number to the enum. Numbers 0 to 14 give Texture_0 to Texture_14;
    /// any other number gives None, which GetNumberTexture later turns back into 0.
    /// </summary>
    private eTextureOnBall GetTextureOnBall(int Number)
    {
        eTextureOnBall texture = eTextureOnBall.None;
        switch(Number)
        {
            case 0:
                texture = eTextureOnBall.Texture_0; 
            return texture;

            case 1:
                texture = eTextureOnBall.Texture_1; 
            return texture;

            case 2:
                texture = eTextureOnBall.Texture_2; 
            return texture;

            case 3:
                texture = eTextureOnBall.Texture_3; 
            return texture;

            case 4:
                texture = eTextureOnBall.Texture_4; 
            return texture;

            case 5:
                texture = eTextureOnBall.Texture_5; 
            return texture;

            case 6:
                texture = eTextureOnBall.Texture_6; 
            return texture;

            case 7:
                texture = eTextureOnBall.Texture_7; 
            return texture;

            case 8:
                texture = eTextureOnBall.Texture_8; 
            return texture;

            case 9:
                texture = eTextureOnBall.Texture_9; 
            return texture;

            case 10:
                texture = eTextureOnBall.Texture_10; 
            return texture;

            case 11:
                texture = eTextureOnBall.Texture_11; 
            return texture;

            case 12:
                texture = eTextureOnBall.Texture_12; 
            return texture;

            case 13:
                texture = eTextureOnBall.Texture_13; 
            return texture;

            case 14:
                texture = eTextureOnBall.Texture_14; 
            return texture;
        }

        return texture;
    }

    /// <summary>
    /// Maps spawn order to a ball number. Values 1 to 14 give Ball_1 to Ball_14, and 15 to 21 reuse
    /// Ball_1 to Ball_7, so a count of 17 gives Ball_3. Zero, negative values and anything above 21
    /// fall through to White.
    /// </summary>
    private BallNumber GetNumberForBallIntrickMode(int value)
    {
        BallNumber ballNumber = BallNumber.White;
        switch(value)
        {
             case 1:
                ballNumber = BallNumber.Ball_1;  
            return ballNumber;

            case 2:
                ballNumber = BallNumber.Ball_2;  
            return ballNumber;

            case 3:
                ballNumber = BallNumber.Ball_3;  
            return ballNumber;

            case 4:
                ballNumber = BallNumber.Ball_4;  
            return ballNumber;

            case 5:
                ballNumber = BallNumber.Ball_5;  
            return ballNumber;

            case 6:
                ballNumber = BallNumber.Ball_6;  
            return ballNumber;

            case 7:
                ballNumber = BallNumber.Ball_7;  
            return ballNumber;

            case 8:
                ballNumber = BallNumber.Ball_8;  
            return ballNumber;

            case 9:
                ballNumber = BallNumber.Ball_9;  
            return ballNumber;

            case 10:
                ballNumber = BallNumber.Ball_10;  
            return ballNumber;

            case 11:
                ballNumber = BallNumber.Ball_11;  
            return ballNumber;

            case 12:
                ballNumber = BallNumber.Ball_12;  
            return ballNumber;

            case 13:
                ballNumber = BallNumber.Ball_13;  
            return ballNumber;

            case 14:
                ballNumber = BallNumber.Ball_14;  
            return ballNumber;

            case 15:
                ballNumber = BallNumber.Ball_1;  
            return ballNumber;

            case 16:
                ballNumber = BallNumber.Ball_2;  
            return ballNumber;

            case 17:
                ballNumber = BallNumber.Ball_3;  
            return ballNumber;

            case 18:
                ballNumber = BallNumber.Ball_4;  
            return ballNumber;

            case 19:
                ballNumber = BallNumber.Ball_5;  
            return ballNumber;

            case 20:
                ballNumber = BallNumber.Ball_6;  
            return ballNumber;

            case 21:
                ballNumber = BallNumber.Ball_7;  
            return ballNumber;
        }

        return ballNumber;
    }

    /// <summary>
    /// Starts or ends a strike, in Trick mode only; other modes ignore the call. Starting doubles
    /// the time scale, locks the cue panel button, starts the polling coroutine and unfreezes every
    /// ball, including the white ball frozen at the end of the previous strike.
    /// </summary>
    public void CheckMovingBallsInTable(bool start)
    {
        if(Constance.GetGameMode == "Trick")
        {
            if(start)
            {
                _buttonOpenSelectCuePanel.interactable = false;
               Time.timeScale = 2f; 
               CheckMovingBallsCoroutine = StartCoroutine(CheckStopMovingAllBallsTrickMode());

               for(int i = 0;i < _ballsInTableTrickMode.Count;i++)
               {
                   _ballsInTableTrickMode[i].transform.GetComponent<Rigidbody>().isKinematic = false;
               }
            }
            else
            {
                // Stops the poller through the stored handle. The polling coroutine itself calls
                // this with false when all balls settle.
                if(CheckMovingBallsCoroutine != null)
                {
                  StopCoroutine(CheckMovingBallsCoroutine);
                }
                // Pocket cameras are switched off and the cue camera switched on as the view
                // returns to aiming.
                foreach(var pocket in _allPocket)
                {
                   _cueCamera.gameObject.SetActive(true);
                   pocket.ActiveCamera(false); 
                }
            }
        }
    }

	/// <summary>
	/// Polls the table every 2 s of scaled time, which is about 1 s of real time at the time scale
	/// of 2 set when a strike starts. It never exits by itself and ends only through StopCoroutine
	/// or StopAllCoroutines. Each pass counts the balls still on the table, then counts how many of
	/// them are slow using one of two settling rules; the strike is over when the two counts match.
	/// </summary>
	public IEnumerator CheckStopMovingAllBallsTrickMode()
	{
        
        while (true) 
        {   
            yield return new WaitForSeconds(2);
            int countStopedBalls = 0;
            // CountBallInTable starts at the list size, white ball included, and drops by one per
            // potted ball. For example, 6 spawned balls plus the white ball make 7; with 2 potted
            // it is 5, and the strike ends once 5 balls are slow.
            int CountBallInTable = _ballsInTableTrickMode.Count;

            for(int i = 0;i < _ballsInTableTrickMode.Count;i++)
            {
                if(_ballsInTableTrickMode[i].GetComponent<Ball>().BallInPocket == eInPocket.InPocket)
                {
                    CountBallInTable--;
                }
            }
            // When the number of potted balls equals the level's CountBall, every remaining ball
            // gets angular drag 3 at once, instead of the graded drags of the other branch.
            if(CheckCountPottedBall == TrickUIController.Instance._currentLevel.CountBall)
            {
                for(int i = 0;i < _ballsInTableTrickMode.Count;i++)
                {
                    if(_ballsInTableTrickMode[i].GetComponent<Ball>().BallInPocket != eInPocket.InPocket)
                    {
                        _whiteBall.transform.GetComponent<Rigidbody>().angularDrag = 3f;
                         _ballsInTableTrickMode[i].GetComponent<Rigidbody>().angularDrag = 3f;
                        // A ball counts as stopped once its squared speed is at or below the
                        // Constance threshold; it is then put to sleep and counted. Each remaining
                        // ball is counted at most once per pass, so the total reaches
                        // CountBallInTable only when the last remaining ball is counted.
                        if(_ballsInTableTrickMode[i].GetComponent<Rigidbody>().velocity.sqrMagnitude <= Constance.MinVelocityBallsAfterHeSleep)
                        {
                            _ballsInTableTrickMode[i].GetComponent<Rigidbody>().Sleep();
                                countStopedBalls+=1 ;
                            if(countStopedBalls == CountBallInTable)
                            {
                                // End of strike: cameras return to aiming, the per-strike flags,
                                // amazing count and white-ball trick offset are cleared, and this
                                // coroutine is stopped through CheckMovingBallsInTable(false).
                                // This block matches the one in the second branch below, so
                                // changes must be made in both.
                                foreach(var pocket in _allPocket)
                                {
                                   _cueCamera.gameObject.SetActive(true);
                                   pocket.ActiveCamera(false); 
                                }
                                Time.timeScale = 2f;
                                WasTrickShotInCurrentStrike = false;
                                WasAmazingCurrentStrike = false;
                                CheckMovingBallsInTable(false);   
                                Constance.CountAmazing = 0;
                                CheckCombo = true;  
                                WhiteBallController.Instance.TrickShotAdd = new Vector3(0f,0f,0f);   
                                WhiteBallController.Instance.FixPositionZWhiteBall = false;
                                // Every ball left on the table is frozen and slept so nothing
                                // drifts between strikes. CheckMovingBallsInTable(true) unfreezes
                                // them.
                                for(int j = 0;j < _ballsInTableTrickMode.Count;j++)
                                {
                                    if(_ballsInTableTrickMode[j].GetComponent<Ball>().BallInPocket != eInPocket.InPocket)
                                    {
                                        _ballsInTableTrickMode[j].transform.GetComponent<Rigidbody>().isKinematic = true;
                                        _ballsInTableTrickMode[j].GetComponent<Rigidbody>().Sleep();
                                    }
                                }
                                // Ball-strike outcome: potting all balls wins. A potted white ball
                                // costs a life; after that, CheckMinusLife decides between
                                // respawning the white ball for the next shot and failing. Without
                                // a potted white ball, CheckMinusLife alone decides between the
                                // next shot and failing.
                                if(TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike)
                                {
                                    if(GameSceneUIController.Instance.CountPottedBall == GameSceneUIController.Instance.CountAllBall)
                                    {
                                        // StopAllCoroutines stops every coroutine on this
                                        // component, this one included, before the delayed
                                        // win-window coroutine is started.
                                        StopAllCoroutines();
                                        _cueInBoard.SetActive(false);
                                        TrickLevelComplete();
                                    }
                                    else if(WhiteBallInPocket)
                                    {
                                        // MinusLife runs before CheckMinusLife, so the check sees
                                        // the life already taken.
                                        GameSceneUIController.Instance.MinusLife();
                                        if(GameSceneUIController.Instance.CheckMinusLife())
                                        {
                                            // The white ball goes back to the fixed respawn point,
                                            // at the table's shared ball height from Constance,
                                            // before the next shot state is entered.
                                            WhiteBallController.Instance.PositionWhiteBall = new Vector3(-2.9f,-0.35f,Constance.PositionZBallsInTable);
                                            WhiteBallController.Instance.StopMovingWhiteBalls(false);
                                            WhiteBallController.Instance.ChangeStateFromCurrentPosition();   
                                        }
                                        else
                                        {
                                            StopAllCoroutines();
                                            _cueInBoard.SetActive(false);
                                            TrickLevelFaild();
                                        }
                                    }
                                    else if(GameSceneUIController.Instance.CheckMinusLife())
                                    {
                                        WhiteBallController.Instance.ChangeStateFromCurrentPosition();
                                    }
                                    else
                                    {
                                        StopAllCoroutines();
                                        _cueInBoard.SetActive(false);
                                        TrickLevelFaild();
                                    }
                                }
                                else
                                if(TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallTime)
                                {
                                    // Time-target outcome: when MinusCountLife is set, the combo
                                    // count is reset. Potting all balls wins and stops the timer;
                                    // a stopped timer with balls left fails. A potted white ball
                                    // resets the combo and respawns the white ball; otherwise the
                                    // next shot starts.
                                    if(GameSceneUIController.Instance.MinusCountLife)
                                    {
                                        Constance.CountCombo = 0;
                                    }
                                    WhiteBallController.Instance.WasStrikeTrickMode = false;
                                    if(GameSceneUIController.Instance.CountPottedBall == GameSceneUIController.Instance.CountAllBall)
                                    {
                                        // The timer is stopped before the win window is queued.
                                        GameSceneUIController.Instance.StopTimerCoroutine();
                                        StopAllCoroutines();
                                        _cueInBoard.SetActive(false);
                                        TrickLevelComplete();
                                    }
                                    else if(GameSceneUIController.Instance.StopTimer 
                                            && GameSceneUIController.Instance.CountPottedBall != GameSceneUIController.Instance.CountAllBall)
                                    {
                                        StopAllCoroutines();
                                        _cueInBoard.SetActive(false);
                                        TrickLevelFaild();
                                    }                            
                                    else if(WhiteBallInPocket)
                                    {
                                        Constance.CountCombo = 0;
                                        WhiteBallController.Instance.PositionWhiteBall = new Vector3(-2.9f,-0.35f,Constance.PositionZBallsInTable);
                                        WhiteBallController.Instance.StopMovingWhiteBalls(false);
                                        WhiteBallController.Instance.ChangeStateFromCurrentPosition();   
                                    }
                                    else
                                    {
                                        WhiteBallController.Instance.ChangeStateFromCurrentPosition();
                                        
                                    }   
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Normal settling: each remaining ball is checked against two squared-speed
                // thresholds from Constance. Above the first, it gets normal drag and is woken.
                // Below it, the ball gets maximum angular drag, and below the second threshold it
                // is counted as stopped.
                for(int i = 0;i < _ballsInTableTrickMode.Count;i++)
                {
                    if(_ballsInTableTrickMode[i].GetComponent<Ball>().BallInPocket != eInPocket.InPocket)
                    {
                        if(_ballsInTableTrickMode[i].GetComponent<Rigidbody>().velocity.sqrMagnitude <= Constance.SqrMagnitudeAfterBallUpAngularGrag)
                        {
                        _ballsInTableTrickMode[i].GetComponent<Rigidbody>().angularDrag  = Constance.AngularDragMax;
                        if(_ballsInTableTrickMode[i].GetComponent<Rigidbody>().velocity.sqrMagnitude <= Constance.MinVelocityBallsAfterHeSleep)
                        {
                            // The white ball is counted here but not put to sleep in this branch.
                            if(_ballsInTableTrickMode[i].GetComponent<Ball>().BallNumber != BallNumber.White)
                            {
                                _ballsInTableTrickMode[i].GetComponent<Rigidbody>().Sleep();
                            }
                            countStopedBalls+=1 ;
                            if(countStopedBalls == CountBallInTable)
                            {
                                // Same end-of-strike handling as the branch above, except that
                                // here the white ball is frozen but not slept.
                                Time.timeScale = 2f;
                                WasTrickShotInCurrentStrike = false;
                                WasAmazingCurrentStrike = false;
                                CheckMovingBallsInTable(false);   
                                Constance.CountAmazing = 0;
                                CheckCombo = true;  
                                WhiteBallController.Instance.TrickShotAdd = new Vector3(0f,0f,0f);   
                                WhiteBallController.Instance.FixPositionZWhiteBall = false;
                                for(int j = 0;j < _ballsInTableTrickMode.Count;j++)
                                {
                                    if(_ballsInTableTrickMode[j].GetComponent<Ball>().BallInPocket != eInPocket.InPocket)
                                    {
                                        _ballsInTableTrickMode[j].transform.GetComponent<Rigidbody>().isKinematic = true;
                                        if(_ballsInTableTrickMode[j].transform.GetComponent<Ball>().BallNumber != BallNumber.White)
                                        {
                                            _ballsInTableTrickMode[j].GetComponent<Rigidbody>().Sleep();
                                        }
                                    }
                                }
                                // Same ball-strike and time-target outcome rules as in the branch
                                // above.
                                if(TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike)
                                {
                                    if(GameSceneUIController.Instance.CountPottedBall == GameSceneUIController.Instance.CountAllBall)
                                    {
                                        StopAllCoroutines();
                                        _cueInBoard.SetActive(false);
                                        TrickLevelComplete();
                                    }
                                    else if(WhiteBallInPocket)
                                    {
                                        GameSceneUIController.Instance.MinusLife();
                                        if(GameSceneUIController.Instance.CheckMinusLife())
                                        {
                                            WhiteBallController.Instance.PositionWhiteBall = new Vector3(-2.9f,-0.35f,Constance.PositionZBallsInTable);
                                            WhiteBallController.Instance.StopMovingWhiteBalls(false);
                                            WhiteBallController.Instance.ChangeStateFromCurrentPosition();   
                                        }
                                        else
                                        {
                                            StopAllCoroutines();
                                            _cueInBoard.SetActive(false);
                                            TrickLevelFaild();
                                        }
                                    }
                                    else if(GameSceneUIController.Instance.CheckMinusLife())
                                    {
                                        WhiteBallController.Instance.ChangeStateFromCurrentPosition();
                                    }
                                    else
                                    {
                                        StopAllCoroutines();
                                        _cueInBoard.SetActive(false);
                                        TrickLevelFaild();
                                    }
                                }
                                else
                                if(TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallTime)
                                {
                                    if(GameSceneUIController.Instance.MinusCountLife)
                                    {
                                        Constance.CountCombo = 0;
                                    }
                                    WhiteBallController.Instance.WasStrikeTrickMode = false;
                                    if(GameSceneUIController.Instance.CountPottedBall == GameSceneUIController.Instance.CountAllBall)
                                    {
                                        GameSceneUIController.Instance.StopTimerCoroutine();
                                        StopAllCoroutines();
                                        _cueInBoard.SetActive(false);
                                        TrickLevelComplete();
                                    }
                                    else if(GameSceneUIController.Instance.StopTimer 
                                            && GameSceneUIController.Instance.CountPottedBall != GameSceneUIController.Instance.CountAllBall)
                                    {
                                        StopAllCoroutines();
                                        _cueInBoard.SetActive(false);
                                        TrickLevelFaild();
                                    }                            
                                    else if(WhiteBallInPocket)
                                    {
                                        Constance.CountCombo = 0;
                                        WhiteBallController.Instance.PositionWhiteBall = new Vector3(-2.9f,-0.35f,Constance.PositionZBallsInTable);
                                        WhiteBallController.Instance.StopMovingWhiteBalls(false);
                                        WhiteBallController.Instance.ChangeStateFromCurrentPosition();   
                                    }
                                    else
                                    {
                                        WhiteBallController.Instance.ChangeStateFromCurrentPosition();
                                    }   
                                }
                            }
                        }
                        }
                        else
                        {
                            // A ball that is moving fast again gets its normal drags back, undoing
                            // the maximum angular drag set on an earlier pass.
                            _ballsInTableTrickMode[i].GetComponent<Rigidbody>().angularDrag  = Constance.AngularDragNormal;
                            _ballsInTableTrickMode[i].transform.GetComponent<Rigidbody>().drag  =  Constance.DragNormal;
                            _ballsInTableTrickMode[i].GetComponent<Rigidbody>().WakeUp();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resumes play for ball-strike and time levels. If the white ball was potted, it is placed
    /// back at the respawn point first; WhiteBallController then continues from the current
    /// position. Coins-strike levels are not handled here.
    /// </summary>
    public void ContinueGameIfWatchVideo()
    {
        if(TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike)
        {
            if(WhiteBallInPocket)
            {
                WhiteBallController.Instance.PositionWhiteBall = new Vector3(-2.9f,-0.35f,Constance.PositionZBallsInTable);
                WhiteBallController.Instance.StopMovingWhiteBalls(false);
            }
            WhiteBallController.Instance.ChangeStateFromCurrentPosition();
        }
        if(TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallTime)
        {
            Debug.Log("ContinueGameIfWatchVideo");
            if(WhiteBallInPocket)
            {
                WhiteBallController.Instance.PositionWhiteBall = new Vector3(-2.9f,-0.35f,Constance.PositionZBallsInTable);
                WhiteBallController.Instance.StopMovingWhiteBalls(false);
            }
            WhiteBallController.Instance.ChangeStateFromCurrentPosition();
        }
    }

    /// <summary>
    /// Hides the cue-in-board object if it is shown, then hands the stop over to
    /// WhiteBallController.
    /// </summary>
    public void StopTimerTrickModeTime()
    {
        if(_cueInBoard.activeSelf)
        {
            _cueInBoard.SetActive(false);
        }
        WhiteBallController.Instance.StopTimerTrickModeTime();
    }

    /// <summary>
    /// Opens the settings window by name, with click and window sounds, only when
    /// WhiteBallController.CheckSpinController returns false.
    /// </summary>
    public void OpenAllSettings()
    {
        if(!WhiteBallController.Instance.CheckSpinController())
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel,1.0f);
            SoundManager.Instance.PlaySound(SoundManager.Instance.ShowWindow,1.0f);
            WindowControllerTrickShot.Instance.ShowWindow("SettingsWindowGameMode");
        }

    }

    /// <summary>
    /// Shows the combo popup. The count badge appears only for counts above 1; a count of 3 picks
    /// sprite index 1. The sound plays only when neither an amazing nor a trick shot was flagged
    /// this strike. The popup grows to 1.2 over 1 s, settles to 1 over 2.5 s and shrinks to 0 over
    /// 0.5 s before hiding, 4 s of tween time in all.
    /// </summary>
    public void ShowCombo()
    {
        _combo.transform.localScale = new Vector3(0f,0f,0f);
        if(Constance.CountCombo > 1)
        { 
            _imageCountCombo.transform.GetComponent<Image>().sprite = GetSpriteCount(Constance.CountCombo);
            _imageCountCombo.SetActive(true);
        }
        else
        {
            _imageCountCombo.SetActive(false);
        }
        _combo.SetActive(true);
        if(!WasAmazingCurrentStrike &&!WasTrickShotInCurrentStrike)
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.ShowCombo,1.0f);
        }
        _combo.transform.DOScale(new Vector3(1.2f,1.2f,1.2f),1).OnComplete(() => {
                    _combo.transform.DOScale(new Vector3(1f,1f,1f),2.5f).OnComplete(() => {
                        _combo.transform.DOScale(new Vector3(0f,0f,0f),0.5f).OnComplete(() => {
                            _combo.SetActive(false);
                        });
                    });
        });
        // Records the level's best combo after each combo popup.
        CheckMaxCombo();
    }

    /// <summary>
    /// Same popup sequence as ShowCombo, but it always plays its sound and adds one to
    /// ResultAmazing on every call.
    /// </summary>
    public void ShowAmazing()
    {
        _amazing.transform.localScale = new Vector3(0f,0f,0f);
        if(Constance.CountAmazing > 1)
        { 
            _imageCountAmazing.transform.GetComponent<Image>().sprite = GetSpriteCount(Constance.CountAmazing);
            _imageCountAmazing.SetActive(true);
        }
        else
        {
            _imageCountAmazing.SetActive(false);
        }
        _amazing.SetActive(true);
        SoundManager.Instance.PlaySound(SoundManager.Instance.ShowAmazing,1.0f);
        _amazing.transform.DOScale(new Vector3(1.2f,1.2f,1.2f),1).OnComplete(() => {
                    _amazing.transform.DOScale(new Vector3(1f,1f,1f),2.5f).OnComplete(() => {
                        _amazing.transform.DOScale(new Vector3(0f,0f,0f),0.5f).OnComplete(() => {
                            _amazing.SetActive(false);
                        });
                    });
        });
        Constance.ResultAmazing += 1;
    }

    /// <summary>
    /// Trick-shot popup without a count badge. Its sound is skipped when an amazing was flagged
    /// this strike, and no counter is changed here.
    /// </summary>
    public void ShowTrickShot()
    {
        _trickShot.transform.localScale = new Vector3(0f,0f,0f);
        _trickShot.SetActive(true);
        if(!WasAmazingCurrentStrike)
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.ShowTrickShot,1.0f);
        }
        _trickShot.transform.DOScale(new Vector3(1.2f,1.2f,1.2f),1).OnComplete(() => {
                    _trickShot.transform.DOScale(new Vector3(1f,1f,1f),2.5f).OnComplete(() => {
                        _trickShot.transform.DOScale(new Vector3(0f,0f,0f),0.5f).OnComplete(() => {
                            _trickShot.SetActive(false);
                        });
                    });
        });
    }

    /// <summary>
    /// Keeps the highest combo: with CountCombo 4 and ResultCombo 3, ResultCombo becomes 4. Equal
    /// or lower counts leave it unchanged.
    /// </summary>
    private void CheckMaxCombo()
    {
        if(Constance.CountCombo > Constance.ResultCombo)
        {
            Constance.ResultCombo = Constance.CountCombo;
        }
    }

    /// <summary>
    /// Shows the win window after a delay. The handle is kept so the coroutine can stop itself once
    /// the window is open.
    /// </summary>
    public void TrickLevelComplete()
    {
        DelayShowWindowsWinCoroutine = StartCoroutine(ShowWin());
    }

    /// <summary>
    /// Waits 1.5 s of scaled time, hides the settings window, clears Constance.SomeWindowWasOpen,
    /// tells WhiteBallController the level is won and opens the win window by name.
    /// </summary>
    IEnumerator ShowWin()
    {
            yield return new WaitForSeconds(1.5f);
            _settingsWindow.SetActive(false);
            Constance.SomeWindowWasOpen = false;
            WhiteBallController.Instance.WinsLevel();
            WindowControllerTrickShot.Instance.ShowWindow("TrickLevelWin"); 
            if(DelayShowWindowsWinCoroutine != null)
            {
                StopCoroutine(DelayShowWindowsWinCoroutine);
            }  
    }

    /// <summary>
    /// Same delayed pattern as TrickLevelComplete, but for the failure window.
    /// </summary>
    public void TrickLevelFaild()
    {
        DelayShowWindowsFaildCoroutine = StartCoroutine(ShowFaild());
    }

    /// <summary>
    /// Picks the failure window by target type: lives, time or strikes. Only ball-strike and time
    /// levels also notify WhiteBallController. Any other target type shows no window.
    /// </summary>
    IEnumerator ShowFaild()
    {
            yield return new WaitForSeconds(1.5f);
            _settingsWindow.SetActive(false);
            Constance.SomeWindowWasOpen = false;
            if(TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallStrike)
            {
                WhiteBallController.Instance.TrickLevelFaild();
                WindowControllerTrickShot.Instance.ShowWindow("NotEnoughtLifes");
            }
            if(TrickUIController.Instance._currentLevel._eTargetType == eTarget.BallTime)
            {
                WhiteBallController.Instance.TrickLevelFaild();
                WindowControllerTrickShot.Instance.ShowWindow("NotEnoughtTime");
            }
            if(TrickUIController.Instance._currentLevel._eTargetType == eTarget.CoinsStrike)
            {
                WindowControllerTrickShot.Instance.ShowWindow("NotEnoughtStrike");
            }
            if(DelayShowWindowsFaildCoroutine != null)
            {
                StopCoroutine(DelayShowWindowsFaildCoroutine);
            } 
    }

    /// <summary>
    /// Hides all six pocket blockers. CheckAactiveBlockerPots only turns blockers on, so this must
    /// run first to drop the previous level's set.
    /// </summary>
    public void DeactiveAllBlockerPots()
    {

        _blocPotUpLeft.SetActive(false);
        _blockPotUpCenter.SetActive(false);
        _blockPotUpRight.SetActive(false);
        _blockPotDownRight.SetActive(false);
        _blockPotDownCenter.SetActive(false);
        _blockPotDownLeft.SetActive(false);
    }

    /// <summary>
    /// Turns on the blockers listed by the current level, using numbers 1 to 6 as mapped at the
    /// blocker fields; other numbers are ignored and repeats are harmless. Does nothing while this
    /// object is inactive in the hierarchy, or when the list is null or empty.
    /// </summary>
    public void CheckAactiveBlockerPots()
    {
        if(gameObject.activeInHierarchy)
        {
            if(TrickUIController.Instance._currentLevel._numberBlockPots != null &&
              TrickUIController.Instance._currentLevel._numberBlockPots.Count != 0 )
            {
                for(int i = 0;i < TrickUIController.Instance._currentLevel._numberBlockPots.Count;i++)
                {
                    if(TrickUIController.Instance._currentLevel._numberBlockPots[i] == 1)
                    {
                        _blocPotUpLeft.SetActive(true);
                    }
                    else
                    if(TrickUIController.Instance._currentLevel._numberBlockPots[i] == 2)
                    {
                        _blockPotUpCenter.SetActive(true);
                    }
                    else
                    if(TrickUIController.Instance._currentLevel._numberBlockPots[i] == 3)
                    {
                        _blockPotUpRight.SetActive(true);
                    }
                    else
                    if(TrickUIController.Instance._currentLevel._numberBlockPots[i] == 4)
                    {
                        _blockPotDownRight.SetActive(true);
                    }
                    else
                    if(TrickUIController.Instance._currentLevel._numberBlockPots[i] == 5)
                    {
                        _blockPotDownCenter.SetActive(true);
                    }
                    else
                    if(TrickUIController.Instance._currentLevel._numberBlockPots[i] == 6)
                    {
                        _blockPotDownLeft.SetActive(true);
                    }
                }   
            }
        }
    }

    /// <summary>
    /// Maps a count to its badge sprite at index count minus 2, so 2 gives index 0 and 13 gives
    /// index 11. Counts outside 2 to 13 fall back to index 0.
    /// </summary>
    Sprite GetSpriteCount(int count)
    {
        Sprite sprite = _spriteCountComboAmazing[0];
        switch(count)
        { 
            case 2:
                sprite = _spriteCountComboAmazing[0];
            return sprite;

            case 3:
                sprite = _spriteCountComboAmazing[1];
            return sprite;

            case 4:
                sprite = _spriteCountComboAmazing[2];
            return sprite;

            case 5:
                sprite = _spriteCountComboAmazing[3];
            return sprite;

            case 6:
                sprite = _spriteCountComboAmazing[4];
            return sprite;

            case 7:
                sprite = _spriteCountComboAmazing[5];
            return sprite;

            case 8:
                sprite = _spriteCountComboAmazing[6];
            return sprite;

            case 9:
                sprite = _spriteCountComboAmazing[7];
            return sprite;

            case 10:
                sprite = _spriteCountComboAmazing[8];
            return sprite;

            case 11:
                sprite = _spriteCountComboAmazing[9];
            return sprite;

            case 12:
                sprite = _spriteCountComboAmazing[10];
            return sprite;

            case 13:
                sprite = _spriteCountComboAmazing[11];
            return sprite;
        }

        return sprite;
    }

    /// <summary>
    /// Clears the Check flag on every coloured ball in the list, skipping the white ball, and
    /// restores the time scale of 2.
    /// </summary>
    public void BackToMenu()
    {
        if(_ballsInTableTrickMode.Count != 0)
        {
            for(int i = 0;i < _ballsInTableTrickMode.Count;i++)
            {
                if(_ballsInTableTrickMode[i].transform.GetComponent<Ball>().BallNumber != BallNumber.White)
                {
                    _ballsInTableTrickMode[i].transform.GetComponent<Ball>().Check = false;
                }
            }
        }
        Time.timeScale = 2f;
    }

    /// <summary>
    /// Inverse of GetTextureOnBall: Texture_n gives n for 0 to 14, and None or any other value
    /// gives 0, so such a ball shows texturesArray[0].
    /// </summary>
    private int GetNumberTexture(eTextureOnBall TextureOnBall)
    {
        int textureNumber = 0;
        switch(TextureOnBall)
        { 
            case eTextureOnBall.Texture_0:
                textureNumber = 0;
            break;

            case eTextureOnBall.Texture_1:
                textureNumber = 1;
            break;

            case eTextureOnBall.Texture_2:
                textureNumber = 2;
            break;

            case eTextureOnBall.Texture_3:
                textureNumber = 3;
            break;

            case eTextureOnBall.Texture_4:
                textureNumber = 4;
            break;

            case eTextureOnBall.Texture_5:
                textureNumber = 5;
            break;

            case eTextureOnBall.Texture_6:
                textureNumber = 6;
            break;

            case eTextureOnBall.Texture_7:
                textureNumber = 7;
            break;

            case eTextureOnBall.Texture_8:
                textureNumber = 8;
            break;

            case eTextureOnBall.Texture_9:
                textureNumber = 9;
            break;

            case eTextureOnBall.Texture_10:
                textureNumber = 10;
            break;

            case eTextureOnBall.Texture_11:
                textureNumber = 11;
            break;

            case eTextureOnBall.Texture_12:
                textureNumber = 12;
            break;

            case eTextureOnBall.Texture_13:
                textureNumber = 13;
            break;

            case eTextureOnBall.Texture_14:
                textureNumber = 14;
            break;
        }
        return textureNumber;
    }
}
