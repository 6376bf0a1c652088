/*
 * Builds the trick-shot level's object tree in code: the table with cushions and pocket triggers,
 * the balls, the cue, the cameras, the side controls, the coin sectors and the HUD windows.
 * BuildPrefab works in two phases. It first creates every object and keeps local references to
 * them. It then passes those references to Wire.Set together with each component's field name, so
 * every field wired in the second phase names an object made in the first. The private helpers
 * create the repeated pieces, and the layer constants tie the layers given to objects here to the
 * masks given to WhiteBallController and CameraRotatePlayer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The "GameTrickShot" prefab: what a level runs. The table lies in the plane z = -0.197 (ball
    /// centres), x within ±4.5, y within ±2.2; the cameras look along +z; the HUD controls stand at
    /// the screen's sides (x = ±5) and the spin widget at y = 20 under its own camera.
    /// </summary>
    public static class GameScene
    {
        /// <summary>
        /// The object balls' layer (the project's "Ball" layer): the aim's sphere casts
        /// (WhiteBallController.layerMask) hit it. The cue ball stays on Default, off the mask.
        /// </summary>
        public const int BallLayer = 8;

        /// <summary>The pocket triggers' layer (WhiteBallController.layerMaskCheckPots).</summary>
        public const int PocketLayer = 9;

        /// <summary>The cushions' layer: the aim's casts stop there when they miss every ball.</summary>
        public const int CushionLayer = 10;

        /// <summary>The cue's layer, which the overview cameras hide while the cue turns.</summary>
        public const int CueLayer = 11;

        /// <summary>Ball centres lie in this plane.</summary>
        public const float TableZ = -0.197f;

        /// <summary>The six pockets, in the order of the level files' blocked-pocket numbers 1-6.</summary>
        public static readonly (eNamePocketBot pocket, string name, Vector2 position)[] Pockets =
        {
            (eNamePocketBot.UpLeft, "UpLeft", new Vector2(-4.6f, 2.3f)),
            (eNamePocketBot.UpCenter, "UpCenter", new Vector2(0f, 2.35f)),
            (eNamePocketBot.UpRight, "UpRight", new Vector2(4.6f, 2.3f)),
            (eNamePocketBot.DownRight, "DownRight", new Vector2(4.6f, -2.3f)),
            (eNamePocketBot.DownCenter, "DownCenter", new Vector2(0f, -2.35f)),
            (eNamePocketBot.DownLeft, "DownLeft", new Vector2(-4.6f, -2.3f)),
        };

        /// <summary>Builds the prefab (inactive, in the current scene) and returns its root.</summary>
        public static GameObject BuildPrefab()
        {
            // Every object made below is parented to this root, directly or through the table,
            // pockets, cue, rigs or canvas, so the whole level comes back as one tree.
            GameObject root = Wire.Make("GameTrickShot");
            Transform r = root.transform;

            // The table: its box takes the taps (TableController); cushions and pockets around it.
            GameObject table = Wire.Make("Table", r);
            TableController tableController = table.AddComponent<TableController>();
            // A box 9.4 by 4.8 centred on the table object spans x ±4.7 and y ±2.4, slightly past
            // the cushions' inner faces.
            table.AddComponent<BoxCollider>().size = new Vector3(9.4f, 4.8f, 0.1f);
            // Worked sizes: the long cushions are 0.2 thick at y ±2.415, so their inner faces sit
            // at ±2.315, and their 9.2 length spans x ±4.6. The short ones at x ±4.715 put their
            // inner faces at ±4.615, and their 4.63 length spans y ±2.315, meeting the long
            // cushions' inner faces.
            Cushion("CushionUp", table.transform, new Vector3(0f, 2.415f, TableZ), new Vector3(9.2f, 0.2f, 0.3f));
            Cushion("CushionDown", table.transform, new Vector3(0f, -2.415f, TableZ), new Vector3(9.2f, 0.2f, 0.3f));
            Cushion("CushionLeft", table.transform, new Vector3(-4.715f, 0f, TableZ), new Vector3(0.2f, 4.63f, 0.3f));
            Cushion("CushionRight", table.transform, new Vector3(4.715f, 0f, TableZ), new Vector3(0.2f, 4.63f, 0.3f));

            // These three collections fill in Pockets order. The blocker list is later matched by
            // index to blockerFields, so the two orders must stay the same.
            var pockets = new List<PocketController>();
            var blockers = new List<GameObject>();
            var pocketCameras = new Dictionary<eNamePocketBot, Camera>();
            foreach (var (kind, name, at) in Pockets)
            {
                GameObject pocket = Wire.Make("Pocket" + name, table.transform, "Collider" + name);
                // Putting the triggers on PocketLayer is what lets layerMaskCheckPots (1 << 9 =
                // 512) find them.
                pocket.layer = PocketLayer;
                pocket.transform.position = new Vector3(at.x, at.y, TableZ);
                var trigger = pocket.AddComponent<SphereCollider>();
                trigger.isTrigger = true;
                // A trigger sphere of radius 0.2 around the pocket centre; UpLeft's covers x -4.8
                // to -4.4 and y 2.1 to 2.5, overlapping the cushion ends.
                trigger.radius = 0.2f;
                PocketController pc = pocket.AddComponent<PocketController>();
                // Tells the controller which of the six pockets it is.
                pc._eNamePocket = kind;
                pockets.Add(pc);
                // An empty child of the pocket; GameController receives it through blockerFields
                // below.
                blockers.Add(Wire.Make("BlockPot" + name, pocket.transform));
                // The pocket's camera, over the table; the code switches only the corner ones on
                // (PocketController.ActiveCamera).
                Camera cam = MakeCamera("CameraPot" + name, pocket.transform, false);
                // The position is set in world space after parenting, at 55% of the pocket's x and
                // y: UpLeft (-4.6, 2.3) gives (-2.53, 1.265, -1.6).
                cam.transform.position = new Vector3(at.x * 0.55f, at.y * 0.55f, -1.6f);
                cam.gameObject.SetActive(false);
                Wire.Set(pc, "_camera", cam.gameObject);
                // Kept by pocket kind so the UI's per-pocket fields and the allCameras list can
                // reach each camera later.
                pocketCameras[kind] = cam;
            }

            // Made early because the settings button's listener and many fields below need this
            // instance.
            GameController game = Wire.Make<GameController>("GameController", r);

            // The ball prefab GameController copies for each layout position (kept inactive).
            GameObject ballPrefab = MakeBall("Ball", r, "Ball");
            // Only this template goes on BallLayer; the cue ball made next keeps the layer it is
            // created with.
            ballPrefab.layer = BallLayer;
            // While inactive, the template neither renders nor collides.
            ballPrefab.SetActive(false);

            // The cue ball.
            GameObject whiteBall = MakeBall("WhiteBall", r, "WhiteBall");
            // The cue ball's start shares its x of -2.9 with the cue and the limits line.
            whiteBall.transform.position = new Vector3(-2.9f, -0.37f, TableZ);
            Ball whiteBallBall = whiteBall.GetComponent<Ball>();
            // Marks this Ball as the cue ball, with the white texture.
            whiteBallBall.BallNumber = BallNumber.Ball_W;
            whiteBallBall.TextureOnBall = eTextureOnBall.White;
            WhiteBallController white = whiteBall.AddComponent<WhiteBallController>();

            // The cue: it turns about the cue ball; its local -x points at the aim, the detector
            // sits behind the ball and the cue camera looks over it.
            GameObject cue = Wire.Make("CueInBoard", r);
            // Same x and y as the cue ball; z -0.15 is nearer the cameras at z -10 than the ball
            // centres at -0.197.
            cue.transform.position = new Vector3(-2.9f, -0.37f, -0.15f);
            cue.SetActive(false);
            GameObject detector = Wire.Make("PositionDetector", cue.transform);
            // The detector sits 1 unit and the cue body 2.6 units along local +x, the side
            // opposite the aim.
            detector.transform.localPosition = new Vector3(1f, 0f, 0f);
            GameObject kiy = Wire.Make("Kiy", cue.transform);
            // On CueLayer, so the overview cameras can leave the cue out through _noWatchCueMask.
            kiy.layer = CueLayer;
            kiy.transform.localPosition = new Vector3(2.6f, 0f, 0f);
            kiy.AddComponent<MeshRenderer>();
            Camera cameraInCue = MakeCamera("CameraInCue", cue.transform, false);
            // Fixed offset and angles relative to the cue; being its child, the camera turns with
            // it.
            cameraInCue.transform.localPosition = new Vector3(8f, -0.06f, -1.2f);
            cameraInCue.transform.localRotation = Quaternion.Euler(0.6f, 283.6f, 90.3f);
            CameraInCue cameraInCueControl = cameraInCue.gameObject.AddComponent<CameraInCue>();

            // The ghost ball where the aim's cast meets a ball.
            GameObject whiteCircle = Wire.Make("WhiteCircle", r);
            whiteCircle.AddComponent<LineRenderer>();

            // The line the cue ball starts from on coin levels.
            GameObject limitsLine = Wire.Make("LimitsLine", r);
            // z -0.09 puts the line farther from the cameras than the ball centres.
            limitsLine.transform.position = new Vector3(-2.9f, 0f, -0.09f);
            // 0.05 wide and 4.2 tall, so it runs vertically over y ±2.1 through the cue ball's
            // start x.
            limitsLine.AddComponent<SpriteRenderer>().sprite = MakeSprite("LimitsLine", 0.05f, 4.2f);

            // Cameras: the 2D view from above, the overlay for the controls (the same view), the
            // spin widget's and the two overview rigs that turn about the table.
            Camera camera2D = MakeCamera("Camera2D", r, true, "MainCamera");
            // With orthographic size 3, the view covers y from -3 to 3, which holds the table's
            // ±2.4 extent.
            camera2D.transform.position = new Vector3(0f, 0f, -10f);
            Camera cameraStrikePower = MakeCamera("CameraStrikePower", r, true);
            cameraStrikePower.transform.position = new Vector3(0f, 0f, -10f);
            Camera cameraSpin = MakeCamera("CameraPointStrikeWhiteBall", r, true);
            // Raised to y 20, the height where SpinBG and BigBall are placed, so this camera sees
            // only the spin widget.
            cameraSpin.transform.position = new Vector3(0f, 20f, -10f);

            // The rigs mirror each other: the camera x is -7.4 against 7.4, the yaw is 56 against
            // 304 (360 - 56), and the roll is 270 against 90.
            var (leftRig, cameraLeft) = OverviewRig("LeftCameraController", "CameraGeneralLeft", r, -7.4f, 56f, 270f);
            var (rightRig, cameraRight) = OverviewRig("RightCameraController", "CameraGeneralRight", r, 7.4f, 304f, 90f);
            // Each rig gets its own CameraRotatePlayer, but both components point to the same two
            // cameras.
            foreach (GameObject rig in new[] { leftRig, rightRig })
            {
                CameraRotatePlayer rotate = rig.AddComponent<CameraRotatePlayer>();
                Wire.Set(rotate, "_cameraLeft", cameraLeft);
                Wire.Set(rotate, "_cameraRight", cameraRight);
                // The mask -1 has every bit set, so every layer is drawn.
                Wire.Set(rotate, "_watchCueMask", (LayerMask)(-1));
                // ~(1 << 11) = ~2048 = -2049: every layer except CueLayer.
                Wire.Set(rotate, "_noWatchCueMask", (LayerMask)~(1 << CueLayer));
            }

            // Controls beside the table: the power cue (left), the slow-aim wheel (right), the spin
            // button and the two camera buttons.
            GameObject power = Wire.Make("StrikePower", r);
            power.transform.position = new Vector3(-5f, 0f, -1f);
            // The collider spans y ±1.5 around the power control.
            power.AddComponent<BoxCollider>().size = new Vector3(0.6f, 3f, 0.1f);
            StrikePower_3D strikePower = power.AddComponent<StrikePower_3D>();
            GameObject powerCue = Wire.Make("Cue", power.transform);
            // Cue (local y 1.2) and EndPosition (local y -1.2) lie 2.4 apart inside the 3-unit
            // collider.
            powerCue.transform.localPosition = new Vector3(0f, 1.2f, 0f);
            GameObject endPosition = Wire.Make("EndPosition", power.transform);
            endPosition.transform.localPosition = new Vector3(0f, -1.2f, 0f);
            GameObject indicator = Wire.Make("ColorIndicator", power.transform);
            indicator.AddComponent<SpriteRenderer>();

            GameObject slowAimObject = Wire.Make("SlowAim", r);
            slowAimObject.transform.position = new Vector3(5f, 0f, -1f);
            // Mirrors the power control on the right side, with the same 0.6 by 3 collider.
            slowAimObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 3f, 0.1f);
            SlowAim slowAim = slowAimObject.AddComponent<SlowAim>();
            GameObject slider = Wire.Make("MoveSlider", slowAimObject.transform);
            // The strips are appended to the list that Wire.Get returns from SlowAim's _elements,
            // in the order Element_1 to Element_3.
            var strips = Wire.Get<List<GameObject>>(slowAim, "_elements");
            for (int i = 0; i < 3; i++)
            {
                GameObject strip = Wire.Make("Element_" + (i + 1), slider.transform);
                // The y values are 1, 0 and -1. With each strip 1 unit tall, the three stack over
                // y 1.5 to -1.5, the collider's height.
                strip.transform.localPosition = new Vector3(0f, 1f - i, 0f);
                strip.AddComponent<SpriteRenderer>().sprite = MakeSprite("SlowAimStrip", 0.6f, 1f);
                strips.Add(strip);
            }

            GameObject spinButton = Wire.Make("PointStrikeWhiteBall", r);
            spinButton.transform.position = new Vector3(5f, 2.4f, -1f);
            // Top right of the screen at (5, 2.4), a sphere of radius 0.3.
            spinButton.AddComponent<SphereCollider>().radius = 0.3f;
            ShowPointStrikeWhiteBall showSpin = spinButton.AddComponent<ShowPointStrikeWhiteBall>();
            GameObject circleInButton = Wire.Make("CircleInBallButton", spinButton.transform);

            GameObject button2D3D = Wire.Make("ButtonChangeCamera2dOr3d", r);
            button2D3D.transform.position = new Vector3(-5f, 2.4f, -1f);
            button2D3D.AddComponent<SpriteRenderer>();
            button2D3D.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.1f);
            ButtonChangeCameraInTrickShotMode change2D3D = button2D3D.AddComponent<ButtonChangeCameraInTrickShotMode>();
            GameObject buttonRotate = Wire.Make("ButtonChangeCameraForRotate", r);
            buttonRotate.transform.position = new Vector3(-5f, -2.4f, -1f);
            buttonRotate.AddComponent<SpriteRenderer>();
            buttonRotate.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.1f);
            buttonRotate.AddComponent<ButtonChangeCameraForRotate>();
            // The 2D/3D button keeps a reference to the rotate button.
            Wire.Set(change2D3D, "_buttonChangeCameraFromRotate", buttonRotate);

            // The spin widget: a backdrop and the big cue ball whose point is dragged; "BigBall" is
            // found by name, so it stays active (its animator fades it).
            GameObject spinBackdrop = Wire.Make("SpinBG", r);
            spinBackdrop.transform.position = new Vector3(0f, 20f, 0f);
            spinBackdrop.AddComponent<Animator>();
            // The backdrop's 12 by 7 collider sits at z 0, behind the big ball at z -0.1, which is
            // nearer the spin camera.
            spinBackdrop.AddComponent<BoxCollider>().size = new Vector3(12f, 7f, 0.1f);
            GameObject bigBall = Wire.Make("BigBall", r);
            bigBall.transform.position = new Vector3(0f, 20f, -0.1f);
            bigBall.AddComponent<Animator>();
            bigBall.AddComponent<SphereCollider>().radius = 1.3f;
            SpinController spin = bigBall.AddComponent<SpinController>();
            GameObject circleInBigBall = Wire.Make("CircleInBigBall", bigBall.transform);
            // Placed 0.01 in front of the big ball's centre.
            circleInBigBall.transform.localPosition = new Vector3(0f, 0f, -0.01f);

            // Coin levels: eight sectors on the right half of the table (the name is the payout)
            // and their coin markers.
            GameObject coinsObject = Wire.Make("TrickCoins", r);
            coinsObject.SetActive(false);
            TrickCoinsObjectController coins = coinsObject.AddComponent<TrickCoinsObjectController>();
            // Worked layout from x and width: 50 covers x -0.7 to 0.5, 100 covers 0.5 to 1.5, 150
            // covers 1.5 to 2.3, 250 covers 2.3 to 2.9, and 1500 covers 3.5 to 4.4. The column
            // from 2.9 to 3.5 splits in y: 1000Down covers -2.3 to -1.0, 450 covers ±1.0 and
            // 1000Up covers 1.0 to 2.3, so the sectors tile without overlap.
            var sectors = new (string field, string name, float x, float y, float w, float h)[]
            {
                ("_50Coins", "50", -0.1f, 0f, 1.2f, 4.6f),
                ("_100Coins", "100", 1.0f, 0f, 1.0f, 4.6f),
                ("_150Coins", "150", 1.9f, 0f, 0.8f, 4.6f),
                ("_250Coins", "250", 2.6f, 0f, 0.6f, 4.6f),
                ("_450Coins", "450", 3.2f, 0f, 0.6f, 2.0f),
                ("_1000CoinsUp", "1000Up", 3.2f, 1.65f, 0.6f, 1.3f),
                ("_1500Coins", "1500", 3.95f, 0f, 0.9f, 4.6f),
                ("_1000CoinsDown", "1000Down", 3.2f, -1.65f, 0.6f, 1.3f),
            };
            foreach (var s in sectors)
            {
                GameObject sector = Wire.Make(s.name, coinsObject.transform);
                // Same depth as the limits line.
                sector.transform.position = new Vector3(s.x, s.y, -0.09f);
                sector.AddComponent<SpriteRenderer>().sprite = MakeSprite("Sector" + s.name, s.w, s.h);
                // Each sector goes into its own field, and YellowMoney receives one marker per
                // sector in the same order as the array.
                Wire.Set(coins, s.field, sector);
                coins.YellowMoney.Add(Wire.Make("YellowMoney" + s.name, coinsObject.transform));
            }

            // The HUD canvas: counters, star bar and the windows.
            GameObject canvas = Wire.Make("GameSceneUI", r);
            canvas.AddComponent<Canvas>();
            GameSceneUIController ui = canvas.AddComponent<GameSceneUIController>();
            StarController stars = Wire.Make<StarController>("StarController", canvas.transform);
            // The HUD's settings button: the editor wires its click to GameController.OpenAllSettings.
            Wire.Make<Button>("ButtonSettings", canvas.transform).onClick.AddListener(game.OpenAllSettings);
            GameObject windows = Wire.Make("WindowControllerTrickShot", canvas.transform);
            WindowControllerTrickShot windowController = windows.AddComponent<WindowControllerTrickShot>();
            // One ads component shared by the four result windows wired at the end.
            UnityAds ads = windows.AddComponent<UnityAds>();
            // The Window helper leaves each window inactive.
            ViewSettingsWindowGameMode settings = Window<ViewSettingsWindowGameMode>("SettingsWindowGameMode", windows.transform);
            ViewTrickLevelWin win = Window<ViewTrickLevelWin>("TrickLevelWin", windows.transform);
            ViewNotEnoughtLifes noLifes = Window<ViewNotEnoughtLifes>("NotEnoughtLifes", windows.transform);
            ViewNotEnoughtTime noTime = Window<ViewNotEnoughtTime>("NotEnoughtTime", windows.transform);
            ViewNotEnoughtStrike noStrike = Window<ViewNotEnoughtStrike>("NotEnoughtStrike", windows.transform);
            ViewGameCheckInternetWindow checkInternet = Window<ViewGameCheckInternetWindow>("GameCheckInternet", windows.transform);
            // Win window badges: element n - 2 shows a count of n (2 to 12).
            foreach (string list in new[] { "ListCountCombo", "ListCountTrickShot", "ListCountAmazing" })
            {
                var items = Wire.Get<List<GameObject>>(win, list);
                for (int n = 2; n <= 12; n++)
                {
                    // "ListCountCombo".Substring(4) is "CountCombo", so n = 2 gives "CountCombo_2"
                    // at index 0 and n = 12 gives "CountCombo_12" at index 10, making 11 badges
                    // per list.
                    items.Add(Wire.Make(list.Substring(4) + "_" + n, win.transform));
                }
            }

            // Textures: the level's ball textures 0-14; the cue ball's list is White, then the same.
            var ballTextures = new Texture[15];
            for (int i = 0; i < ballTextures.Length; i++)
            {
                ballTextures[i] = new Texture2D { name = "BallTexture_" + i };
            }
            // 16 entries: index 0 is BallTexture_White, and index k + 1 is BallTexture_k, so index
            // 1 is BallTexture_0.
            var whiteBallTextures = new List<Texture> { new Texture2D { name = "BallTexture_White" } };
            whiteBallTextures.AddRange(ballTextures);
            var comboSprites = new Sprite[12];
            for (int i = 0; i < comboSprites.Length; i++)
            {
                // Index i is named Count_(i + 2), giving Count_2 to Count_13.
                comboSprites[i] = new Sprite { name = "Count_" + (i + 2) };
            }
            // Six fixed cameras plus the six pocket cameras make 12 entries.
            var allCameras = new List<Camera> { camera2D, cameraInCue, cameraLeft, cameraRight, cameraStrikePower, cameraSpin };
            allCameras.AddRange(pocketCameras.Values);

            // References between the game's own objects.
            Wire.Set(tableController, "_cueInBoard", cue);
            Wire.Set(tableController, "_spinController", spin);
            Wire.Set(tableController, "_shotPowerScript_3D", strikePower);
            foreach (PocketController pc in pockets)
            {
                Wire.Set(pc, "_gameController", game);
            }

            Wire.Set(game, "_cueCamera", cameraInCue);
            Wire.Set(game, "_cueInBoard", cue);
            Wire.Set(game, "texturesArray", ballTextures);
            Wire.Set(game, "_whiteBall", whiteBall);
            Wire.Set(game, "_ballForTrickMode", ballPrefab);
            // The names follow Pockets order, so blockers[0] (UpLeft) goes to the first field, and
            // so on through DownLeft.
            string[] blockerFields = { "_blocPotUpLeft", "_blockPotUpCenter", "_blockPotUpRight", "_blockPotDownRight", "_blockPotDownCenter", "_blockPotDownLeft" };
            for (int i = 0; i < blockerFields.Length; i++)
            {
                Wire.Set(game, blockerFields[i], blockers[i]);
            }
            Wire.Set(game, "_spriteCountComboAmazing", comboSprites);
            Wire.Set(game, "_settingsWindow", settings.gameObject);
            Wire.Set(game, "_allPocket", new List<PocketController>(pockets));
            Wire.Set(game, "_kiy", kiy);
            Wire.Set(game, "_allCamera", allCameras);

            Wire.Set(white, "_leftCameraController", leftRig);
            Wire.Set(white, "_rightCameraController", rightRig);
            Wire.Set(white, "_gameSceneUIController", ui);
            Wire.Set(white, "_slowAim", slowAimObject);
            Wire.Set(white, "_camera2D", camera2D);
            Wire.Set(white, "_cameraPointStrikeWhiteBall", cameraSpin);
            Wire.Set(white, "_cameraStrikePower", cameraStrikePower);
            Wire.Set(white, "_cameraGeneralLeft", cameraLeft);
            Wire.Set(white, "_cameraGeneralRight", cameraRight);
            Wire.Set(white, "_cameraInCue", cameraInCue);
            Wire.Set(white, "textureWhiteBall", whiteBallTextures.ToArray());
            // The Rigidbody that MakeBall added to the cue ball.
            Wire.Set(white, "WhiteBall", whiteBall.GetComponent<Rigidbody>());
            Wire.Set(white, "_trickCoinsObjectController", coins);
            Wire.Set(white, "_spinController", spin);
            Wire.Set(white, "_limitsLine", limitsLine);
            Wire.Set(white, "_shotPowerScript", strikePower);
            Wire.Set(white, "_gameController", game);
            Wire.Set(white, "_allPocket", new List<PocketController>(pockets));
            // Public members are set directly rather than through Wire.Set; both cue fields point
            // to the same cue object.
            white.CueInBoard = cue;
            white.CueInBoard_3D = cue;
            white.PositionDetector = detector;
            Wire.Set(white, "WhiteCircle", whiteCircle);
            Wire.Set(white, "ButtonChangeCamera2dOr3d", button2D3D);
            // (1 << 8) | (1 << 10) = 256 + 1024 = 1280: object balls and cushions. The cue ball,
            // not on layer 8, is left out of the casts.
            white.layerMask = (1 << BallLayer) | (1 << CushionLayer);
            // 1 << 9 = 512, the pocket triggers only.
            white.layerMaskCheckPots = 1 << PocketLayer;

            // The power control reads the spin controller, its own camera and the cue parts made
            // above.
            Wire.Set(strikePower, "_pointStrikeWhiteBall", spin);
            Wire.Set(strikePower, "_Camera", cameraStrikePower);
            Wire.Set(strikePower, "WhiteBall", whiteBall);
            Wire.Set(strikePower, "ColorIndicatorImage", indicator);
            Wire.Set(strikePower, "EndPosition", endPosition);
            Wire.Set(strikePower, "Cue", powerCue);
            Wire.Set(strikePower, "CueInBoard", cue);
            Wire.Set(strikePower, "PositionDetection", detector);

            Wire.Set(spin, "CameraInTrickShot", cameraSpin);
            Wire.Set(spin, "CircleInBigBall", circleInBigBall);
            Wire.Set(spin, "CircleInBallButton", circleInButton);
            Wire.Set(spin, "BG", spinBackdrop);
            Wire.Set(showSpin, "BigBall", bigBall);
            Wire.Set(showSpin, "_strikePower_3D", strikePower);
            Wire.Set(showSpin, "BG", spinBackdrop);
            Wire.Set(showSpin, "_spinController", spin);

            Wire.Set(slowAim, "_camera2D", camera2D);
            // SlowAim's _camera3D is the strike-power overlay camera.
            Wire.Set(slowAim, "_camera3D", cameraStrikePower);
            Wire.Set(slowAim, "_moveSlider", slider);
            Wire.Set(slowAim, "_strikePower_3D", strikePower);

            Wire.Set(cameraInCueControl, "_strikePower3D", strikePower);
            Wire.Set(cameraInCueControl, "_pointStrikeWhiteBall", spin);
            Wire.Set(cameraInCueControl, "_cameraInCue", cameraInCue);
            Wire.Set(cameraInCueControl, "_slowAim", slowAim);

            Wire.Set(coins, "_whiteBall", whiteBall);

            foreach (var (kind, name, _) in Pockets)
            {
                // The field names are built from the pocket names, so UpLeft fills
                // _cameraPot_UpLeft.
                Wire.Set(ui, "_cameraPot_" + name, pocketCameras[kind]);
            }
            Wire.Set(ui, "_camera2D", camera2D);
            Wire.Set(ui, "_cameraGeneralLeft", cameraLeft);
            Wire.Set(ui, "_cameraGeneralRight", cameraRight);
            Wire.Set(ui, "_cameraInCue", cameraInCue);
            Wire.Set(ui, "_trickCoinsController", coins);
            Wire.Set(ui, "_gameController", game);
            Wire.Set(ui, "_pointStrikeWhiteBall", spinButton);

            Wire.Set(windowController, "_settingsWindow", settings.gameObject);
            Wire.Set(windowController, "_trickLevelWin", win.gameObject);
            Wire.Set(windowController, "_notEnoughtLifes", noLifes.gameObject);
            Wire.Set(windowController, "_notEnoughtTime", noTime.gameObject);
            Wire.Set(windowController, "_notEnoughtStrike", noStrike.gameObject);
            Wire.Set(windowController, "_gameCheckInternetWindow", checkInternet.gameObject);
            foreach (MonoBehaviour view in new MonoBehaviour[] { settings, win, noLifes, noTime, noStrike, checkInternet })
            {
                Wire.Set(view, "_gameController", game);
            }
            // Only these four views get the ads component; settings and checkInternet do not.
            foreach (MonoBehaviour view in new MonoBehaviour[] { win, noLifes, noTime, noStrike })
            {
                Wire.Set(view, "_unityAds", ads);
            }

            // Runs once every object exists under the root.
            Wire.Placeholders(root);
            return root;
        }

        /// <summary>
        /// The tag argument marks the ball: "Ball" for the layout template and "WhiteBall" for the
        /// cue ball.
        /// </summary>
        private static GameObject MakeBall(string name, Transform parent, string tag)
        {
            GameObject ball = Wire.Make(name, parent, tag);
            // Ball.Start sets this scale too, but the aim's cast radius is read before Start.
            ball.transform.localScale = new Vector3(0.23f, 0.23f, 0.23f);
            ball.AddComponent<MeshRenderer>();
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<SphereCollider>();
            // Ball is added last, after its Rigidbody and collider exist.
            ball.AddComponent<Ball>();
            return ball;
        }

        private static void Cushion(string name, Transform table, Vector3 position, Vector3 size)
        {
            // Cushions are tagged "bumper" and put on CushionLayer, where the aim's casts end.
            GameObject cushion = Wire.Make(name, table, "bumper");
            cushion.layer = CushionLayer;
            cushion.transform.position = position;
            cushion.AddComponent<BoxCollider>().size = size;
        }

        /// <summary>
        /// The orthographic size of 3 is set on every camera but matters only for orthographic
        /// ones; perspective cameras use the field of view, 40 unless a caller overrides it.
        /// </summary>
        private static Camera MakeCamera(string name, Transform parent, bool orthographic, string tag = null)
        {
            Camera camera = Wire.Make<Camera>(name, parent, tag);
            camera.orthographic = orthographic;
            camera.orthographicSize = 3f;
            camera.fieldOfView = orthographic ? 60f : 40f;
            return camera;
        }

        // A rig at the table's centre that turns about z, with its camera above one end looking
        // down the table; both start off (WhiteBallController switches them).
        private static (GameObject, Camera) OverviewRig(string rigName, string cameraName, Transform parent, float x, float yaw, float roll)
        {
            GameObject rig = Wire.Make(rigName, parent);
            rig.SetActive(false);
            Camera camera = MakeCamera(cameraName, rig.transform, false);
            camera.fieldOfView = 31.5f;
            camera.transform.localPosition = new Vector3(x, 0f, -5f);
            camera.transform.localRotation = Quaternion.Euler(0f, yaw, roll);
            camera.gameObject.SetActive(false);
            return (rig, camera);
        }

        /// <summary>
        /// The object is deactivated before T is added, so T's Awake does not run until the window
        /// is shown.
        /// </summary>
        private static T Window<T>(string name, Transform parent) where T : MonoBehaviour
        {
            GameObject window = Wire.Make(name, parent);
            window.SetActive(false);
            window.AddComponent<Image>();
            return window.AddComponent<T>();
        }

        private static Sprite MakeSprite(string name, float width, float height)
        {
            // The size comes only from the bounds centred at the origin: for example, LimitsLine
            // is 0.05 by 4.2.
            return new Sprite { name = name, bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0f)) };
        }
    }
}
