using UnityEngine;
using DG.Tweening;
using UniRx;

public class PlayerMover : MonoBehaviour
{
    SpriteRenderer _spriteRenderer;

    Sequence _sequence;
    // Start is called before the first frame update
    void Start()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();

        _sequence = DOTween.Sequence();
    }

    public void Move(Vector2 toPosition)
    {
        // Killing the previous sequence stops an earlier move from fighting the new one.
        _sequence.Kill();
        _sequence = DOTween.Sequence();

        // Duration is half the distance in seconds, e.g. 4 units takes 2 s.
        float distance = Vector2.Distance(toPosition, transform.position);
        _sequence.Append(transform.DOMove(toPosition, distance * 0.5f).SetEase(Ease.InOutQuad));
    }

    public void Pause()
    {
        // Killing the sequence stops the move tween inside it.
        _sequence.Kill();
    }
}
