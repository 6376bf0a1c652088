/*
 * Scrolls the main camera sideways across the map by one-finger drag, then lets it glide with
 * inertia after release. Each Update samples the camera speed for other scripts, reads touch input
 * and applies the inertia step. It then clamps x to fixed limits and to the camera position of the
 * last open level. Drag and inertia may pass the map edges by m_OffsetX, and during inertia the
 * camera is pulled halfway back inside the tight bounds each frame. Input is ignored on first
 * start, after a win or while a window is open, and CanScroll gates every drag.
 */
using DG.Tweening;
using UnityEngine;

public class ScrollZoomCamera : MonoBehaviour {
    public static ScrollZoomCamera Instance;
    private bool m_NeedUpdateScrollCameraWithInertia;
    /// <summary>
    /// Magnitude of Camera.velocity, refreshed each Update; EachLevel compares it against 0.2
    /// before accepting a tap.
    /// </summary>
    public float CheckCameraVelocity;

    [SerializeField]
    [Range(0, 1)]
    float m_DecelerationRate = 0.06f;

    private const float PIXEL_PER_UNIT = 100;
    [SerializeField]
    float m_MaxScrollWightUnit = 54.84f;
    [SerializeField]
    float m_MaxScrollHeightUnit = 40.96f;
    [SerializeField]
    float m_OffsetX = 2f;

    float m_MinX, m_MaxX;
    float m_MinOrtographicSize, m_MaxOrtographicSize;

    Vector2 m_CurrentVelocity = Vector2.zero;

    Camera m_Camera;

    public bool CanScroll { get; set; }

    Vector2 m_PreviousFingerPosition;
    /// <summary>
    /// World point under the single touch; with any other touch count it falls back to the screen's
    /// bottom-left corner.
    /// </summary>
    Vector2 m_FingerWorldPosition {
        get {
            if (Input.touchCount == 1)
                return m_Camera.ScreenToWorldPoint(Input.GetTouch(0).position);

            return m_Camera.ScreenToWorldPoint(Vector2.zero);
        }
    }
    private void Awake() {
        Instance = this;
        CanScroll = true;
    }

    void Start() {
        CanScroll = true;
        // The scroll range is centred on 0; 54.84 units gives x from -27.42 to 27.42.
        m_MinX = -m_MaxScrollWightUnit * 0.5f;
        m_MaxX = -m_MinX;
        m_Camera = Camera.main;
        m_MinOrtographicSize = Camera.main.orthographicSize;

        // Picks a maximum orthographic size from the map extent at 100 pixels per unit. On a
        // 1920x1080 screen widthScale is 2.856 and heightScale 3.79, so the else branch gives
        // RoundToInt(5484 / 1920 * 1080) = 3085 and a maximum size of 15.425.
        float widthScale = m_MaxScrollWightUnit * PIXEL_PER_UNIT / Screen.width;
        float heightScale = m_MaxScrollHeightUnit * PIXEL_PER_UNIT / Screen.height;
        float scale;

        if (widthScale >= heightScale)
            scale = m_MaxScrollHeightUnit * PIXEL_PER_UNIT;
        else
            scale = Mathf.RoundToInt(m_MaxScrollWightUnit * PIXEL_PER_UNIT / Screen.width * Screen.height);

        m_MaxOrtographicSize = scale / 2 / PIXEL_PER_UNIT;

        HandleMouseInput();
    }

    void OnEnable() {

    }

    void Update() {
        CheckCameraVelocity = m_Camera.velocity.magnitude;
        // With two fingers down and neither moving, inertia stops; any other touch count goes to
        // the one-finger handler.
        if (Input.touchCount == 2) {
            if (Input.GetTouch(0).phase != TouchPhase.Moved && Input.GetTouch(1).phase != TouchPhase.Moved)
                m_NeedUpdateScrollCameraWithInertia = false;
        }
        else {
            HandleTouchInput();
        }
        if (m_NeedUpdateScrollCameraWithInertia)
            MoveCameraWithInertia();
        // Runs after drag and inertia so the hard limits have the last word each frame.
        CheckMaxPositionCamera();
    }

