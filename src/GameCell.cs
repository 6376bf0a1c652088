/*
 * Declares parameterless or single-int delegate signatures and enums for camera placement, pocket
 * state and target kind; there is no logic here.
 */
using UnityEngine;

public delegate void onEndDelegate();

public delegate void onEditCount(int count);

public delegate void HideButtonBackDelegate();

public delegate void ShowButtonBackDelegate();

public enum eTypeCamera
{
    camera2D,
    cameraGeneralLeft,
    cameraGeneralRight,
    /// <summary>
    /// The six pot values follow eNamePocketBot's order, but they are numbered from 4, not 1.
    /// </summary>
    cameraInCue,
    cameraPot_UpLeft,
    cameraPot_UpCenter,
    cameraPot_UpRight,
    cameraPot_DownLeft,
    cameraPot_DownCenter,
    cameraPot_DownRight,
}

public enum eInPocket
{
    None,
    InPocket,
}

public enum eTarget
{
    None,
    BallTime,
    BallStrike,
    CoinsStrike,
}
