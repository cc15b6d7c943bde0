/*
 * A lazily created scene changer that persists across scenes. SceneChange ignores calls while a
 * change is in progress. Otherwise it picks a random eyecatch sprite and tweens the material's
 * threshold from 1 to 0 over the fade time. After the fade and wait time it loads the scene,
 * tweens the threshold back to 1, and only then accepts new calls.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneChangeManager : MonoBehaviour
{
    private bool _isSceneChanging = false;
    [SerializeField] Image _iCatchImage;
    [SerializeField]float _fadeTime;
    [SerializeField]float _waitTime;
    [SerializeField] Ease easingTipe;
    [SerializeField] List<Sprite> _iCatchImages;
    static SceneChangeManager _instance;

    //singleton
    public static SceneChangeManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // With no instance, the prefab is loaded from Resources and created. Start then
                // marks it to survive scene loads.
                _instance = Instantiate(Resources.Load<GameObject>("prefabs/SceneChangeManager")).GetComponent<SceneChangeManager>();
            }
            return _instance;
        }       
    }

    void Start()
    {
        DontDestroyOnLoad(this);
        // The threshold starts at 1, which the change then tweens to 0 and back.
        _iCatchImage.material.SetFloat("_Threshold", 1f);
    }

    public void SceneChange(string nextScene)
    {
        if (_isSceneChanging) return;
        StartCoroutine(SceneChangeCoroutine(nextScene));
    }

    IEnumerator SceneChangeCoroutine(string nextScene)
    {
        _isSceneChanging = true;
        // With no eyecatch sprites, the image keeps its current sprite.
        if(_iCatchImages.Count > 0)
        {
            _iCatchImage.sprite = _iCatchImages[Random.Range(0, _iCatchImages.Count)];
        }
        _iCatchImage.material.DOFloat(0f, "_Threshold", _fadeTime).SetEase(easingTipe);
        yield return new WaitForSeconds(_fadeTime);
        yield return new WaitForSeconds(_waitTime);
        // The coroutine keeps running after the load because this object persists.
        SceneManager.LoadScene(nextScene);
        _iCatchImage.material.DOFloat(1f, "_Threshold", _fadeTime).SetEase(easingTipe);
        yield return new WaitForSeconds(_fadeTime);
        // The flag clears only after the fade back, so calls made during it are dropped.
        _isSceneChanging = false;
    }
}
