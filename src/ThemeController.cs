using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UniRx;
using UnityEngine;

/// <summary>
/// Theme scene: the first click draws random theme colours, spins the bottle and moves to the game.
/// </summary>
public class ThemeController : MonoBehaviour
{
    IPlayerInput _iPlayerInput;
    [SerializeField] GameObject _bottle;
    [SerializeField] SpriteRenderer _waterSprite;
    bool _isTheme;
    AudioSource _audioSource;
    [SerializeField] AudioClip _se_decide;
    // Start is called before the first frame update
    void Start()
    {
        _iPlayerInput = GetComponent<IPlayerInput>();
        _iPlayerInput.OnLeftActionObservable.Where(clicked => clicked).Subscribe(clicked => LeftClickAction());
        _bottle.SetActive(false);
        _audioSource = GetComponent<AudioSource>();
        _audioSource.Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void LeftClickAction()
    {
        // Only the first click counts.
        if(_isTheme) return;
        _isTheme = true;
        _audioSource.Stop();
        _audioSource.PlayOneShot(_se_decide);
        StartCoroutine(LeftClickActionCoroutine());
    }

    IEnumerator LeftClickActionCoroutine()
    {
        // Integer ranges exclude the top, so red and blue are 0–9 and green 0–4; all zero is
        // drawn again, as max would be zero and the divisions not finite.
        do
        {
            GameManager.themeRed = Random.Range(0, 10);
            GameManager.themeGreen = Random.Range(0, 5);
            GameManager.themeBlue = Random.Range(0, 10);
        } while (GameManager.themeRed + GameManager.themeGreen + GameManager.themeBlue == 0);
        _bottle.SetActive(true);
        float max = maxElement(GameManager.themeRed, GameManager.themeGreen, GameManager.themeBlue);
        _waterSprite.DOColor(new Color(GameManager.themeRed / max, GameManager.themeGreen / max, GameManager.themeBlue / max, 0.8f), 0f);
        _bottle.transform.DORotate(new Vector3(0,540,0), 1f, RotateMode.FastBeyond360);
        yield return new WaitForSeconds(3);
        SceneChangeManager.Instance.SceneChange("GameScene");
    }

    float maxElement(float r, float g, float b)
    {
        if (r >= g)
        {
            if (r >= b) return r;
            return b;
        }
        else
        {
            if (g >= b) return g;
            return b;
        }
    }
}
