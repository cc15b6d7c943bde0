/*
 * Keeps a single title music object alive across scene loads until GameScene loads. A later copy
 * finds the instance already set and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleBGMController : MonoBehaviour
{
    static TitleBGMController instance;
    // Start is called before the first frame update
    void Start()
    {
        // A destroyed instance compares equal to null under Unity's equality, so after GameScene
        // the next copy becomes the instance.
        if(instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        SceneManager.sceneLoaded += SceneLoaded;
        DontDestroyOnLoad(this.gameObject);
    }

    void SceneLoaded(Scene nextScene, LoadSceneMode mode)
    {
        if(nextScene.name == "GameScene")
        {
            // The handler is removed from the static event before the object is destroyed.
            SceneManager.sceneLoaded -= SceneLoaded;
            Destroy(this.gameObject);
        }
    }
}
