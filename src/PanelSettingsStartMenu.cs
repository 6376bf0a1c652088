using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings panel. Toggles the sound and music flags in Constance, stores each choice in
/// PlayerPrefs as 1 (on) or 0 (off), and keeps the button sprites in step with the flags.
/// </summary>
public class PanelSettingsStartMenu : MonoBehaviour
{
    //Спрайты кнопки звуки
    [SerializeField] private Sprite _imageButtonSoundTrue;
    [SerializeField] private Sprite _imageButtonSoundFalse;
    //Спрайты кнопки музыки
    [SerializeField] private Sprite _imageButtonMusicTrue;
    [SerializeField] private Sprite _imageButtonMusicFalse;

    [SerializeField] private Button _buttonSound;//Кнопка звуков
    [SerializeField] private Button _buttonMusic;//Кнопка музыкти

    private static TweenCallback ww;
    void Start()
    {
        _buttonSound.onClick.AddListener(Sound);//Нажал на кнопку звуки
        _buttonMusic.onClick.AddListener(Music);//Нажал на кнопку музыки
    }
    
    //При открытии окна
    void OnEnable()
    {
        // Y scale 0 flattens the panel, so OpenPanel's scale to 1 makes it grow vertically;
        // OpenPanel has to run after the object is enabled.
        gameObject.transform.localScale = new Vector3(1, 0, 1);//Сворачиваем панель перед открытием
    }

    public void OpenPanel()
    {
        // Buttons stay hidden while the panel opens and only pop in once the panel has reached
        // full size.
        _buttonMusic.transform.localScale = new Vector3(0, 0, 0);//Обнуляем кнопку музыки
        _buttonSound.transform.localScale = new Vector3(0, 0, 0);//Обнуляем кнопку зуков
        
        gameObject.transform.DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete(() => //Появляется панель
        {
            EnableInFormation();//Появляются кнопки
        });
    }

    public void ClosePanel()
    {
        // Runs in sequence: music pops and shrinks, then sound pops and shrinks, then the panel
        // flattens. That is 0.15 + 0.25 + 0.15 + 0.25 + 0.45 = 1.25 s. The object stays active at
        // Y scale 0.
        _buttonMusic.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.15f).OnComplete(() =>//Скейл кнопки Music
        {
           _buttonMusic.transform.DOScale(new Vector3(0f, 0f, 0f), 0.25f).OnComplete(() =>
           {
               _buttonSound.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.15f).OnComplete(() =>//Скейл кнопки Sound
               {
                   _buttonSound.transform.DOScale(new Vector3(0f, 0f, 0f), 0.25f).OnComplete(() =>
                   {
                       gameObject.transform.DOScale(new Vector3(1f, 0f, 1f), 0.45f).OnComplete(() =>//Уменьшения панели
                       {
                       });
                       
                   });
               });
           });
        });
        
    }

    private void Sound()//Включения и выключения кнопки звуки
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1f);//Звук клика по кнопки
        // The flag is read and flipped in the same step, so each click inverts the current state.
        if (Constance.PlaySoundGame)//Если звуки сейчас включены
        {
            Constance.PlaySoundGame = false;//Выключаем звуки
            // The key and the 1/0 values must match wherever "SOUND" is read back.
            PlayerPrefs.SetInt("SOUND", 0);//Записываем в память состояние игрока
            _buttonSound.GetComponent<Image>().sprite = _imageButtonSoundFalse;//Данные замаеняет на ФАЛС
        }
        else
        {
            Constance.PlaySoundGame = true;
            PlayerPrefs.SetInt("SOUND", 1);//Записываем в память состояние игрока
            SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1f);//Звук клика по кнопки
            _buttonSound.GetComponent<Image>().sprite = _imageButtonSoundTrue;//Данные замаеняет на ТРУ
        }
    }

    private void Music()//Включения и выключения кнопки музыки
    {
        if (Constance.PlayMusicGame)//Если музыка сейчас включена
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1f);//Звук клика по кнопки
            Constance.PlayMusicGame = false;//Музыка считается выключенной
            // The key and the 1/0 values must match wherever "MUSIC" is read back.
            PlayerPrefs.SetInt("MUSIC", 0);//Записываем в память состояние игрока
            _buttonMusic.GetComponent<Image>().sprite = _imageButtonMusicFalse;//Данные замаеняет на ФАЛС
            // Called after the flag and the saved value are already updated.
            SoundManager.Instance.PlayMusic(false);
        }
        else
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1f);//Звук клика по кнопки
            Constance.PlayMusicGame = true;//Музыка считается включена
            PlayerPrefs.SetInt("MUSIC", 1);//Записываем в память состояние игрока
            _buttonMusic.GetComponent<Image>().sprite = _imageButtonMusicTrue;//Данные замаеняет на ТРУ
            SoundManager.Instance.PlayMusic(true);
        }
    }

    //При открытии панели появляются кнопки звуки и музыки
    public void EnableInFormation()
    {
        // Reset here as well, so a direct call outside OpenPanel also starts from hidden buttons.
        _buttonMusic.transform.localScale = new Vector3(0, 0, 0);//Обнуляем кнопку Музыки
        _buttonSound.transform.localScale = new Vector3(0, 0, 0);//Обнуляем кнопку Звуки

        _buttonMusic.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f).OnComplete(() =>//Постепенное увеличение кнопки
        {
            _buttonMusic.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).OnComplete(() =>//Постепенное уменьшение кнопки
            {
                _buttonSound.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f).OnComplete(() =>//Постепенное увеличение кнопки
                {
                    _buttonSound.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);//Постепенное уменьшение кнопки
                });
            });
        });
        
        
        if (Constance.PlayMusicGame)//Если музыка включена
        {
            _buttonMusic.GetComponent<Image>().sprite = _imageButtonMusicTrue;//Кнопка на спрайт тру
        }
        else//Если музыка выключена
        {
            _buttonMusic.GetComponent<Image>().sprite = _imageButtonMusicFalse;//Кнопка на спрайт фалс
        }

        if (Constance.PlaySoundGame)//Если звуки включены
        {
            _buttonSound.GetComponent<Image>().sprite = _imageButtonSoundTrue;//Кнопка на спрайт тру
        }
        else//Если звуки выключены
        {
            _buttonSound.GetComponent<Image>().sprite = _imageButtonSoundFalse;//Кнопка на спрайт фалс
        }
    }
}
