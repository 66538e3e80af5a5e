using DG.Tweening;
using UnityEngine;

/// <summary>
/// Sequences tween example. Check the script for extra options
/// </summary>
public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        // Create a sequence
        Sequence mySequence = DOTween.Sequence();

        // mySequence will move, rotate and then scale target
        // Notice that this will be played in the order that the methods are called
        mySequence.Append(target.DOMoveY(2, 1));
        // Join causes the tween to be inserted at the same time the previous one starts.
        // Insert puts it at the specified time. 
        mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        mySequence.Append(target.DOScaleY(0.2f, 1));

        mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative());

        // Loops applied to a sequence will loop the whole sequence
        mySequence.SetLoops(4, LoopType.Yoyo);
    }
}
