/*
 * Runs one timed round. A countdown of _startTime seconds is shown, then a start cue plays and
 * isGame opens play. When the timer passes the limit, the score is stored and the end UI is shown,
 * and three seconds later ResultScene loads. The static fields carry the shared theme colour, item
 * list, water level and element totals between components and scenes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static bool isGame { get; private set; } = true;
    public static int resultScore { get; private set; } = 0;
    [SerializeField] float _timeLimit = 60f;
    [SerializeField] float _gameTimer;
    [SerializeField] int _startTime;
    [SerializeField] ScoreManager _scoreManager;
    [SerializeField] UIManager _uIManager;
    [SerializeField] Transform _timerMask;
    [Header("for debug")]
    [SerializeField] bool _enableDebug;
    [SerializeField] GUISkin _guiSkin;

    public static List<ItemInfo> currentItemList = new List<ItemInfo>();
    public static float themeRed = 1, themeBlue = 1, themeGreen = 1;
    public static float waterLevel = 0f;
    public static float elementAll = 0f, elementRed = 0f, elementBlue = 0f, elementGreen = 0f;
    AudioSource _audioSource;
    [SerializeField] AudioClip _se_finish;
    // Start is called before the first frame update
    void Start()
    {
        _gameTimer = 0f;
        // Play stays closed during the countdown, so components that check isGame ignore input and
        // stop spawning.
        isGame = false;
        _audioSource = GetComponent<AudioSource>();
        StartCoroutine(GameStartCoroutine());
    }

    // Update is called once per frame
    void Update()
    {
        if(!isGame) return;

        // The comparison is strict, so the round ends on the first frame after the timer exceeds
        // the limit. isGame is cleared before the coroutine starts so the coroutine runs only
        // once.
        if(_timeLimit < _gameTimer)
        {
            isGame = false;
            StartCoroutine(EndCoroutine());
            return;
        }

        //Timer
        _gameTimer += Time.deltaTime;
        // The mask moves from x 2 at the start to 0 at the limit. At 15 of 60 seconds it sits at
        // 1.5.
        _timerMask.DOLocalMoveX((1 - _gameTimer / _timeLimit) * 2, 0.1f);
    }

    IEnumerator GameStartCoroutine()
    {
        var timer = _startTime;
        // With _startTime 3, the timer shows 3, 2 and 1 for a second each. A value of zero or less
        // skips straight to the start UI.
        while(timer > 0)
        {
            _uIManager.SetTimer(true, timer);
            timer--;
            yield return new WaitForSeconds(1f);
        }
        _uIManager.SetTimer(false, 0);
        _uIManager.StartUI(true);
        _audioSource.PlayOneShot(_se_finish);
        yield return new WaitForSeconds(1f);
        _uIManager.StartUI(false);
        isGame = true;
    }

    IEnumerator EndCoroutine()
    {
        _uIManager.EndUI(true);
        _audioSource.PlayOneShot(_se_finish);
        // The score is copied into a static property so it stays readable after the scene changes.
        resultScore = _scoreManager.currentScore.Value;
        yield return new WaitForSeconds(3f);
        SceneChangeManager.Instance.SceneChange("ResultScene");
    }
}
