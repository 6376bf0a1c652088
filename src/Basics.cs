/*
	Basics
	======
	Simple tweens.
*/

using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    // Use this for initialization
    void Start()
    {
        // Initializes DOTween before any tween is created, with only errors logged.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Moves cubeA by (-2, 2, 0) from its starting position over one second and then back
        // again; -1 makes the yoyo loop forever.
        var tweener1 = cubeA.DOMove(new Vector3(-2f, 2f, 0f), 1f)
        .SetRelative(true)
        .SetLoops(-1, LoopType.Yoyo);

        // Gives cubeB the same relative yoyo motion through the generic getter/setter tween
        // instead of the Transform shortcut.
        var tweener2 = DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2f, 2f, 0f), 1f)
        .SetRelative(true)
        .SetLoops(-1, LoopType.Yoyo);
    }
}
