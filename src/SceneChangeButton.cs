/*
 * Button handler that plays an optional click sound, then asks the SceneChangeManager singleton to
 * load the scene named in nextScene.
 */
using UnityEngine;

public class SceneChangeButton : MonoBehaviour
{
    [SerializeField]
    string nextScene;
    [SerializeField]
    AudioClip _se_button;
    AudioSource _audioSource;

    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    public void Clicked()
    {
        if (_se_button != null)
        {
            _audioSource.PlayOneShot(_se_button);
        }
        SceneChangeManager.Instance.SceneChange(nextScene);
    }
}
