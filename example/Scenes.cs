using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The host's part of Unity: builds each scene's objects when the scene loads. The example and
    /// the tests use it.
    /// </summary>
    public static class Scenes
    {
        private static bool _installed;

        /// <summary>The boot screen of the last "StartLoading" load.</summary>
        public static StartLoadingScene StartLoading { get; private set; }

        /// <summary>The map of the last "Menu" load.</summary>
        public static MenuScene Menu { get; private set; }

        /// <summary>The objects of the last "TutorialScene" load.</summary>
        public static TutorialScene Tutorial { get; private set; }

        /// <summary>Starts a new run of the game on the given persistent folder and boots it.</summary>
        public static void Boot(string persistentFolder)
        {
            Start(persistentFolder);
            SceneManager.LoadSceneNow("StartLoading");
        }

        /// <summary>A new run of the game on the given persistent folder, no scene loaded yet.</summary>
        public static void Start(string persistentFolder)
        {
            if (!_installed)
            {
                _installed = true;
                SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
            }
            FrameLoop.Reset();
            Input.Clear();
            UnityEngine.Advertisements.Advertisement.Reset();
            Application.persistentDataPath = persistentFolder;
        }

        private static void Build(string name)
        {
            switch (name)
            {
                case "StartLoading":
                    StartLoading = StartLoadingScene.Build();
                    break;
                case "Menu":
                    Menu = MenuScene.Build();
                    break;
                case "TutorialScene":
                    Tutorial = TutorialScene.Build();
                    break;
                default:
                    throw new ArgumentException("No such scene: " + name);
            }
        }
    }

    /// <summary>The "StartLoading" scene: the boot screen.</summary>
    public class StartLoadingScene
    {
        public StartLoadingCamera Loader;
        public GameObject LoadingScreen;
        public Slider Slider;

        public static StartLoadingScene Build()
        {
            var scene = new StartLoadingScene();
            GameObject camera = Wire.Make("Main Camera", null, "MainCamera");
            camera.AddComponent<Camera>().orthographic = true;
            scene.LoadingScreen = Wire.Make("LoadingScreen", camera.transform);
            scene.LoadingScreen.SetActive(false);
            scene.Slider = Wire.Make<Slider>("Slider", scene.LoadingScreen.transform);
            scene.Loader = camera.AddComponent<StartLoadingCamera>();
            Wire.Set(scene.Loader, "_loadingScreen", scene.LoadingScreen);
            Wire.Set(scene.Loader, "_slider", scene.Slider);
            // The tutorial button: the editor wires its click to StartLoadingCamera.LoadoTutorialScene.
            Wire.Make<Button>("ButtonTutorial", camera.transform).onClick.AddListener(scene.Loader.LoadoTutorialScene);
            Wire.Placeholders(camera);
            Wire.Activate(camera);
            return scene;
        }
    }
}
