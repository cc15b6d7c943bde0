using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Hands off to the scene named in the inspector as soon as it starts.
/// </summary>
public class TestSceneChange : MonoBehaviour
{
    [SerializeField] string _nextScene;
    // Start is called before the first frame update
    void Start()
    {
        SceneChangeManager.Instance.SceneChange(_nextScene);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
