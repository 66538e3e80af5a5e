using DG.Tweening;
using UnityEngine;

/// <summary>
/// <para>Basic DOTween tween example. Check the script for extra options</para>
/// Use this to learn more about the differences between the DOTween methods for Unity's transform
/// </summary>
public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    void Start()
    {
        // Init Tweeners (optional, otherwise DOTween will be initialized automatically when you create your first tween)
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Move cubeA up and down (you can change its speed even after creating it)
        cubeA.DOMove(new Vector3(-2f, 2, 0f), 1)
            .SetRelative()
            .SetLoops(-1, LoopType.Yoyo);

        // Move cubeB up and down
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2f, 2, 0f), 1)
            .SetRelative()
            .SetLoops(-1, LoopType.Yoyo);
    }
}
