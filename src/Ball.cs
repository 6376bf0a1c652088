/*
 * Drives one pool ball. Start sets up its Rigidbody and a separate shadow object. Clicks and
 * collisions are passed to the controller and sound singletons for the current mode. Each frame
 * Update either keeps the shadow under the ball or, once BallInPocket is InPocket, holds the ball
 * inside its pocket. Behaviour branches on the string Constance.GetGameMode, so "Tutorial",
 * "Trick" and other modes follow different rules. OnTriggerEnter raises CheckPositionInPocket, and
 * Update uses that flag to clamp the ball's x and y against the limits of the pocket in
 * _eNamePocketWhen.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//Class Ball
public class Ball :  MonoBehaviour
{
    /// <summary>
    /// Ball_W marks the cue ball: Start tags it "WhiteBall", and the click, sound and
    /// shadow-removal paths skip it.
    /// </summary>
    [SerializeField]
    public BallNumber BallNumber;
    /// <summary>
    /// When this is InPocket, Update stops tracking the shadow and holds the ball in its pocket,
    /// and clicks and bumper sounds are ignored.
    /// </summary>
    [SerializeField]
    public eInPocket BallInPocket;
    /// <summary>
    /// Prefab cloned once in Start under the ball's parent rather than the ball, so the copy does
    /// not follow the ball on its own and Update positions it every frame.
    /// </summary>
    [SerializeField]
    private GameObject _shadowFake = null;
    [SerializeField]
    public eTextureOnBall TextureOnBall;

    [SerializeField]
    private Sprite _spriteLightRightOrLeft = null;
    [SerializeField]
    private Sprite _spriteCenter = null;

    public bool WhiteInPocket = false;
    public bool BlackInPocket = false;

    /// <summary>
    /// Chooses which of the six pocket clamp rules Update applies; it is read only while
    /// CheckPositionInPocket is true and the ball has sunk to z -0.055 or lower.
    /// </summary>
    public eNamePocketBot _eNamePocketWhen;

    /// <summary>
    /// Raised by OnTriggerEnter and cleared by Update only when a clamp actually moves the ball, so
    /// the checks repeat every frame until one fires.
    /// </summary>
    public bool CheckPositionInPocket { get; set; }
    /// <summary>
    /// Set in Start; the white ball gets the potted trick material only while this is true.
    /// </summary>
    public bool MaterialInUpdate { get; set; }
    /// <summary>
    /// Master switch for Update: while false, no shadow tracking, pocket clamping or material
    /// swapping happens.
    /// </summary>
    public bool Check { get; set; }
    public bool CollisionNoMetal { get; set; }
    public bool PlaySoundPocket { get; set; }

    private GameObject Table;
    private GameObject FakeShadow;

  
    void Start()
    {
        PlaySoundPocket = false;

        CollisionNoMetal = false;

        WhiteInPocket = false;
        BlackInPocket = false;

        CheckPositionInPocket = false;

        // The ball starts asleep, so the physics engine does not move it until a force or contact
        // wakes it.
        this.gameObject.GetComponent<Rigidbody>().Sleep();

        if (BallNumber == BallNumber.Ball_W)
        {
            this.gameObject.transform.tag = "WhiteBall";
        }

        // Caps spin and overlap push-out speed to the shared limits (70 each) so hard breaks do
        // not make balls spin wildly or fly apart.
        this.gameObject.GetComponent<Rigidbody>().maxAngularVelocity = Constance.MaxAngularVelocityBalls;

        this.gameObject.GetComponent<Rigidbody>().maxDepenetrationVelocity = Constance.MaxDepenetrationrVelocityBalls;

        Table = GameObject.Find("Table");

        // The shadow is parented to the ball's parent, so moving the ball never carries the shadow
        // along; Update has to place it.
        FakeShadow = Instantiate(_shadowFake, transform.parent);

        FakeShadow.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

        MaterialInUpdate = true;

        this.gameObject.GetComponent<Rigidbody>().mass = Constance.BallMass;

        FakeShadow.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);

        Check = true;

        // This must come after the BallMass assignment above: in Tutorial mode the 0.7 mass
        // replaces the normal 0.3.
        if(Constance.GetGameMode == "Tutorial")
        {
            this.gameObject.GetComponent<Rigidbody>().mass = 0.7f;
        }

        this.gameObject.transform.localScale = new Vector3(0.23f, 0.23f, 0.23f);
        // Of the three shadow scale assignments, this last one wins, so the shadow ends at 0.9
        // while the ball itself is fixed at 0.23.
        FakeShadow.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);


    }

    public void OnMouseDown()
    {
        // In Trick mode, clicking an object ball that is still on the table records its position
        // and texture on the white-ball controller as the chosen target.
        if (BallNumber != BallNumber.Ball_W && BallInPocket != eInPocket.InPocket && Constance.GetGameMode == "Trick")
        {
            WhiteBallController.Instance.ClickOnTheBall = true;

            WhiteBallController.Instance.PositionClickOntheBall = this.gameObject.transform.position;

            WhiteBallController.Instance.TextureClickOnTheBall = this.TextureOnBall;
        }


        if(Constance.GetGameMode == "Tutorial")
        {
            // Only tutorial stage 3 reacts to clicks: an object ball on the table becomes the
            // target of a fast cue rotation.
            switch (ConstanseTutorial.StageTutorial)
            {
                case 3:

                    if(BallNumber != BallNumber.Ball_W && BallInPocket != eInPocket.InPocket)
                    {
                        WhiteBallControllerTutorial.Instance.FastRotateState_3(this.gameObject.transform.position);
                    }

                    break;
            }
        }


    }

    private void OnTriggerEnter(Collider collision)
    {

        // A trigger tagged "PotsNoMetalTeg" frees all Rigidbody constraints so the ball can drop,
        // and arms the pocket clamp that Update runs.
        if (collision.gameObject.tag == "PotsNoMetalTeg")
        {
            this.gameObject.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

            CheckPositionInPocket = true;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
      //Not Tutor
       if(Constance.GetGameMode != "Tutorial")
       {


           // For ball-on-ball contact only the non-white ball plays the sound, so a hit between
           // the cue ball and an object ball sounds once, from the object ball.
           if (collision.gameObject.tag == "Ball" | collision.gameObject.tag == "WhiteBall" | collision.gameObject.tag == "Ball_8")
           {
               if (BallNumber != BallNumber.Ball_W)
               {
                   var Velocity = this.gameObject.GetComponent<Rigidbody>().velocity;

                   // Loudness is the sum of the absolute velocity parts; for example, a velocity
                   // of (1, -2, 0.5) gives 3.5.
                   var velocitySum = (Mathf.Abs(Velocity.x) + Mathf.Abs(Velocity.y) + Mathf.Abs(Velocity.z));

                   SoundManager.Instance.PlayCollisionBallWidthBall(velocitySum);
               }
           }
           else
           {
               // Bumper hits make a sound only for object balls still on the table.
               if (collision.gameObject.tag == "bumper")
               {
                   if (BallNumber != BallNumber.Ball_W && BallInPocket != eInPocket.InPocket)
                   {
                       var Velocity = this.gameObject.GetComponent<Rigidbody>().velocity;

                       var velocitySum = (Mathf.Abs(Velocity.x) + Mathf.Abs(Velocity.y) + Mathf.Abs(Velocity.z));

                       SoundManager.Instance.PlayCollisionBallWidthBumpper(velocitySum);
                   }
               }
    
           }

       }
    }

    void Update()
    {

        if(Check)
        {


            if(BallInPocket != eInPocket.InPocket)
            {

                Vector3 MaxDistance = this.transform.position - Table.transform.position;

                MaxDistance = MaxDistance.normalized * 0.04f;


                Vector3 PosUPDawn = this.transform.position;

                // The cue ball's shadow sits at the table-level z -0.0836 until WhiteInPocket is
                // set, and then at z 1.
                if (this.BallNumber == BallNumber.Ball_W)
                {
                    if (WhiteInPocket == false)
                    {
                        PosUPDawn.z = -0.0836f;
                        FakeShadow.transform.position = PosUPDawn;
                    }
                    else
                    {
                        PosUPDawn.z = 1f;
                        FakeShadow.transform.position = PosUPDawn;
                    }
                }
                else
                {
                    // For object balls the z is set here, and the shared null-checked block below
                    // moves their shadow.
                    PosUPDawn.z = -0.0836f;
                }

                if(FakeShadow!= null)
                {
                    FakeShadow.transform.position = PosUPDawn;
                }

                Vector3 PosBallsUpCenter = this.transform.position;

                PosBallsUpCenter.z = 1.01f;
            }
            else
            {

                // A potted ball that has fallen to z -0.282 or lower is lifted back to
                // PositionZBallsInTable (-0.197).
                if (this.gameObject.transform.position.z <= -0.282f)
                {
                    this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, Constance.PositionZBallsInTable);
                }

                if (CheckPositionInPocket)
                {

                    // Clamping waits until the ball has sunk to z -0.055 or lower. Each rule
                    // pushes x and y outward past a pocket edge and clears the flag.
                    if (this.gameObject.transform.position.z <= -0.055f)
                    {

                        // Example: a ball entering UpLeft at x -4.30, y 1.80 is moved to x -4.372
                        // and then to y 1.865, so it sits in the pocket corner.
                        if (_eNamePocketWhen == eNamePocketBot.UpLeft)
                        {
                            if (this.gameObject.transform.position.x >= -4.372f)
                            {
                                this.gameObject.transform.position = new Vector3(-4.372f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
                                CheckPositionInPocket = false;
                            }

                            if (this.gameObject.transform.position.y <= 1.865f)
                            {
                                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, 1.865f, this.gameObject.transform.position.z);
                                CheckPositionInPocket = false;
                            }
                        }

                        if (_eNamePocketWhen == eNamePocketBot.DownLeft)
                        {
                            if (this.gameObject.transform.position.x >= -4.372f)
                            {
                                this.gameObject.transform.position = new Vector3(-4.372f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
                                CheckPositionInPocket = false;
                            }

                            if (this.gameObject.transform.position.y >= -2.609f)
                            {
                                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, -2.609f, this.gameObject.transform.position.z);
                                CheckPositionInPocket = false;
                            }
                        }

                        if (_eNamePocketWhen == eNamePocketBot.DownRight)
                        {
                            if (this.gameObject.transform.position.x <= 4.372f)
                            {
                                this.gameObject.transform.position = new Vector3(4.372f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
                                CheckPositionInPocket = false;
                            }

                            if (this.gameObject.transform.position.y >= -2.609f)
                            {
                                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, -2.609f, this.gameObject.transform.position.z);
                                CheckPositionInPocket = false;
                            }
                        }

                        if (_eNamePocketWhen == eNamePocketBot.UpRight)
                        {
                            if (this.gameObject.transform.position.x <= 4.372f)
                            {
                                this.gameObject.transform.position = new Vector3(4.372f, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
                                CheckPositionInPocket = false;
                            }

                            if (this.gameObject.transform.position.y <= 1.874f)
                            {
                                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, 1.874f, this.gameObject.transform.position.z);
                                CheckPositionInPocket = false;
                            }
                        }

                        // The centre pockets clamp only y, because their mouths lie along the long
                        // rails.
                        if(_eNamePocketWhen == eNamePocketBot.UpCenter)
                        {
                            if (this.gameObject.transform.position.y <= 1.979f)
                            {
                                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, 1.979f, this.gameObject.transform.position.z);
                                CheckPositionInPocket = false;
                            }
                        }


                        if (_eNamePocketWhen == eNamePocketBot.DownCenter)
                        {
                            if (this.gameObject.transform.position.y >= -2.685f)
                            {
                                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, -2.685f, this.gameObject.transform.position.z);
                                CheckPositionInPocket = false;
                            }
                        }


                    }





                }

                // Object balls lose their shadow as soon as they are potted; this line runs on
                // every frame that they stay in the pocket.
                if (this.gameObject.tag != "WhiteBall")
                {
                    Destroy(FakeShadow);
                }


            }

            // Outside Tutorial, the cue ball gets its potted look once it rises into the z range
            // 0.6233577 to 1.1.
            if(this.gameObject.tag == "WhiteBall" & Constance.GetGameMode != "Tutorial")
            {
                if (this.gameObject.transform.position.z >= 0.6233577 & this.gameObject.transform.position.z <= 1.1f)
                {
                    // The material is loaded and assigned on every frame that the ball stays in
                    // range, and the ball's texture is then copied onto it.
                    Material _matBallInPocket = Resources.Load("BallPottedMaterial", typeof(Material)) as Material;
                    var BallRender = this.gameObject.transform.GetComponent<MeshRenderer>();
                    BallRender.material = _matBallInPocket;

                    BallRender.material.SetTexture("_MainTex", WhiteBallController.Instance.GetTexture(this.gameObject.transform.GetComponent<Ball>().TextureOnBall));
                }


                if (BallInPocket == eInPocket.InPocket)
                {

                    // This block runs after the one above, so when the ball is InPocket and z is
                    // between 0.6233577 and 1.1 the trick material replaces the plain potted one
                    // in the same frame.
                    if (this.gameObject.transform.position.z >= 0.12f & this.gameObject.transform.position.z <= 1.1f && MaterialInUpdate == true)
                    {
                        Material _matBallInPocket = Resources.Load("BallPottedMaterialTrick", typeof(Material)) as Material;
                        var BallRender = this.gameObject.transform.GetComponent<MeshRenderer>();
                        BallRender.material = _matBallInPocket;


                        BallRender.material.SetTexture("_MainTex", WhiteBallController.Instance.GetTexture(this.gameObject.transform.GetComponent<Ball>().TextureOnBall));
                    }
                }
                
            }
        }

    }




    /// <summary>
    /// Raises the white-ball potted flag and moves the shadow to z 2. While BallInPocket is not
    /// InPocket, Update then moves the shadow to z 1 on the next frame.
    /// </summary>
    public void WhiteBallInPocket()
    {
        WhiteInPocket = true;

        FakeShadow.transform.position = new Vector3(FakeShadow.transform.position.x, FakeShadow.transform.position.y,2);
    }

    /// <summary>
    /// Removes the shadow only if it still exists.
    /// </summary>
    public void Ball8InPocket()
    {
        if(FakeShadow != null)
        {
            Destroy(FakeShadow);
        }
    }


    public void DestroyShadow()
    {
        Destroy(FakeShadow);
    }

}
