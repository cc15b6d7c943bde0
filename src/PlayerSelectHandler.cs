using UniRx;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Contract for things the pointer can detect and select and then command.
/// </summary>
public interface ISelectAble
{
    void Detect(bool flag);
    void Select(bool flag);
    Transform tran { get; }
    PlayerMover playerMover { get; }
    PlayerItemHandler playerItemHandler { get; }
}

public class PlayerSelectHandler : MonoBehaviour, ISelectAble
{
    /// <summary>
    /// Assigned in Start; null before then.
    /// </summary>
    public Transform tran { get; private set; }
    public PlayerMover playerMover { get; private set; }
    public PlayerItemHandler playerItemHandler { get; private set; }

    private bool _isSelected;
    private bool _isDetected;

    // Start is called before the first frame update
    void Start()
    {
        tran = transform;
        playerMover = GetComponent<PlayerMover>();
        playerItemHandler = GetComponent<PlayerItemHandler>();
    }

    /// <summary>
    /// プレイヤーが選択されているか
    /// </summary>
    /// <param name="flag">true選択 false:選択解除</param>
    public void Select(bool flag)
    {
        _isSelected = flag;

        // Deselecting only clears the flag; the squash plays only on selection.
        if (!_isSelected) return;

        // Vertical squash as feedback when selected. A running squash is completed first, so the new
        // one starts and ends at the rest scale.
        transform.DOComplete();
        transform.DOPunchScale(-Vector3.up * 0.3f, 0.28f, 12, 1f).SetEase(Ease.InOutSine);
    }

    /// <summary>
    /// プレイヤーが検出されているか
    /// </summary>
    /// <param name="flag">true:検出 false:未検出</param>
    public void Detect(bool flag)
    {
        // Stored only; nothing here reads it yet.
        _isDetected = flag;
    }
}
