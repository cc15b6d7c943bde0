/*
 * Holds the running score as a reactive property so observers see each change made through
 * AddScore.
 */
using UniRx;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public ReactiveProperty<int> currentScore { get; private set; } = new ReactiveProperty<int>(0);

    public void AddScore(int score)
    {
        currentScore.Value += score;
    }
}
