using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NoInternetConnectionStartMenu : MonoBehaviour
{
    [SerializeField] private Button _buttonOk;//Кнопка для закрытия окна
    [SerializeField] private GameObject _bg;//Фон под окном

    void Start()
    {
        _buttonOk.onClick.AddListener(ClickButtonOk);//Закрываем окно
    }

    void OnEnable()
    {
        GetComponent<Image>().color = new Color32(0, 0, 0, 0);//Прозрачность фона который лежит под окном
        // Parked three screen heights off-screen so the slide to Y 0 below starts out of view.
        _bg.transform.localPosition = new Vector3(0,Screen.height * 3,0);//Выводим окно за пределы экрана

        // Steps run in order: the backdrop fades in over 0.5 s, and only then does the window
        // slide in.
        GetComponent<Image>().DOColor(new Color32(0, 0, 0, 147), 0.5f).OnComplete(() =>//Открываем окно
        {
            _bg.transform.DOLocalMoveY(0, 1f);
        });
    }
    
    //Функция для закрытие окна
    private void ClickButtonOk()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.ClickOnTheButtonLevel, 1f);//Звук клика по кнопки
        
        _bg.transform.DOLocalMoveY(-Screen.height * 3, 1f).OnComplete(() =>//Выключаем окно
        {
            GetComponent<Image>().DOColor(new Color32(0, 0, 0, 0), 0.95f).OnComplete(() =>
            {
                // Cleared only after the slide-out and the backdrop fade have both finished, 1.95
                // s after the click.
                Constance.SomeWindowWasOpen = false;//Информация что ниодно окно не открыто
                gameObject.SetActive(false);
            });
           
        });
    }
}
