/*
 * Runs the level map each time it is enabled. Depending on the shared Constance flags and the
 * ProfilePlayer values, it either resets stored level progress, plays a one-time intro pan, or,
 * after a win, moves the camera to the newly unlocked level and lights it. OnEnable picks the
 * path, and the intro and win paths hand off to the MoveCameraFirstStartPlayer and CheckWins
 * coroutines, which move the camera with DOTween. GetPositionCamera maps a level number to a
 * camera x from a fixed table and keeps the camera's current y and z; the win path and the plain
 * return path both place the camera through it. Constance.SomeWindowWasOpen and
 * ScrollZoomCamera.Instance.CanScroll are set here to lock or unlock the map while an animation
 * runs, and OpenNextLevel stops the win coroutine when the player moves on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using UnityEngine.SceneManagement;

using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Scene component reached through the static Instance. It reads level rows through DataService and
/// writes progress through the static ProfilePlayer members.
/// </summary>
public class MenuController : MonoBehaviour
{
    /// <summary>
    /// Ad component whose WatchInter is called from CheckWins when the newest unlocked level is a
    /// multiple of 6 from 6 to 120.
    /// </summary>
    [SerializeField]
    UnityAds _unityAds;
    /// <summary>
    /// Assigned in Awake, so it holds the most recently awakened MenuController; with more than one
    /// in a scene, the last one to wake replaces the others.
    /// </summary>
    public static MenuController Instance;

    /// <summary>
    /// Overlay that stays on while stored levels are reset in OnEnable. It is switched off when a
    /// closed level is met, by the fallback after the reset loop, or at once on any normal entry.
    /// </summary>
    [SerializeField]
    GameObject _maskUpdate;
    /// <summary>
    /// Map camera moved by every tween here. Its AudioListener is enabled on normal entry, and its
    /// current y and z are copied into every position GetPositionCamera returns.
    /// </summary>
    [SerializeField]
    Camera m_Camera;

    //все кнопки 
    public GameObject[] _allLevelsTrickShot;
    //корутин движения камеры
    Coroutine CheckWinsCoroutine;
    //корутин движения в самом первом запуске
    Coroutine MoveCameraFirstStartPlayerCoroutine;
    //ID міжсторінкової рекламної вставки (повноекранної).
    private GoogleMobileAds.Api.InterstitialAd interstitial;

    string appId = "YOUR_ADMOB_APP_ID";

    string BunnerID = "YOUR_ADMOB_BANNER_UNIT_ID";

    //кол-во звезд для поздравления
    int _countStar;

    /// <summary>
    /// Unity runs Awake before this object's first OnEnable, so Instance is already set when the
    /// enable logic below starts coroutines.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Runs on every enable, not only the first, so each return to the map repeats this choice of
    /// path. The reset runs when Constance.NeedUpdateLevel is set; otherwise the intro, the win
    /// sequence or a plain camera placement runs.
    /// </summary>
    private void OnEnable()
    {
        if (Constance.NeedUpdateLevel) //если себе надо обновить уровни начинаем и обновление
        {
            Debug.Log("НАчинаем обнулить уровни");
            // The mask goes on before the loop and stays on until the first closed level, or until
            // the fallback after the loop if no level is closed.
            _maskUpdate.SetActive(true);
            // Walks the array in its serialized order, not in level number order, and reads each
            // level number from the entry's EachLevel component. The loop does not break at a
            // closed level, so every open level in the array is reset, wherever it sits.
            foreach (var level in _allLevelsTrickShot)
            {
                bool open = false;

                // A new DataService is built for each entry, on the database named by
                // Constance.NameDataBase.
                DataService levelDataService = new DataService(Constance.NameDataBase);
                IEnumerable<LevelsModel> levelRows = levelDataService.GetLevel(level.transform.GetComponent<EachLevel>().NumberLevel);
                // If several rows come back, the last row's open flag is kept. With no rows, open
                // stays false and the level is treated as closed, which ends the reset at that
                // point.
                foreach (LevelsModel item in levelRows)
                {   //получаем open
                    open = item.open;
                }

                if (open)
                {
                    // Level 1 is reset with true as the third argument. The newest unlocked level
                    // is also set back to 1 before UpdateLastOpenLevel is called, so that call
                    // sees 1.
                    if (level.transform.GetComponent<EachLevel>().NumberLevel == 1)//обнуляем но оставляем первый level
                    {
                        ProfilePlayer.UpdateLevelDate(level.transform.GetComponent<EachLevel>().NumberLevel, 0, true, 0);

                        ProfilePlayer.GetLastOpenLevel = 1;
                        ProfilePlayer.UpdateLastOpenLevel();
                    }
                    else
                    {
                        // Every other open level is reset with false as the third argument;
                        // GetLastOpenLevel is not touched for these.
                        ProfilePlayer.UpdateLevelDate(level.transform.GetComponent<EachLevel>().NumberLevel, 0, false, 0);
                    }
                }
                else
                {
                    // Example: if the array runs in level order and levels 1 to 8 are open while
                    // level 9 is closed, levels 1 to 8 are reset and this logs 9.
                    Debug.Log("Последний обнуленный уровень = " + level.transform.GetComponent<EachLevel>().NumberLevel);
                    // Clearing the flag makes the next enable take the normal path. Because the
                    // loop keeps going, every later closed entry repeats these same writes.
                    Constance.NeedUpdateLevel = false;

                    ProfilePlayer.GetWasClearLevel = 1;
                    ProfilePlayer.UpdateWasClearLevel();

                    // The overlay is hidden as soon as the first closed level is met, even though
                    // later array entries are still processed after this.
                    _maskUpdate.SetActive(false);
                }
            }
            // With every level open no closed one ends the reset above, so it ends here.
            if (Constance.NeedUpdateLevel)
            {
                Constance.NeedUpdateLevel = false;
                ProfilePlayer.GetWasClearLevel = 1;
                ProfilePlayer.UpdateWasClearLevel();
                _maskUpdate.SetActive(false);
            }
        }
        else
        {
            // Normal entry: the mask is hidden and the map screen is logged to Google Analytics
            // before the camera path is chosen.
            _maskUpdate.SetActive(false);
            GoogleAnalyticsV3.instance.LogScreen("Map_01.03");

            // The camera's AudioListener is enabled only on this path; the reset path leaves it as
            // it is.
            m_Camera.GetComponent<AudioListener>().enabled = true;
            // The lock starts cleared here. Only the intro path sets it back to true, for the
            // length of its pan.
            Constance.SomeWindowWasOpen = false;
            if (ProfilePlayer.GetFirstStart) //самый первый заход будет анимация под музыку
            {
                // The first-start flag is cleared and stored here, before the pan starts, and
                // again when the tween completes.
                ProfilePlayer.GetFirstStart = false;
                ProfilePlayer.UpdateFirstStart();

                // Only x changes, so the intro pans right from x -7.38 to the -1.2 target in
                // MoveCameraFirstStartPlayer, at the camera's existing height and depth.
                m_Camera.transform.position = new Vector3(-7.38f, m_Camera.transform.position.y, m_Camera.transform.position.z);

                // Held true for the whole pan; the tween's completion callback clears it.
                Constance.SomeWindowWasOpen = true;
                MoveCameraFirstStartPlayerCoroutine = StartCoroutine(MoveCameraFirstStartPlayer());
            }
            else if (Constance.Wins && ProfilePlayer.GetLastOpenLevel != 122)//прошли уровень и это не 122 и в на нем есть анимация
            {
                // MaxVolumeGlobalFon is called only when Constance.PlayMusicGame is set.
                if (Constance.PlayMusicGame)
                {
                    SoundManager.Instance.MaxVolumeGlobalFon();
                }

                // Scrolling is locked for the win sequence, and CheckWins locks it again when it
                // starts.
                ScrollZoomCamera.Instance.CanScroll = false;

                // The win animation runs only when the level just played is the one right before
                // the newest unlocked level. Example: finishing level 7 with last open level 8
                // gives 7 == 8 - 1, so the sequence runs. Replaying level 3 with last open level 8
                // goes to the else branch and just places the camera on level 8.
                if (Constance.GetCurrentLevelTrick == ProfilePlayer.GetLastOpenLevel - 1)
                {
                    foreach (var level in _allLevelsTrickShot)
                    {
                        if (level.transform.GetComponent<EachLevel>().NumberLevel == ProfilePlayer.GetLastOpenLevel)
                        {
                            // The newly unlocked level's light is hidden first, so CheckWins can
                            // animate it once the camera arrives there.
                            level.transform.GetComponent<EachLevel>().HideCurrentLight();
                        }
                    }

                    // Reads the stars of the level just completed. As in the reset loop, the last
                    // returned row is kept; with no row, _countStar keeps whatever value it
                    // already had.
                    DataService dataService = new DataService(Constance.NameDataBase);
                    IEnumerable<LevelsModel> levelsModel = dataService.GetLevel(ProfilePlayer.GetLastOpenLevel - 1);
                    foreach (LevelsModel item in levelsModel)
                    {
                        _countStar = item.countStar;
                    }

                    // The handle is kept so OpenNextLevel can stop the sequence early.
                    CheckWinsCoroutine = StartCoroutine(CheckWins());

                    //открыли новый уровень
                    //данные о переходе
                    int completedLevel = ProfilePlayer.GetLastOpenLevel - 1;
                    // Example: completing level 7 with 3 stars logs the labels With_Number_7 and
                    // With_Count_Star_3 with value 1.
                    GoogleAnalyticsV3.instance.LogEvent("Last_Completed_Level_01.03", $"With_Number_{completedLevel}", $"With_Count_Star_{_countStar}", 1);
                }
                else//некоторые разы ошибка не встает на место скорее всего уровень прошел был но не открылся следующий
                {
                    // No animation in this case: the win flag is dropped and scrolling is unlocked
                    // at once.
                    Constance.Wins = false;
                    Constance.SomeWindowWasOpen = false;
                    ScrollZoomCamera.Instance.CanScroll = true;

                    // GetInformation is called before the position is computed, so
                    // GetLastOpenLevel is read after that call.
                    ProfilePlayer.GetInformation();
                    // GetPositionCamera is called three times with the same level and returns the
                    // same vector each time, so the camera lands on that level's x and keeps its y
                    // and z.
                    m_Camera.transform.position = new Vector3(GetPositionCamera(ProfilePlayer.GetLastOpenLevel).x, GetPositionCamera(ProfilePlayer.GetLastOpenLevel).y, GetPositionCamera(ProfilePlayer.GetLastOpenLevel).z);
                }
            }
            else//покупка или затрата энергии без победы
            {
                    // Same placement as the branch above. The flags are cleared, scrolling is
                    // unlocked, and the camera is set on the newest unlocked level's x. This
                    // branch also covers a win when the newest unlocked level is 122, where
                    // GetPositionCamera gives x 182.9.
                    Constance.Wins = false;
                    Constance.SomeWindowWasOpen = false;
                    ScrollZoomCamera.Instance.CanScroll = true;

                    ProfilePlayer.GetInformation();
                    m_Camera.transform.position = new Vector3(GetPositionCamera(ProfilePlayer.GetLastOpenLevel).x, GetPositionCamera(ProfilePlayer.GetLastOpenLevel).y, GetPositionCamera(ProfilePlayer.GetLastOpenLevel).z);
            }
        }
    }

    //движение камерый вначале игры (когда все обновили)
    IEnumerator MoveCameraFirstStartPlayer()
    {
        // The pan starts 3.5 seconds after enable and lasts 4 seconds, so the intro ends about 7.5
        // seconds in.
        yield return new WaitForSeconds(3.5f);
        // Only x is tweened, from the -7.38 set in OnEnable to -1.2. The coroutine ends right
        // after starting the tween, and DOTween runs the move on its own.
        m_Camera.transform.DOMoveX(-1.2f, 4f).OnComplete(() =>
        {
            ProfilePlayer.GetFirstStart = false;
            ProfilePlayer.UpdateFirstStart();
            if (MoveCameraFirstStartPlayerCoroutine != null)
            {
                StopCoroutine(MoveCameraFirstStartPlayerCoroutine);
            }

            // Clearing the flag releases the lock that OnEnable set when the pan began.
            Constance.SomeWindowWasOpen = false;
        });
    }

    //если игрок прошел уровень открываем следующий уровень и фокусируем внимание камеры на  этот уровень и пероходим к нему
    IEnumerator CheckWins()
    {
        // Locks scrolling again, as OnEnable did, for the length of the sequence.
        ScrollZoomCamera.Instance.CanScroll = false;
        // lastOpenLevel is the newest unlocked level number.
        var lastOpenLevel = ProfilePlayer.GetLastOpenLevel;
        //показываем межстраничную рекламу рекламу после 5-ти пройденных уровней
        if (lastOpenLevel == 6 | lastOpenLevel == 12 | lastOpenLevel == 18 | lastOpenLevel == 24 | lastOpenLevel == 30 | lastOpenLevel == 36 | lastOpenLevel == 42 | lastOpenLevel == 48 | lastOpenLevel == 54 | lastOpenLevel == 60
            | lastOpenLevel == 66 | lastOpenLevel == 72 | lastOpenLevel == 78 | lastOpenLevel == 84 | lastOpenLevel == 90 | lastOpenLevel == 96 | lastOpenLevel == 102 | lastOpenLevel == 108 | lastOpenLevel == 114 | lastOpenLevel == 120)
        {
            // The condition lists the multiples of 6 from 6 to 120, so WatchInter fires on every
            // sixth unlock. Example: finishing level 5 unlocks 6 and triggers it, while finishing
            // level 6 unlocks 7 and does not. The single | evaluates every comparison, which has
            // no effect here because none has side effects.
            _unityAds.WatchInter();
        }

        // Together with the next wait, this holds the camera still for 5 seconds before it moves.
        yield return new WaitForSeconds(4f);

        yield return new WaitForSeconds(1f);
        // The target is computed after the waits, so it carries the camera's y and z at that
        // moment; only x comes from the table.
        Vector3 newPosition = new Vector3(GetPositionCamera(ProfilePlayer.GetLastOpenLevel).x, GetPositionCamera(ProfilePlayer.GetLastOpenLevel).y, GetPositionCamera(ProfilePlayer.GetLastOpenLevel).z);

        // A 2-second DOTween move. Its callback clears Wins, sets SomeWindowWasOpen and starts the
        // light animation on the newest unlocked level, the one whose light OnEnable hid.
        m_Camera.transform.DOMove(newPosition, 2f).OnComplete(() =>
        {
            // Wins is cleared only when the camera arrives, so an enable before then still sees
            // the win flag and starts the sequence again.
            Constance.Wins = false;
            // SomeWindowWasOpen stays true after the move; OpenNextLevel is where it is cleared.
            Constance.SomeWindowWasOpen = true;

            // Scans the whole array and animates every entry whose NumberLevel matches, so each
            // entry with that number lights up.
            foreach (var level in _allLevelsTrickShot)
            {
                if (level.transform.GetComponent<EachLevel>().NumberLevel == ProfilePlayer.GetLastOpenLevel)
                {
                    level.transform.GetComponent<EachLevel>().AnimationCurrentLight();
                }
            }
        });
        // The coroutine lives 5 more seconds after starting the 2-second tween. Stopping it
        // through OpenNextLevel in that time does not stop the tween, which DOTween runs
        // independently.
        yield return new WaitForSeconds(5f);
    }



    //обходим весь список и открываем level
    public void OpenNextLevel()
    {
        // Clears the lock, then opens the level select window for the newest unlocked level.
        Constance.SomeWindowWasOpen = false;
        TrickUIController.Instance.OpenWindowLevelSelect(ProfilePlayer.GetLastOpenLevel);
        // Writes GetCurrentLevelTrick from CurrentLevelTrick plus one; these are two separate
        // Constance members. Example: CurrentLevelTrick 7 gives GetCurrentLevelTrick 8.
        Constance.GetCurrentLevelTrick = Constance.CurrentLevelTrick + 1;
        // The handle is null if no win sequence was started since this object was created.
        if (CheckWinsCoroutine != null)
        {
            StopCoroutine(CheckWinsCoroutine);
        }
    }

    //позиции по уровням для камеры
    public Vector3 GetPositionCamera(int level)
    {
        // Every returned vector copies the camera's current y and z, so callers change only x. The
        // ranges 1-24, 25-51, 52-76 and 77-121 list one x per level. Any other number, including
        // 0, negatives and 122 or more, gets 182.9, the same as level 121.
        Vector3 cameraPosition = new Vector3(0, 0, 0);

        //start first islend
        if (level >= 1 & level <= 24)
        {
            // The first range starts at x -1.52 for level 1 and steps right to 23.0 by level 23.
            // Levels 23 and 24 share 23.0, so moving between them leaves the camera where it is.
            if (level == 1)
            {
                cameraPosition = new Vector3(-1.52f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 2)
            {
                cameraPosition = new Vector3(0f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 3)
            {
                cameraPosition = new Vector3(1.44f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 4)
            {
                cameraPosition = new Vector3(2.76f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 5)
            {
                cameraPosition = new Vector3(4.13f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 6)
            {
                cameraPosition = new Vector3(5.68f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 7)
            {
                cameraPosition = new Vector3(6.16f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 8)
            {
                cameraPosition = new Vector3(6.44f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 9)
            {
                cameraPosition = new Vector3(8.03f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 10)
            {
                cameraPosition = new Vector3(9.27f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 11)
            {
                cameraPosition = new Vector3(10.68f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 12)
            {
                cameraPosition = new Vector3(11.85f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 13)
            {
                cameraPosition = new Vector3(13.51f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 14)
            {
                cameraPosition = new Vector3(14.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 15)
            {
                cameraPosition = new Vector3(15.5f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 16)
            {
                cameraPosition = new Vector3(15.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 17)
            {
                cameraPosition = new Vector3(16.2f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 18)
            {
                cameraPosition = new Vector3(17.6f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 19)
            {
                cameraPosition = new Vector3(18.6f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 20)
            {
                cameraPosition = new Vector3(19.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 21)
            {
                cameraPosition = new Vector3(20.8f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 22)
            {
                cameraPosition = new Vector3(20.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 23)
            {
                cameraPosition = new Vector3(23.0f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            else if (level == 24)
            {
                cameraPosition = new Vector3(23.0f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
        }
        //second islend
        else if (level > 24 & level <= 51)
        {
            // The second range jumps from 23.0 at level 24 to 41.40 at level 25. Level 30 at 45.80
            // sits left of level 29 at 46.2, and level 39 at 58.8 left of level 38 at 59.0, so
            // those steps move the camera slightly back.
            if (level == 25)
            {
                cameraPosition = new Vector3(41.40f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            // From here on the checks are separate ifs rather than else ifs. Each match returns at
            // once, so only one of them can apply.
            if (level == 26)
            {
                cameraPosition = new Vector3(41.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 27)
            {
                cameraPosition = new Vector3(43.5f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 28)
            {
                cameraPosition = new Vector3(44.8f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 29)
            {
                cameraPosition = new Vector3(46.2f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 30)
            {
                cameraPosition = new Vector3(45.80f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 31)
            {
                cameraPosition = new Vector3(47.4f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 32)
            {
                cameraPosition = new Vector3(50.1f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 33)
            {
                cameraPosition = new Vector3(50.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 34)
            {
                cameraPosition = new Vector3(51.3f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 35)
            {
                cameraPosition = new Vector3(52.8f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 36)
            {
                cameraPosition = new Vector3(55f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 37)
            {
                cameraPosition = new Vector3(57.4f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 38)
            {
                cameraPosition = new Vector3(59.0f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 39)
            {
                cameraPosition = new Vector3(58.8f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 40)
            {
                cameraPosition = new Vector3(60.3f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 41)
            {
                cameraPosition = new Vector3(62.3f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 42)
            {
                cameraPosition = new Vector3(64.2f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 43)
            {
                cameraPosition = new Vector3(65.3f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 44)
            {
                cameraPosition = new Vector3(66.1f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 45)
            {
                cameraPosition = new Vector3(68.1f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 46)
            {
                cameraPosition = new Vector3(70.2f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 47)
            {
                cameraPosition = new Vector3(71.5f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 48)
            {
                cameraPosition = new Vector3(72.4f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 49)
            {
                cameraPosition = new Vector3(73.8f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 50)
            {
                cameraPosition = new Vector3(73.7f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            // Levels 50 and 51 share x 73.7, so this step does not move the camera.
            if (level == 51)
            {
                cameraPosition = new Vector3(73.7f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
        }
        //third islend
        else if (level >= 52 & level <= 76)
        {
            // The third range starts at 85.31 for level 52, about 11.6 right of level 51.
            if (level == 52)
            {
                cameraPosition = new Vector3(85.31f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 53)
            {
                cameraPosition = new Vector3(86.7f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 54)
            {
                cameraPosition = new Vector3(87.0f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 55)
            {
                cameraPosition = new Vector3(87.6f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 56)
            {
                cameraPosition = new Vector3(88.2f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 57)
            {
                cameraPosition = new Vector3(89.7f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 58)
            {
                cameraPosition = new Vector3(91.5f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 59)
            {
                cameraPosition = new Vector3(93.3f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 60)
            {
                cameraPosition = new Vector3(94.8f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            // Levels 60 and 61 share x 94.8.
            if (level == 61)
            {
                cameraPosition = new Vector3(94.8f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 62)
            {
                cameraPosition = new Vector3(95.4f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 63)
            {
                cameraPosition = new Vector3(97.2f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 64)
            {
                cameraPosition = new Vector3(98.1f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 65)
            {
                cameraPosition = new Vector3(98.7f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 66)
            {
                cameraPosition = new Vector3(99.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 67)
            {
                cameraPosition = new Vector3(101.5f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 68)
            {
                cameraPosition = new Vector3(103.4f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 69)
            {
                cameraPosition = new Vector3(104.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 70)
            {
                cameraPosition = new Vector3(105.2f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 71)
            {
                cameraPosition = new Vector3(105.8f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 72)
            {
                cameraPosition = new Vector3(107f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 73)
            {
                cameraPosition = new Vector3(108.8f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 74)
            {
                cameraPosition = new Vector3(110.6f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 75)
            {
                cameraPosition = new Vector3(112.7f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 76)
            {
                cameraPosition = new Vector3(113.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
        }
        //fourth islend
        else if (level >= 77 & level <= 121)
        {
            // The fourth range starts at 123.7 for level 77; level 78 sits slightly left of it at
            // 123.5.
            if (level == 77)
            {
                cameraPosition = new Vector3(123.7f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 78)
            {
                cameraPosition = new Vector3(123.5f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 79)
            {
                cameraPosition = new Vector3(124.7f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 80)
            {
                cameraPosition = new Vector3(126.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 81)
            {
                cameraPosition = new Vector3(129.1f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 82)
            {
                cameraPosition = new Vector3(129.5f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 83)
            {
                cameraPosition = new Vector3(130.1f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 84)
            {
                cameraPosition = new Vector3(131.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 85)
            {
                cameraPosition = new Vector3(134.4f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 86)
            {
                cameraPosition = new Vector3(135.6f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 87)
            {
                cameraPosition = new Vector3(136.2f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 88)
            {
                cameraPosition = new Vector3(137.7f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 89)
            {
                cameraPosition = new Vector3(139.6f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 90)
            {
                cameraPosition = new Vector3(141.6f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 91)
            {
                cameraPosition = new Vector3(141.6f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            // Levels 90 and 91 share 141.6, and level 92 steps back to 140.8. Level 105 at 158.9
            // likewise sits left of level 104 at 159.3.
            if (level == 92)
            {
                cameraPosition = new Vector3(140.8f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 93)
            {
                cameraPosition = new Vector3(143.0f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 94)
            {
                cameraPosition = new Vector3(145.1f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 95)
            {
                cameraPosition = new Vector3(147f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 96)
            {
                cameraPosition = new Vector3(147.4f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 97)
            {
                cameraPosition = new Vector3(149.3f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 98)
            {
                cameraPosition = new Vector3(151.2f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 99)
            {
                cameraPosition = new Vector3(153f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 100)
            {
                cameraPosition = new Vector3(153.8f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 101)
            {
                cameraPosition = new Vector3(153.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 102)
            {
                cameraPosition = new Vector3(156.2f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 103)
            {
                cameraPosition = new Vector3(158.5f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 104)
            {
                cameraPosition = new Vector3(159.3f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 105)
            {
                cameraPosition = new Vector3(158.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 106)
            {
                cameraPosition = new Vector3(160.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 107)
            {
                cameraPosition = new Vector3(162.5f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 108)
            {
                cameraPosition = new Vector3(164.5f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 109)
            {
                cameraPosition = new Vector3(165.3f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 110)
            {
                cameraPosition = new Vector3(166.1f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 111)
            {
                cameraPosition = new Vector3(167.3f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 112)
            {
                cameraPosition = new Vector3(169.7f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 113)
            {
                cameraPosition = new Vector3(170.1f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 114)
            {
                cameraPosition = new Vector3(170.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 115)
            {
                cameraPosition = new Vector3(173.3f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 116)
            {
                cameraPosition = new Vector3(175.3f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 117)
            {
                cameraPosition = new Vector3(175.7f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 118)
            {
                cameraPosition = new Vector3(176.5f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 119)
            {
                cameraPosition = new Vector3(178.1f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 120)
            {
                cameraPosition = new Vector3(181.3f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
            if (level == 121)
            {
                // Level 121's x of 182.9 is also what the else branch returns for every number
                // outside 1-121.
                cameraPosition = new Vector3(182.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
                return cameraPosition;
            }
        }
        else
        {
            // Example: GetPositionCamera(122), reached from OnEnable when the newest unlocked
            // level is 122, lands here and returns x 182.9 with the camera's current y and z.
            cameraPosition = new Vector3(182.9f, m_Camera.transform.position.y, m_Camera.transform.position.z);
            return cameraPosition;
        }

        // Each level from 1 to 121 returns inside its own branch, so no level reaches this zero
        // vector. C# needs a return statement after the if chain.
        return cameraPosition;
    }

    private void ClickOnButtonBackToMenu()
    {
        if (!Constance.SomeWindowWasOpen)
        {
        }
    }
}
