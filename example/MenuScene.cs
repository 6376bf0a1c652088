/*
 * Builds the menu scene in code and returns a MenuScene whose public fields hold the components it
 * made. Build creates the menu root and its camera, the sound manager, the ads object, the four
 * map regions with their night decorations, 121 level markers, the window canvas and the loading
 * screen. The loading screen receives the level prefab from GameScene.BuildPrefab. Order matters
 * in places: MenuController must exist before the markers, which take their x from it, and
 * Location3's decorations must exist before the highway's cars are attached. Wire.Placeholders and
 * Wire.Activate run last, on the roots listed there.
 */
using UnityEngine;

namespace Host
{
    /// <summary>The "Menu" scene: the map, its windows and the level prefab.</summary>
    public class MenuScene
    {
        public Camera Camera;
        public ScrollZoomCamera Scroll;
        public GameObject Menu;
        public MenuController MenuController;
        public TrickLevelMap Map;
        public MapLocation_1 Location1;
        public MapLocation_2 Location2;
        public MapLocation_3 Location3;
        public MapLocation_4 Location4;
        public EachLevel[] Markers;
        public TopPanelMenu TopPanel;
        public PanelSettingsStartMenu Settings;
        public WindowController Windows;
        public TrickUIController TrickUI;
        public LevelSelectWindow LevelWindow;
        public SinteticPreloader Preloader;
        public GameObject GamePrefab;
        public SoundManager Sound;
        public UnityAds Ads;
        public ViewWindowNoLifeToStartLevel NoLifeToStartLevel;
        public NoMoreLivesWindow NoMoreLives;
        public NoInternetConnectionStartMenu NoInternet;
        public ViewWindowCheckInternetConnection CheckInternet;
        public WarningInternetTrickShot InternetWarning;

