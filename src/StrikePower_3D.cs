/*
 * Turns a vertical drag on the power control into a cue strike. OnMouseDown, allowed only when
 * CanStrike is set and no window is open, records the pointer's world y and the board cue and
 * detector positions. While the pointer is held, Update moves Cue with the pointer, clamped
 * between InitialPosition and EndPosition, slides CueInBoard toward the detector and brightens the
 * indicator. In Trick mode, OnMouseUp converts the pull into WhiteBallController Steps and
 * strikes, and DOTween animates the cue and color back.
 */
using DG.Tweening;
using UnityEngine;

public class StrikePower_3D : MonoBehaviour
{
    [SerializeField] private SpinController _pointStrikeWhiteBall;
    [SerializeField] private Camera _Camera;
    [SerializeField] private GameObject WhiteBall;
    [SerializeField] private GameObject ColorIndicatorImage;
    [SerializeField] private GameObject EndPosition;
    [SerializeField] private GameObject Cue;
    [SerializeField] private GameObject CueInBoard;
    [SerializeField] private GameObject PositionDetection; // позиция определения забития

    Vector3 InitialPosition;
    Vector3 StartPosition;
    float InitialPositionY;
    Color InitialColor;

    public bool CanStrike { get; set; }
    public bool WasStrike { get; set; }

    public Vector3 StartPositionCueBeforeStrikePlayer { get; set; }
    
    /// <summary>
    /// Captured on press; Update measures every board-cue move from these instead of from the
    /// current position.
    /// </summary>
    Vector3 InitialCuePosition;
    Vector3 InitialCuePositionDetector;

    public  bool mouseDown;

    Coroutine ShowBotPowerStrike;

    public bool PlayerSelectPocket { get; set; }

    private void OnEnable()
    {
        PlayerSelectPocket = false;
        InitialPosition = Cue.transform.position;
        StartPosition = Cue.transform.position;
        SetIndicatorColor();
        // Overrides the color SetIndicatorColor just set, so InitialColor, the color tweened back
        // to after a strike, is grey 150 with alpha 155.
        ColorIndicatorImage.GetComponent<SpriteRenderer>().color = new Color32(150, 150, 150, 155);
        InitialColor = ColorIndicatorImage.GetComponent<SpriteRenderer>().color;
        CanStrike = true;
    }

    Coroutine TrainingStrikeCoroutine;

    private void OnMouseDown()
    {
        if (CanStrike & !Constance.SomeWindowWasOpen) 
        {
            Constance.StrikePowerTouch = true;
            if (Constance.TrickShotGameMode != "3D")
            {
                WhiteBallController.Instance.ChangeCamera2DOr3D();
            }
            _pointStrikeWhiteBall.HideController();
            mouseDown = true;
            ColorIndicatorImage.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            // Remembers where the drag starts, the pointer's height, so the board cue and detector
            // can be placed relative to it.
            StartPositionCueBeforeStrikePlayer = CueInBoard.transform.position;
            InitialPositionY = _Camera.ScreenToWorldPoint(Input.mousePosition).y;

            InitialCuePosition = CueInBoard.transform.position;
            InitialCuePositionDetector = PositionDetection.transform.position;
        }
    }

    private void OnMouseUp()
    {
        // Release is handled only in "Trick" mode; in any other mode nothing here runs and
        // StrikePowerTouch stays true.
        if (CanStrike && Constance.GameMode == "Trick")
        {
            Constance.StrikePowerTouch = false;
                // Pull as a fraction of the full track times 72, truncated: a pull halfway to
                // EndPosition gives 36, and a pull of a few hundredths gives 0.
                WhiteBallController.Instance.Steps = (int)(72 * Mathf.Abs((Cue.transform.position.y - InitialPosition.y) / (EndPosition.transform.position.y - InitialPosition.y)));
                if (WhiteBallController.Instance.Steps != 0)
                {
                    WhiteBallController.Instance.Strike();
                    Cue.transform.DOMove(InitialPosition, 1.6f);
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().DOColor(InitialColor, 1.2f);
                    ColorIndicatorImage.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
                }
                else
                {
                    // A zero pull cancels without striking, letting the player press again.
                    mouseDown = false;
                }
        } 
    }

    private void Update()
    {
        if (mouseDown & CanStrike)
        {
            Vector3 cuePosition = Cue.transform.position;
            // Pointer movement since the press, added to the cue's rest height: with rest y 0 and
            // the pointer moved 0.5 lower, targetY is -0.5.
            float targetY = InitialPosition.y + (_Camera.ScreenToWorldPoint(Input.mousePosition).y - InitialPositionY);
            // When targetY lands exactly on either bound, none of the branches runs and the cue
            // stays where it was.
            if (targetY < InitialPosition.y && targetY > EndPosition.transform.position.y)
            {
                cuePosition.y = targetY;
                Cue.transform.position = cuePosition;
            }
            else if (targetY > InitialPosition.y)
            {
                Cue.transform.position = InitialPosition;
            }
            else if (targetY < EndPosition.transform.position.y)
            {
                Vector3 cueAtEnd = Cue.transform.position;
                cueAtEnd.y = EndPosition.transform.position.y;
                Cue.transform.position = cueAtEnd;
            }

            // Moves the board cue a tenth of the pull toward the detector, never past it: a pull
            // of 2 gives 0.2 units.
            CueInBoard.transform.position = Vector3.MoveTowards(InitialCuePosition, InitialCuePositionDetector, (InitialPosition.y - Cue.transform.position.y) / 10);
            SetIndicatorColor();
        }      
    }

    void SetIndicatorColor()
    {
        // Pull 0 gives 150/255, about 0.59; each unit of pull adds 45/255, reaching 1 at a pull of
        // about 2.33.
        float brightness = (Mathf.Abs(Cue.transform.position.y - InitialPosition.y) * 45 + 150) / 255;
        Color newColor = ColorIndicatorImage.GetComponent<SpriteRenderer>().color;
        newColor.r = brightness;
        newColor.g = brightness;
        newColor.b = brightness;
        ColorIndicatorImage.GetComponent<SpriteRenderer>().color = newColor;
    }
}
