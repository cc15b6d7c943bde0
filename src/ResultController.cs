/*
 * Scores the end of a run from GameManager's static values. It compares the channel proportions of
 * the theme color with those of the collected element color, turns the gap into a match rate,
 * ranks it and adds a rank bonus to the result score. Start totalizes before displaying, because
 * the text, sprite and music choices read _rank and _totalScore. Rank values index
 * _images_queelResult and _bgms_result, so both lists need one entry per rank in Bad, Ok, Good
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ResultController : MonoBehaviour
{
    enum Rank
    {
        Bad,
        Ok,
        Good,
    }
    const int _goodBonusScore = 5000;
    const int _okBonusScore = 1000;

    [SerializeField]
    private TextMeshProUGUI _scoreText, _rankText, _bonusText, _totalText;

    [SerializeField]
    private UnityEngine.UI.Image _queenImage;
    [SerializeField]
    List<Sprite> _images_queelResult;
    AudioSource _audioSource;
    [SerializeField]
    List<AudioClip> _bgms_result;


    Rank _rank;
    int _totalScore;

    void Start()
    {
        _audioSource = GetComponent<AudioSource>();

        ResultTotalization();
        DisplayResultUI();
        _queenImage.sprite = _images_queelResult[(int)_rank];
        _audioSource.clip = _bgms_result[(int)_rank];
        _audioSource.Play();
    }

    void ResultTotalization()
    {
        //カラーの計算
        float max = Element.Max(GameManager.themeRed, GameManager.themeGreen, GameManager.themeBlue);

        // Dividing by max keeps only the channels' proportions, not their absolute size.
        float targetRed = GameManager.themeRed / max;
        float targetGreen = GameManager.themeGreen / max;
        float targetBlue = GameManager.themeBlue / max;

        max = Element.Max(GameManager.elementRed, GameManager.elementBlue, GameManager.elementGreen);

        float r = GameManager.elementRed / max;
        float b = GameManager.elementBlue / max;
        float g = GameManager.elementGreen / max;

        // Each channel gap is weighted by 33, so a perfect match gives 100; gaps of 0.5, 0 and
        // 0.25 give 100 - 24.75 = 75.25.
        float colorMatchRate = 100 - (Mathf.Abs(targetRed - r) * 33 + Mathf.Abs(targetGreen - g) * 33 + Mathf.Abs(targetBlue - b) * 33);

        //評価の計算
        int bonusScore = 0;
        // 75 and above is Good, 50 up to 75 is Ok, and below 50 is Bad with no bonus.
        if (colorMatchRate >= 75f)
        {
            _rank = Rank.Good;
            bonusScore = _goodBonusScore;
        }
        else if (colorMatchRate >= 50)
        {
            _rank = Rank.Ok;
            bonusScore = _okBonusScore;
        }
        else
        {
            _rank = Rank.Bad;
        }

        // For example, a result score of 12000 at Ok gives 13000.
        _totalScore = GameManager.resultScore + bonusScore;
    }

    void DisplayResultUI()
    {
        _scoreText.text = GameManager.resultScore.ToString();

        switch (_rank)
        {
            case Rank.Bad:
                _rankText.text = "Bad...";
                // Bad clears the bonus line.
                _bonusText.text = "";
                break;
            case Rank.Ok:
                _rankText.text = "OK!";
                _bonusText.text = "ボーナス!+" + _okBonusScore.ToString();
                break;
            case Rank.Good:
                _rankText.text = "Good!";
                _bonusText.text = "ボーナス!+" + _goodBonusScore.ToString();
                break;
        }

        _totalText.text = _totalScore.ToString();
    }
}
