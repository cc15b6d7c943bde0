/*
 * Player input contract: two bool action streams and a reactive pointer position.
 */
using UniRx;
using UnityEngine;

public interface IPlayerInput
{
    IObservable<bool> OnLeftActionObservable { get; }
    IObservable<bool> OnRightActionObservable { get; }
    ReactiveProperty<Vector2> PointerPositionReactive2D { get; set; }
}
