/*
	Sequences
	=========
	Sequence of move, rotate and scale tweens that yoyos four times.
*/

using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        Sequence s = DOTween.Sequence();
        s.Append(target.DOMoveY(2f, 1f));
        s.Join(target.DORotate(new Vector3(0, 135, 0), 1f));
        s.Append(target.DOScaleY(0.2f, 1f));
        // This is inserted at time 0 and lasts the whole sequence (2 seconds), so the X move runs
        // alongside both appended steps.
        s.Insert(0, target.DOMoveX(4f, s.Duration()).SetRelative());
        // Four Yoyo loops play the sequence forward, back, forward and back.
        s.SetLoops(4, LoopType.Yoyo);
    }
}
