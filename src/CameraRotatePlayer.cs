/*
 * Rotates a player object that carries two cameras, and sets their view from user drags. OnEnable
 * resets the object to zero local rotation and gives the left and right cameras fixed, mirrored
 * local rotations. Each frame, Update passes any input other than a two-finger touch to
 * HandleTouchInput. On a single-finger drag, HandleTouchInput calls RotateCuePlayer unless a
 * window is open or an aim, power or spin control is being touched. RotateCuePlayer turns the
 * object about its z axis by the horizontal mouse axis and sets the active camera's field of view
 * from the new angle. ChangeMaskCamera switches both cameras between two culling masks.
 */
using DG.Tweening;
using UnityEngine;

public class CameraRotatePlayer : MonoBehaviour
{
    /// <summary>
    /// RotateCuePlayer gives the left camera priority: the right camera's field of view changes
    /// only while the left camera's object is inactive.
    /// </summary>
    [SerializeField] private Camera _cameraRight;
    [SerializeField] private Camera _cameraLeft;
    [SerializeField] private LayerMask _watchCueMask;
    [SerializeField] private LayerMask _noWatchCueMask;

    private void OnEnable()
    {

        // Assigning eulerAngles replaces the whole quaternion, so the rotation read here is fully
        // overwritten and the object always ends at zero local rotation.
        var playerRotation = _cameraLeft.transform.rotation;
        playerRotation.eulerAngles = new Vector3(0, 0, 0);
        gameObject.transform.localRotation = playerRotation;

        var rightCameraRotation = _cameraRight.transform.rotation;
        // The cameras get mirrored yaw (304 = 360 - 56) and opposite rolls of 90 and 270 degrees.
        rightCameraRotation.eulerAngles = new Vector3(0, 304, 90);
        _cameraRight.transform.localRotation = rightCameraRotation;

        var leftCameraRotation = _cameraLeft.transform.rotation;
        leftCameraRotation.eulerAngles = new Vector3(0, 56, 270);
        _cameraLeft.transform.localRotation = leftCameraRotation;
    }

    /// <summary>
    /// Applies the same mask to both cameras: true selects _watchCueMask and false selects
    /// _noWatchCueMask.
    /// </summary>
    public void ChangeMaskCamera(bool watchCueOrNo)
    {
        if (watchCueOrNo)
        {
            _cameraLeft.cullingMask = _watchCueMask;
            _cameraRight.cullingMask = _watchCueMask;
        }
        else
        {
            _cameraLeft.cullingMask = _noWatchCueMask;
            _cameraRight.cullingMask = _noWatchCueMask;
        }

    }
    


