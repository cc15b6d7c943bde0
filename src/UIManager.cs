/*
 * Drives the in-game text. The score text follows ScoreManager's currentScore stream with a squash
 * animation, while the start, end and timer texts start hidden and are switched by callers through
 * StartUI, EndUI and SetTimer.
 */
using UnityEngine;
using TMPro;
using UniRx;
using DG.Tweening;

public class UIManager : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI _startText;
    [SerializeField]
    TextMeshProUGUI _scoreText;
    [SerializeField]
    TextMeshProUGUI _endText;
    [SerializeField]
    TextMeshProUGUI _timeText;
    [SerializeField]
    ScoreManager _scoreManager;
    // Start is called before the first frame update
    void Start()
    {
        _scoreManager.currentScore.Subscribe(score =>
        {
            SetScoreText(score);
        });

        _endText.enabled = false;
        _timeText.enabled = false;
        _startText.enabled = false;
    }
    void SetScoreText(int score)
    {
        // Completing any running punch first means each new squash starts from the rest scale.
        _scoreText.rectTransform.DOComplete();
        // Pads to five digits, so 42 shows as 00042.
        _scoreText.text = string.Format("{0:00000}", score);

        _scoreText.rectTransform.DOPunchScale(-Vector2.up * 0.2f, 0.2f, 10, 1f);
    }
    public void SetTimer(bool flag, int time = 0)
    {
        // False hides the timer and ignores time.
        if (!flag) { _timeText.enabled = false; return; }

        _timeText.enabled = true;
        _timeText.text = time.ToString();
    }
    public void StartUI(bool flag = true)
    {
        _startText.enabled = flag;
    }
    public void EndUI(bool flag = true)
    {
        _endText.enabled = flag;
    }
}