    void HandleTouchInput() {
        if (ProfilePlayer.GetFirstStart || Constance.Wins || Constance.SomeWindowWasOpen) {
            return;
        }
        if (Input.touchCount == 1) {
            Touch touch = Input.GetTouch(0);

            // Began resets inertia and records the start point, Moved drags, and Ended starts
            // inertia from the velocity of the last drag step.
            if (touch.phase == TouchPhase.Began) {
                if (CanScroll) {
                    m_NeedUpdateScrollCameraWithInertia = false;
                    m_CurrentVelocity = Vector2.zero;
                    m_PreviousFingerPosition = m_FingerWorldPosition;
                }
            }
            else if (touch.phase == TouchPhase.Moved) {
                if (CanScroll) {
                    m_NeedUpdateScrollCameraWithInertia = false;
                    m_CurrentVelocity = Vector2.zero;
                    MoveCameraWithDrag();
                }
                
            }
            else if (touch.phase == TouchPhase.Ended && CanScroll) {
                m_NeedUpdateScrollCameraWithInertia = true;
            }
        }
    }

    void HandleMouseInput() {
        if (ProfilePlayer.GetFirstStart || Constance.Wins || Constance.SomeWindowWasOpen) {
            return;
        }
        if (Input.GetMouseButtonDown(0)) {
            if (CanScroll) {
                m_NeedUpdateScrollCameraWithInertia = false;
                m_CurrentVelocity = Vector2.zero;
                m_PreviousFingerPosition = m_FingerWorldPosition;
            }
        }
        else if (Input.GetMouseButton(0)) {
            if (CanScroll) {
                m_NeedUpdateScrollCameraWithInertia = false;
                m_CurrentVelocity = Vector2.zero;
                MoveCameraWithDrag();
            }
        }
        else if (Input.GetMouseButtonUp(0) && CanScroll) {
            m_NeedUpdateScrollCameraWithInertia = true;
        }
    }

    public void StopMoveCamera() {
        m_CurrentVelocity = new Vector2(0f, 0f);
    }

    void MoveCameraWithDrag() {
        Vector3 delta = new Vector3(0f, 0f, 0f);
        m_CurrentVelocity = Vector2.zero;
        delta = m_FingerWorldPosition - m_PreviousFingerPosition;
        // Velocity is the world delta divided by 1 + frame time; 0.5 units at 0.016 s gives about
        // 0.492. The camera moves opposite to the finger, and the previous point is re-read after
        // the move, in the camera's new frame.
        m_CurrentVelocity = delta / (1 + Time.unscaledDeltaTime);
        SetCameraPositionWithOffset(m_Camera.transform.position - delta);
        m_PreviousFingerPosition = m_FingerWorldPosition;
    }
    void MoveCameraWithInertia() {
        float linearDamping = 0;
        // Damping per frame is exp(-dt / (1 - rate)); with rate 0.06 and dt 0.016 it is about
        // 0.983. The glide therefore shrinks geometrically, and only its x part is kept.
        linearDamping = Mathf.Exp(-Time.unscaledDeltaTime / (1 - m_DecelerationRate));

        m_CurrentVelocity = new Vector2(m_CurrentVelocity.x, 0);
        m_CurrentVelocity *= linearDamping;

        SetCameraPositionWithOffset(m_Camera.transform.position - new Vector3(m_CurrentVelocity.x, 0));

        LimitBoundsWhileMoveWithInertia(ref m_CurrentVelocity, linearDamping);
    }
    /// <summary>
    /// y is forced to 0 and z kept, so the camera only moves along x.
    /// </summary>
    void SetCameraPositionWithOffset(Vector2 position)
    {
        Vector2 newPosSet = Vector2.zero;
        newPosSet = ApplyBoundsWithOffset(position);
        m_Camera.transform.position = new Vector3(newPosSet.x, 0, m_Camera.transform.position.z);
    }
    void SetCameraPosition(Vector2 position) {
        Vector2 newPosSet = Vector2.zero;
        newPosSet = ApplyBounds(position);
        m_Camera.transform.position = new Vector3(newPosSet.x, 0, m_Camera.transform.position.z);
    }
    /// <summary>
    /// Clamps x so the visible width stays inside m_MinX..m_MaxX. With orthographic size 5 on 16:9
    /// the view is 17.78 wide, so x is held within about -18.53..18.53. If the view is wider than
    /// the range, Min runs last and the right bound wins.
    /// </summary>
    Vector2 ApplyBounds(Vector2 position) {
        float orthographicHeight = 0;
        orthographicHeight = m_Camera.orthographicSize * 2;

        float orthographicWidth = 0;
        orthographicWidth = Screen.width / (float)Screen.height * orthographicHeight;

        position.x = Mathf.Max(position.x,
                               m_MinX + orthographicWidth * 0.5f);
        position.y = 0;
        position.x = Mathf.Min(position.x,
                               m_MaxX - orthographicWidth * 0.5f);
        position.y = 0;
        return position;
    }
    Vector2 ApplyBoundsWithOffset(Vector2 position) {
        float orthographicHeight = m_Camera.orthographicSize * 2;
        float orthographicWidth = Screen.width / (float)Screen.height * orthographicHeight;

        // Both bounds have m_OffsetX of slack, so this path can pass either edge by up to
        // m_OffsetX units.
        position.x = Mathf.Max(position.x,
                               m_MinX - m_OffsetX + orthographicWidth * 0.5f);
        position.y = 0;
        position.x = Mathf.Min(position.x,
                               m_MaxX + m_OffsetX - orthographicWidth * 0.5f);
        position.y = 0;
        return position;
    }

