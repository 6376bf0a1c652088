/*
 * Sets up the top menu panel's welcome image and text on enable, hiding them while the preloader
 * object is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopPanelMenu : MonoBehaviour
{
    [SerializeField]
    private Image _imageWelcome;
    [SerializeField]
    private Text _textWelcome;

    [SerializeField]
    private Sprite _imageButtonSoundTrue;
    [SerializeField]
    private Sprite _imageButtonSoundFalse;
    [SerializeField]
    private Sprite _imageButtonMusicTrue;
    [SerializeField]
    private Sprite _imageButtonMusicFalse;

    [SerializeField]
    private GameObject _sinteticPreloader;
    /// <summary>
    /// While the preloader is active, the welcome image is hidden, and both it and the text are
    /// made fully transparent.
    /// </summary>
    private void OnEnable()        
    {
        if (_sinteticPreloader.activeSelf == true)
        {
            _imageWelcome.gameObject.SetActive(false);
            _imageWelcome.color = new Color32(0, 0, 0, 0);
            _textWelcome.color = new Color32(0, 0, 0, 0);        
        }
        else
        {
            EnableInFormation();
        }
    } 
    /// <summary>
    /// Activates the welcome image and asks ProfilePlayer for information; it does not restore the
    /// colours OnEnable made transparent.
    /// </summary>
    public void EnableInFormation()
    {
        _imageWelcome.gameObject.SetActive(true);
        ProfilePlayer.GetInformation();

    }

}