    private void Update() {
        
        // Any touch count other than two goes to HandleTouchInput, including zero.
        if (Input.touchCount == 2){
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                // Compares the finger spacing now with the spacing one frame earlier (position
                // minus deltaPosition), so the difference is positive when the fingers spread
                // apart.
                var prevMagnitude = (Input.GetTouch(0).position - Input.GetTouch(1).position).magnitude;
                var currentMagnitude= (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition)).magnitude;
                var difference = prevMagnitude - currentMagnitude;
                
                if (difference > 0)
                {
                }
            }
        } else {
            HandleTouchInput();
        }
    }

    /// <summary>
    /// The rotation is applied to the world rotation, but the field-of-view mapping reads the local
    /// z angle, which Unity reports in the range [0, 360).
    /// </summary>
    public void RotateCuePlayer()
    {

            var rotation = this.gameObject.transform.rotation;
            float dragX = 0;
            // Only mostly horizontal drags have an effect; when |Mouse Y| >= |Mouse X|, rotation
            // and field of view stay unchanged.
            if (Mathf.Abs(Input.GetAxis("Mouse X")) > Mathf.Abs(Input.GetAxis("Mouse Y")))
            {
                dragX = Input.GetAxis("Mouse X");
                rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y,
                     rotation.eulerAngles.z + dragX);
                this.gameObject.transform.rotation = rotation;
                // range is 0.1 degrees per step, and each step moves the field of view by 3.5/900.
                // The field of view therefore changes by 3.5 across every 90 degrees, about 0.039
                // per degree.
                var range = 90f / 900f;
                float MaxFOV = 31.5f;
                float MinFOV = 28f;
                var differenceFOV = MaxFOV - MinFOV;
                var stepForChange = differenceFOV / 900;
                
                // The left camera uses the same 31.5 and 28 bounds as the right camera, kept in
                // its own variables.
                float MaxFOVLeft = 31.5f;
                float MinFOVLeft = 28f;
                var differenceFOVLeft = MaxFOVLeft - MinFOVLeft;
                var stepForChangeLeft = differenceFOVLeft / 900;
                
                // change fov Left IN A
                if (_cameraLeft.gameObject.activeSelf)
                {
                    // The field of view is widest (31.5) at 0 and 180 degrees and narrowest (28)
                    // at 90 and 270 degrees, with a linear change in between. For example, z = 45
                    // gives count 450 and 31.5 - 450 * 3.5/900 = 29.75.
                    if (this.gameObject.transform.localRotation.eulerAngles.z == 0)
                    {
                        _cameraLeft.fieldOfView = MaxFOVLeft;
                    }
                    else if (this.gameObject.transform.localRotation.eulerAngles.z == 90)
                    {
                        _cameraLeft.fieldOfView = MinFOVLeft;
                    }
                    else if (this.gameObject.transform.localRotation.eulerAngles.z == 180)
                    {
                        _cameraLeft.fieldOfView = MaxFOVLeft;
                    }
                    else if (this.gameObject.transform.localRotation.eulerAngles.z == 270)
                    {
                        _cameraLeft.fieldOfView = MinFOVLeft;
                    }
                    else if (this.gameObject.transform.localRotation.eulerAngles.z > 0 && this.gameObject.transform.localRotation.eulerAngles.z < 90)
                    {
                        float count = this.gameObject.transform.localRotation.eulerAngles.z / range;
                        float value = MaxFOVLeft - stepForChangeLeft * count;
                        _cameraLeft.fieldOfView = value;
                    }
                    else if (this.gameObject.transform.localRotation.eulerAngles.z > 90 && this.gameObject.transform.localRotation.eulerAngles.z <= 180)
                    {
                        // Measures the angle past 90 degrees, so the field of view rises back from
                        // 28. For example, z = 135 gives 45 / 0.1 = 450 steps and 28 + 1.75 =
                        // 29.75.
                        var positiveDifferenceRotation = Mathf.Abs(90 - this.gameObject.transform.localRotation.eulerAngles.z);
                        var countR = positiveDifferenceRotation / range;
                        var value = MinFOVLeft + stepForChangeLeft * countR;
                        _cameraLeft.fieldOfView = value;
                    }
                    else if (this.gameObject.transform.localRotation.eulerAngles.z > 180 && this.gameObject.transform.localRotation.eulerAngles.z < 270)
                    {
                        // Past 180 degrees the field of view falls again, from 31.5 toward 28 at
                        // 270 degrees.
                        var positiveDifferenceRotation = Mathf.Abs(180 - this.gameObject.transform.localRotation.eulerAngles.z);
                        var countR = positiveDifferenceRotation / range;
                        var value = MaxFOVLeft - stepForChangeLeft * countR;
                        _cameraLeft.fieldOfView = value;
                    }
                    else
                    {
                        if (this.gameObject.transform.localRotation.eulerAngles.z > 270 &&
                            this.gameObject.transform.localRotation.eulerAngles.z < 360)
                        {
                            // Past 270 degrees it rises from 28 back toward 31.5 at 360 degrees,
                            // which closes the cycle at 0.
                            var positiveDifferenceRotation = Mathf.Abs(270 -
                                this.gameObject.transform.localRotation.eulerAngles.z);
                            var countR = positiveDifferenceRotation / range;
                            var value = MinFOVLeft + stepForChangeLeft * countR;
                            _cameraLeft.fieldOfView = value;
                        }
                    }
                }
                else
                    // change FOV for right IN A
                if (_cameraRight.gameObject.activeSelf)
                {
                    // Uses the same angle-to-field-of-view mapping as the left camera, with MaxFOV
                    // and MinFOV as bounds.
                    if (this.gameObject.transform.localRotation.eulerAngles.z == 0)
                    {
                        _cameraRight.fieldOfView =MaxFOV;
                    }
                    else if (this.gameObject.transform.localRotation.eulerAngles.z == 90)
                    {
                        _cameraRight.fieldOfView = MinFOV;
                    }
                    else if (this.gameObject.transform.localRotation.eulerAngles.z == 180)
                    {
                        _cameraRight.fieldOfView =  MaxFOV;
                    }
                    else if (this.gameObject.transform.localRotation.eulerAngles.z == 270)
                    {
                        _cameraRight.fieldOfView =  MinFOV;
                    }
                    else if (this.gameObject.transform.localRotation.eulerAngles.z > 0 && this.gameObject.transform.localRotation.eulerAngles.z < 90)
                    {
                        float count = this.gameObject.transform.localRotation.eulerAngles.z / range;
                        float value =  MaxFOV - stepForChange * count;
                        _cameraRight.fieldOfView = value;
                    }
                    else if (this.gameObject.transform.localRotation.eulerAngles.z > 90 && this.gameObject.transform.localRotation.eulerAngles.z <= 180)
                    {
                        var positiveDifferenceRotation = Mathf.Abs(90 - this.gameObject.transform.localRotation.eulerAngles.z);
                        var countR = positiveDifferenceRotation / range;
                        var value = MinFOV + stepForChange * countR;
                        _cameraRight.fieldOfView = value;
                    }
                    else if (this.gameObject.transform.localRotation.eulerAngles.z > 180 && this.gameObject.transform.localRotation.eulerAngles.z < 270)
                    {
                        var positiveDifferenceRotation = Mathf.Abs(180 - this.gameObject.transform.localRotation.eulerAngles.z);
                        var countR = positiveDifferenceRotation / range;
                        var value =  MaxFOV - stepForChange * countR;
                        _cameraRight.fieldOfView = value;
                    }
                    else
                    {
                        if (this.gameObject.transform.localRotation.eulerAngles.z > 270 &&
                            this.gameObject.transform.localRotation.eulerAngles.z < 360)
                        {
                            var positiveDifferenceRotation = Mathf.Abs(270 -
                                this.gameObject.transform.localRotation.eulerAngles.z);
                            var countR = positiveDifferenceRotation / range;
                            var value =  MinFOV + stepForChange * countR;
                            _cameraRight.fieldOfView = value;
                        }
                    }
                }
                
                
            }
    }
    
    private void HandleTouchInput()
    {
        // There is no rotation while a window is open or when there is anything other than exactly
        // one touch.
        if (Constance.SomeWindowWasOpen)
            return;

        if (Input.touchCount != 1)
            return;

        var finger0 = Input.GetTouch(0);

        if (finger0.phase == TouchPhase.Began)
        {
            
        }
        else if (finger0.phase == TouchPhase.Moved)
        {
            // A drag rotates only when no aim, strike-power or spin control is being touched, so
            // dragging one of those controls does not also turn the view.
            if (!Constance.SlowAimTouch && !Constance.StrikePowerTouch && !Constance.SpinControllerTouch)
                this.RotateCuePlayer();
        }
        else if (finger0.phase == TouchPhase.Ended || finger0.phase == TouchPhase.Canceled)
        {
        }
    }

    private void HandleMouseInput()
    {
        // Mouse counterpart of HandleTouchInput under the same window and control checks. The
        // press frame takes the first branch, so rotation starts on the following frames while the
        // left button is held.
        if (Constance.SomeWindowWasOpen)
            return;
        if (Input.GetMouseButtonDown(0))
        {
            
        }
        else if (Input.GetMouseButton(0) && !Constance.SlowAimTouch && !Constance.StrikePowerTouch && !Constance.SpinControllerTouch)
        {
            this.RotateCuePlayer();
        }
        else if (Input.GetMouseButtonUp(0))
        {
        }
    }
}
