using UnityEngine;

/// <summary>
/// Empty placeholder; both methods have no body.
/// </summary>
public class PlayerAnimationHandler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