        public static MenuScene Build()
        {
            var scene = new MenuScene();

            // The map's camera belongs to the menu: hidden with it while a level runs.
            scene.Menu = Wire.Make("Menu");
            GameObject camera = Wire.Make("Main Camera", scene.Menu.transform, "MainCamera");
            // The map's camera starts at x -1.52, looking along +z from z -10.
            camera.transform.position = new Vector3(-1.52f, 0f, -10f);
            scene.Camera = camera.AddComponent<Camera>();
            scene.Camera.orthographic = true;
            camera.AddComponent<AudioListener>();
            // StartMenu turns the scrolling on.
            scene.Scroll = camera.AddComponent<ScrollZoomCamera>();
            // Created disabled.
            scene.Scroll.enabled = false;
            // The map's width: the scroll reaches level 121's camera position, past the hard stop at 186.2.
            Wire.Set(scene.Scroll, "m_MaxScrollWightUnit", 400f);

            GameObject sound = Wire.Make("SoundManager");
            sound.AddComponent<AudioSource>();
            scene.Sound = sound.AddComponent<SoundManager>();
            // Each sound's clip, named after its field.
            foreach (var f in typeof(SoundManager).GetFields())
            {
                if (f.GetValue(scene.Sound) is SoundManager.Sound s)
                {
                    s.clip = new AudioClip { name = f.Name };
                }
            }
            scene.Ads = Wire.Make<UnityAds>("UnityAds");

            // The map: its regions; the level markers follow the controller that places and reads them.
            scene.Map = Wire.Make<TrickLevelMap>("TrickLevelMap", scene.Menu.transform);
            scene.Location1 = Wire.Make<MapLocation_1>("MapLocation_1", scene.Map.transform);
            scene.Location2 = Wire.Make<MapLocation_2>("MapLocation_2", scene.Map.transform);
            scene.Location3 = Wire.Make<MapLocation_3>("MapLocation_3", scene.Map.transform);
            scene.Location4 = Wire.Make<MapLocation_4>("MapLocation_4", scene.Map.transform);
            Wire.Set(scene.Map, "_mapLocationOne", scene.Location1.gameObject);
            Wire.Set(scene.Map, "_mapLocationTwo", scene.Location2.gameObject);
            Wire.Set(scene.Map, "_mapLocationThree", scene.Location3.gameObject);
            Wire.Set(scene.Map, "_mapLocationFour", scene.Location4.gameObject);
            // The night decorations of each region, in the region's own _underLocation_N slots.
            Decorate(scene.Location1, 1, typeof(LightLocationOneUnderNull), typeof(LightLocationOneUnderOne), typeof(LightLocationOneUnderTwo),
                typeof(LightLocationOneUnderThree), typeof(LightLocationOneUnderFour), typeof(LightLocationOneUnderFive), typeof(LightLocationOneUnderSix));
            // The null entry skips slot 3, so Location2 gets slots 1, 2, 4 and 5.
            Decorate(scene.Location2, 1, typeof(LightLocationTwoUnderOne), typeof(LightLocationTwoUnderTwo), null,
                typeof(LightLocationTwoUnderFour), typeof(LightLocationTwoUnderFive));
            // first is 0 here, so LightLocationThreeUnderNull lands in _underLocation_0.
            Decorate(scene.Location3, 0, typeof(LightLocationThreeUnderNull), typeof(LightLocationThreeUnderOne), typeof(LightLocationThreeUnderTwo),
                typeof(LightLocationThreeUnderThree), typeof(LightLocationThreeUnderFour));
            Decorate(scene.Location4, 1, typeof(LightLocationFourUnderOne), typeof(LightLocationFourUnderTwo), typeof(LightLocationFourUnderThree),
                typeof(LightLocationFourUnderFour), typeof(LightLocationFourUnderFive), typeof(LightLocationFourUnderSix));
            // The highway's cars wait with their animators off until their time comes.
            var highway = scene.Location3.GetComponentInChildren<LightLocationThreeUnderNull>(true);
            // Six cars with a front and a rear each make 12 animators, _car_1_Front to
            // _car_6_Rear.
            for (int car = 1; car <= 6; car++)
            {
                foreach (string end in new[] { "Front", "Rear" })
                {
                    Animator animator = Wire.Make<Animator>($"_car_{car}_{end}", highway.transform);
                    animator.enabled = false;
                    Wire.Set(highway, $"_car_{car}_{end}", animator.gameObject);
                }
            }
            GameObject topPanel = Wire.Make("TopPanel", scene.Menu.transform);
            scene.TopPanel = topPanel.AddComponent<TopPanelMenu>();
            scene.Settings = Wire.Make<PanelSettingsStartMenu>("PanelSettings", topPanel.transform);
            // The settings button: the editor wires its click to PanelSettingsStartMenu.OpenPanel.
            Wire.Make<UnityEngine.UI.Button>("ButtonSettings", topPanel.transform).onClick.AddListener(scene.Settings.OpenPanel);
            StartMenu start = Wire.Make<StartMenu>("StartMenu", scene.Menu.transform);
            Wire.Set(start, "m_Camera", scene.Camera);
            Wire.Set(start, "_trickLevelMap", scene.Map.gameObject);
            // Must exist before the marker loop, which calls its GetPositionCamera.
            scene.MenuController = Wire.Make<MenuController>("MenuController", scene.Menu.transform);
            Wire.Set(scene.MenuController, "_unityAds", scene.Ads);
            Wire.Set(scene.MenuController, "m_Camera", scene.Camera);
            // A marker for each level, in the region that shows it, where the map's camera stops for it.
            MonoBehaviour[] regions = { scene.Location1, scene.Location2, scene.Location3, scene.Location4 };
            scene.Markers = new EachLevel[121];
            for (int i = 0; i < scene.Markers.Length; i++)
            {
                int number = i + 1;
                // Levels 1 to 24 go to Location1, 25 to 51 to Location2, 52 to 76 to Location3,
                // and 77 to 121 to Location4; level 52 fails the test number <= 51 and passes
                // number <= 76, so it goes to Location3.
                MonoBehaviour region = regions[number <= 24 ? 0 : number <= 51 ? 1 : number <= 76 ? 2 : 3];
                GameObject marker = Wire.Make("Level_" + number, region.transform);
                marker.transform.position = new Vector3(scene.MenuController.GetPositionCamera(number).x, -1f, 0f);
                marker.AddComponent<SpriteRenderer>();
                EachLevel level = marker.AddComponent<EachLevel>();
                // The number goes both into the NumberLevel member and into the _numberLevel
                // field.
                level.NumberLevel = number;
                Wire.Set(level, "_numberLevel", number);
                for (int star = 1; star <= 3; star++)
                {
                    // Three star renderers, Star_1 to Star_3, fill _spriteStart_1 to
                    // _spriteStart_3.
                    Wire.Set(level, "_spriteStart_" + star, Wire.Make<SpriteRenderer>("Star_" + star, marker.transform));
                }
                Wire.Set(level, "_greenLight", Wire.Make("GreenLight", marker.transform));
                Wire.Set(level, "_currentLight", Wire.Make("CurrentLight", marker.transform));
                scene.Markers[i] = level;
            }

            // Built from Markers in order, so element i is level i + 1.
            scene.MenuController._allLevelsTrickShot = System.Array.ConvertAll(scene.Markers, m => m.gameObject);

            // The windows over the map.
            GameObject ui = Wire.Make("UI");
            ui.AddComponent<Canvas>();
            ui.AddComponent<UnityEngine.UI.CanvasScaler>();
            ui.AddComponent<UICanvasScaller>();
            scene.TrickUI = ui.AddComponent<TrickUIController>();
            scene.Windows = ui.AddComponent<WindowController>();
            scene.LevelWindow = Wire.Make<LevelSelectWindow>("LevelSelectWindow", ui.transform);
            scene.LevelWindow.gameObject.SetActive(false);
            Wire.Set(scene.TrickUI, "_levelSelectWindow", scene.LevelWindow.gameObject);
            // Window leaves each of these inactive after it is made.
            scene.NoLifeToStartLevel = Window<ViewWindowNoLifeToStartLevel>("NoLifeToStartLevel", ui);
            Wire.Set(scene.NoLifeToStartLevel, "_unityAds", scene.Ads);
            scene.NoMoreLives = Window<NoMoreLivesWindow>("NoMoreLivesWindow", ui);
            scene.NoInternet = Window<NoInternetConnectionStartMenu>("NoInternetConnectionStartMenu", ui);
            // These two windows get an extra Image after creation.
            scene.NoInternet.gameObject.AddComponent<UnityEngine.UI.Image>();
            scene.CheckInternet = Window<ViewWindowCheckInternetConnection>("CheckInternetConnection", ui);
            scene.InternetWarning = Window<WarningInternetTrickShot>("WarningInternet", ui);
            scene.InternetWarning.gameObject.AddComponent<UnityEngine.UI.Image>();

            // The loading screen, holding the level prefab.
            scene.GamePrefab = GameScene.BuildPrefab();
            scene.Preloader = Wire.Make<SinteticPreloader>("SinteticPreloader");
            Wire.Set(scene.Preloader, "_menu", scene.Menu);
            Wire.Set(scene.Preloader, "_prefabGame", scene.GamePrefab);
            Wire.Set(scene.Preloader, "_topPanel", topPanel);
            Wire.Set(scene.Preloader, "_cameraMenu", scene.Camera);
            // The same menu camera fills two preloader fields.
            Wire.Set(scene.Preloader, "m_CameraListenerMenu", scene.Camera);
            Wire.Set(scene.TopPanel, "_sinteticPreloader", scene.Preloader.gameObject);

            Wire.Set(scene.Windows, "_panelSettingsStartMenu", scene.Settings);
            Wire.Set(scene.Windows, "_menu", scene.Menu);
            Wire.Set(scene.Windows, "_sinteticPreloader", scene.Preloader.gameObject);
            Wire.Set(scene.Windows, "_noInternetConnection", scene.NoInternet.gameObject);

            Wire.Placeholders(sound, scene.Ads.gameObject, ui, scene.Menu, scene.Preloader.gameObject);
            // The preloader starts hidden: WindowController turns it off and the menu on.
            Wire.Activate(sound, scene.Ads.gameObject, ui);
            return scene;
        }

