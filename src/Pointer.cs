/*
 * Moves this pointer to the input position, clamped to the stage rectangle. A point raycast finds
 * an ISelectAble on the ClickAble layer and highlights it through Detect. A left click selects the
 * hovered object and pauses its mover; the next left click sends it to the pointer and releases
 * it. A line joins the pointer and the selected object. A right click makes the hovered object
 * leave its item. All of this is ignored while isGame is false.
 */
using UniRx;
using UnityEngine;

public class Pointer : MonoBehaviour
{
    [Header("stage")]
    [SerializeField] StageInfo stageInfo;
    IPlayerInput _iPlayerInput;
    ISelectAble _detectedObject;
    ISelectAble _selectedObject;
    LineRenderer _lineRenderer;
    [Header("for debug")]
    [SerializeField] bool _enableDebug;
    [SerializeField] GUISkin _gUISkin;
    int _layerMask;
    // Start is called before the first frame update
    void Start()
    {
        _iPlayerInput = GetComponent<IPlayerInput>();
        // Only true values, meaning press frames, reach the click handlers.
        _iPlayerInput.OnLeftActionObservable.Where(clicked => clicked).Subscribe(clicked => LeftClickAction());
        _iPlayerInput.OnRightActionObservable.Where(clicked => clicked).Subscribe(clicked => RightClickAction());
        _lineRenderer = GetComponent<LineRenderer>();
        _layerMask = LayerMask.GetMask("ClickAble");
    }

    // Update is called once per frame
    void Update()
    {
        if(!GameManager.isGame) return;
        var pointerPos = _iPlayerInput.PointerPositionReactive2D.Value;
        transform.position = CropPosition(pointerPos, stageInfo.stagePosition, stageInfo.stageWidth, stageInfo.stageHeight);
        // Detection runs before the line update, so the hovered object is tracked even while
        // something is selected.
        _detectedObject = DetectSelectAble();
        if(_selectedObject == null)
        {
            _lineRenderer.enabled = false;
            return;
        }
        _lineRenderer.enabled = true;
        // Both ends move one unit along negative z, off the sprites' plane.
        _lineRenderer.SetPosition(0, transform.position + Vector3.back);
        _lineRenderer.SetPosition(1, _selectedObject.tran.position + Vector3.back);
    }

    /// <summary>
    /// Clamps each axis to center ± half the size. With center (0, 0) and width 10, x 7 becomes 5
    /// and x -8 becomes -5.
    /// </summary>
    Vector2 CropPosition(Vector2 targetPos, Vector2 center, float width, float height)
    {
        if(targetPos.x > width / 2 + center.x)
        {
            targetPos.x = width / 2 + center.x;
        }
        else if(targetPos.x < - width / 2 + center.x)
        {
            targetPos.x = - width / 2 + center.x;
        }

        if(targetPos.y > height / 2 + center.y)
        {
            targetPos.y = height / 2 + center.y;
        }
        else if(targetPos.y < - height / 2 + center.y)
        {
            targetPos.y = - height / 2 + center.y;
        }

        return targetPos;
    }

    ISelectAble DetectSelectAble()
    {
        // A zero direction and zero distance make this a point query at the pointer's position.
        var hit = Physics2D.Raycast(transform.position, Vector2.zero, 0, _layerMask);
        // checking nothing colliding
        if(hit.collider == null) return null;

        //ISelectAbleComponent check
        var hitObject = hit.collider.GetComponent<ISelectAble>();
        // checking object has a ISelectable
        if(hitObject == null) return null;
        // The same object as last frame is returned without another Detect call, so highlighting
        // changes only when the hovered object changes.
        if(_detectedObject == hitObject)
        {
            // checking the collider is same object that detected in the previous frame
            return hitObject;
        }

        // The previous object's highlight is cleared before the new one is set.
        if(_detectedObject != null)
        {
            _detectedObject.Detect(false);
        }
        hitObject.Detect(true);
        return hitObject;
    }

    void LeftClickAction()
    {
        if(!GameManager.isGame) return;
        Debug.Log("clicked->Left");
        // Clicks alternate between picking the hovered object and releasing the current selection.
        if(_selectedObject == null)
        {
            if(_detectedObject == null) return;
            _selectedObject = _detectedObject;
            _selectedObject.playerMover.Pause();
            _selectedObject.Select(true);
        }
        else
        {
            // The target is the clamped pointer position, so moves stay inside the stage.
            _selectedObject.playerMover.Move(transform.position);
            _selectedObject.Select(false);
            _selectedObject = null;
        }
    }

    void RightClickAction()
    {
        if(!GameManager.isGame) return;
        Debug.Log("clicked->Right");
        if(_detectedObject == null) return;
        // Acts on the hovered object, not the selected one.
        _detectedObject.playerItemHandler.LeaveItem();
    }
}