    float ApplyOrtographicsSize(float size) {
        size = Mathf.Min(size, m_MaxOrtographicSize);
        size = Mathf.Max(size, m_MinOrtographicSize);
        return size;
    }

    /// <summary>
    /// When inertia leaves the camera outside the tight bounds, velocity gets an extra damping
    /// factor and the camera moves halfway to the bounded x. This gives a spring-back over a few
    /// frames.
    /// </summary>
    void LimitBoundsWhileMoveWithInertia(ref Vector2 velocity, float linearDamping) {
        Vector2 newPosSet = Vector2.zero;
        newPosSet = ApplyBounds(m_Camera.transform.position);

        Vector3 boundedPosition = Vector2.zero;
        boundedPosition = new Vector3(newPosSet.x, 0, m_Camera.transform.position.z);

        if (m_Camera.transform.position.x < boundedPosition.x ||
           (m_Camera.transform.position.x > boundedPosition.x ||
            m_Camera.transform.position.y < boundedPosition.y ||
            m_Camera.transform.position.y > boundedPosition.y)) {
            velocity = velocity * linearDamping;
            m_Camera.transform.position = Vector3.Lerp(new Vector3(m_Camera.transform.position.x, 0, m_Camera.transform.position.z),
                                                  new Vector3(boundedPosition.x, 0, boundedPosition.z),
                                                  0.5f);

        }
    }

    /// <summary>
    /// Hard clamps applied after all movement: x stays within -5.85..186.2 and never passes the
    /// camera position MenuController gives for the last open level. That last check runs after the
    /// others, so it wins.
    /// </summary>
    private void CheckMaxPositionCamera() {
        if (m_Camera.transform.position.x <= -5.85f) {
            m_Camera.transform.position = new Vector3(-5.85f,
                       m_Camera.transform.position.y, m_Camera.transform.position.z);
        }
        if (m_Camera.transform.position.x >= 186.2f) {
            m_Camera.transform.position = new Vector3(186.2f, m_Camera.transform.position.y, m_Camera.transform.position.z);
        }
        if (m_Camera.transform.position.x >= MenuController.Instance.GetPositionCamera(ProfilePlayer.GetLastOpenLevel).x) {
            m_Camera.transform.position = new Vector3(
                MenuController.Instance.GetPositionCamera(ProfilePlayer.GetLastOpenLevel).x, m_Camera.transform.position.y, m_Camera.transform.position.z);
        }
    }
}