        /// <summary>
        /// Any null entry leaves its slot number unused, while later types keep their positions.
        /// </summary>
        private static void Decorate(MonoBehaviour location, int first, params System.Type[] decorations)
        {
            for (int i = 0; i < decorations.Length; i++)
            {
                if (decorations[i] != null)
                {
                    string field = "_underLocation_" + (first + i);
                    GameObject decoration = Wire.Make(field, location.transform);
                    decoration.AddComponent<SpriteRenderer>();
                    Component light = decoration.AddComponent(decorations[i]);
                    // The timings that the code leaves at 0 get plain values of 3 to 5 s, as the other decorations have.
                    int n = 0;
                    foreach (var f in decorations[i].GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                    {
                        if (f.FieldType == typeof(float) && f.Name.Contains("Time") && (float)f.GetValue(light) == 0f)
                        {
                            f.SetValue(light, 3f + n++ % 3);
                        }
                    }
                    Wire.Set(location, field, decoration);
                }
            }
        }

        /// <summary>
        /// Creates the component on a new child of the canvas and deactivates its object.
        /// </summary>
        private static T Window<T>(string name, GameObject ui) where T : Component
        {
            T window = Wire.Make<T>(name, ui.transform);
            window.gameObject.SetActive(false);
            return window;
        }
    }
}
