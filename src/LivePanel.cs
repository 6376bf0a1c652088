/*
 * Holds the lives panel. Awake stores the latest instance in the static Instance, and Start wires
 * the add-lives button to AddLivePlayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivePanel : MonoBehaviour
{
    [SerializeField]
    private Text _textCountLives;
    [SerializeField]
    Button _buttonAddLives;
    
    public static LivePanel Instance;
    /// <summary>
    /// Each Awake overwrites Instance, so with several panels it refers to the last one woken.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _buttonAddLives.onClick.AddListener(AddLivePlayer);
    }

    void OnEnable()
    {
        if(Constance.GetMustMinusLifeTrickMode)
        {
            Constance.GetMustMinusLifeTrickMode = true;
        }
        else
        {
        }
    }

    public void AddLivePlayer()
    {
    }

    public void EditCountLivesText()
    {
        if (_textCountLives != null)
        {
        }
    }
}
