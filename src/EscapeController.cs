/*
 * Reacts to the first Escape press only. Depending on the inspector setting, it quits the
 * application or asks the shared scene changer for the title or result scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EscapeController : MonoBehaviour
{
    [SerializeField] EscapeOption escapeOption;
    bool _isEscape = false;
    enum EscapeOption
    {
        Quit,
        Title,
        Result
    }
    // Update is called once per frame
    void Update()
    {
        if (_isEscape) return;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The flag is set first so a repeated press cannot start a second quit or scene
            // change.
            _isEscape = true;
            Escape();
        }
    }

    void Escape()
    {
        switch (escapeOption)
        {
            default:
                break;
            case EscapeOption.Quit:
                Application.Quit();
                break;
            case EscapeOption.Title:
                SceneChangeManager.Instance.SceneChange("TitleScene");
                break;
            case EscapeOption.Result:
                SceneChangeManager.Instance.SceneChange("ResultScene");
                break;
        }
    }
}
