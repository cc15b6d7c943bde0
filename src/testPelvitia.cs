using UnityEngine;

/// <summary>
/// Logs one greeting at start and does nothing else.
/// </summary>
public class testPelvitia : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Hello, Pelvitia.");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
