/*
 * Runs when the loading screen is enabled: it resets the Constance first-start and win flags,
 * turns the music and sound flags on, loads the player profile and starts loading the Menu scene
 * asynchronously while a ray graphic spins. LoadoTutorialScene is a second entry point that sets
 * tutorial mode, sets ConstanseTutorial.StageTutorial to 1 and loads TutorialScene the same way.
 * Both loaders drive the same slider.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartLoadingCamera : MonoBehaviour
{
    [SerializeField] private GameObject _loadingScreen;
    [SerializeField] private Slider _slider;
    [SerializeField] private GameObject _luch; // визуальный луч

    private void OnEnable()
    {
        StartCoroutine(RotateLuch());
        Constance.FistStartGame = true;
        Constance.FistStartSeching = true;
        Constance.FistStartSechingTourney = true;
        Constance.Wins = false;
        _loadingScreen.SetActive(true);
        _slider.value = 0.05f;
        Constance.PlayMusicGame = true;
        Constance.PlaySoundGame = true;
        // Must run before the ProfilePlayer getters below are read.
        ProfilePlayer.GetInformation();
        if (ProfilePlayer.GetWasClearLevel == 0)
        {
            Constance.NeedUpdateLevel = true;
        }
        // Both branches set the mode to "Start" and load the menu.
        if (ProfilePlayer.GetFirstStart & ProfilePlayer.GetLastOpenLevel == 1)
        {
            Constance.GetGameMode = "Start";
            LoadMenuScene();
        }
        else
        {
            Constance.GetGameMode = "Start";
            LoadMenuScene();
        }
    }

    /// <summary>
    /// Turns the ray 1 degree clockwise about z every 0.15 s, about 6.7 degrees a second, until the
    /// object is disabled.
    /// </summary>
    IEnumerator RotateLuch()
    {
        while (true) {
            yield return new WaitForSeconds(0.15f);
            _luch.transform.Rotate(0, 0, -1);
        }
    }

    public void LoadoTutorialScene() { 
    StartCoroutine(LoadAsynchronouslyTutorial());
    }

    IEnumerator LoadAsynchronouslyTutorial()
    {

        yield return new WaitForSeconds(0.1f);
        Constance.GetGameMode = "Tutorial";
        ConstanseTutorial.StageTutorial = 1;
        _loadingScreen.SetActive(true);

        AsyncOperation operation = SceneManager.LoadSceneAsync("TutorialScene");
        operation.allowSceneActivation = false;
        // While allowSceneActivation is false, Unity's async load stops at progress 0.9, so the
        // slider follows 0 to 0.9 and jumps to 1 once activation is allowed and the scene
        // finishes.
        while (!operation.isDone)
        {
            if (operation.progress < 0.9f)
            {
                _slider.value = operation.progress;
            }
            else
            {
                operation.allowSceneActivation = true;
                if (operation.progress >= 0.9f)
                {
                    _slider.value = 1;
                }
            }
            yield return null;
        }
    }

    public void LoadMenuScene()
    {
        StartCoroutine(LoadAsynchronously());
    }

    IEnumerator LoadAsynchronously()
    {

        // A short delay gives the loading screen a frame to show before loading starts.
        yield return new WaitForSeconds(0.1f);

        _loadingScreen.SetActive(true);

        AsyncOperation operation = SceneManager.LoadSceneAsync("Menu");
        operation.allowSceneActivation = false;
        while (!operation.isDone)
        {
            if (operation.progress < 0.9f)
            {
                _slider.value = operation.progress;
            }
            else
            {
                operation.allowSceneActivation = true;
                if (operation.progress >= 0.9f)
                {
                    _slider.value = 1;
                }
            }
            yield return null;
        }
    }
}
