/*
 * Opens a level chosen by number: each public method first reads that level's open flag from the
 * database, then marks the shared window flag, records the number on the singleton's current level
 * and calls CreateNewLevel. OpenWindowLevelSelect does this only for an open level when no window
 * is marked open, raising the hide-back event and showing the centred select window.
 */
using System.Collections;
using System.Collections.Generic;
using DG;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class TrickUIController : MonoBehaviour
{
    public static TrickUIController Instance;
    [SerializeField] private GameObject _levelSelectWindow;

    public LevelProfile _currentLevel;
    /// <summary>
    /// Written only by GetInFormationAboutLevel, so it must be called before this is read.
    /// </summary>
    private bool _open;

    public static event HideButtonBackDelegate OnHideButtonBackDelegate;

    private void Awake()
    {
        Instance = this;
    }


    public void OpenNextLevel(int NumberLevel)
    {
        GetInFormationAboutLevel(NumberLevel);
        // Unlike OpenWindowLevelSelect, this path goes ahead whether or not the queried level is
        // open.
        Constance.SomeWindowWasOpen = true;
        Instance._currentLevel.NumberLevel = NumberLevel;
        CreateNewLevel(NumberLevel);
    }
    
    public void OpenWindowLevelSelect(int NumberLevel)
    {
        GetInFormationAboutLevel(NumberLevel);

        if(_open)
        {
            // This method sets the shared flag but never clears it.
            if (!Constance.SomeWindowWasOpen)
            {
                if (OnHideButtonBackDelegate != null)
                {
                    OnHideButtonBackDelegate();
                }
                Constance.SomeWindowWasOpen = true;
                Instance._currentLevel.NumberLevel = NumberLevel;
                CreateNewLevel(NumberLevel);

                _levelSelectWindow.SetActive(true);
                _levelSelectWindow.transform.localPosition = new Vector3(0, 0, 0);
            }            
        }

    }

    private void GetInFormationAboutLevel(int NumberLevel)
    {
        DataService ds = new DataService(Constance.NameDataBase);
        IEnumerable<LevelsModel> level = ds.GetLevel(NumberLevel);

        // If several rows come back, the last one wins; with no rows, the level is closed.
        _open = false;
        foreach (var row in level)
        {
            _open = row.open;
        }
    }
}
