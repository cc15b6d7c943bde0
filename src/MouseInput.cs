/*
 * Mouse source for IPlayerInput. Each frame, a button's stream gets true on the frame it is
 * pressed and false otherwise. The cursor's world position is written to a reactive property.
 */
using UniRx;
using UnityEngine;

public class MouseInput : MonoBehaviour, IPlayerInput
{
    public IObservable<bool> OnLeftActionObservable => OnLeftAction;
    Subject<bool> OnLeftAction = new Subject<bool>();
    public IObservable<bool> OnRightActionObservable => OnRightAction;
    Subject<bool> OnRightAction = new Subject<bool>();

    public ReactiveProperty<Vector2> PointerPositionReactive2D { get; set; } = new ReactiveProperty<Vector2>();

    // Update is called once per frame
    void Update()
    {
        //LeftClickAction
        if(Input.GetMouseButtonDown(0))
        {
            // Because false is sent on every other frame, subscribers filter for true to react
            // only to presses, as Pointer does.
            OnLeftAction.OnNext(true);
        }
        else
        {
            OnLeftAction.OnNext(false);
        }

        //RightClickAction
        if (Input.GetMouseButtonDown(1))
        {
            OnRightAction.OnNext(true);
        }
        else
        {
            OnRightAction.OnNext(false);
        }

        //PointingPositionAction
        Vector3 mousePosition = Input.mousePosition;
        // Needs a camera tagged MainCamera. The world point is narrowed to Vector2, dropping z.
        PointerPositionReactive2D.Value = Camera.main.ScreenToWorldPoint(mousePosition);
    }
}
