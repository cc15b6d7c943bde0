/*
 * Plays a sweat particle effect while the sibling PlayerItemHandler reports a full inventory, and
 * stops it once the count falls below the maximum.
 */
using UnityEngine;
using UniRx;

public class PlayerEffectHandler : MonoBehaviour
{
    [SerializeField]
    ParticleSystem _sweat;
    PlayerItemHandler _playerItemHandler;
    // Start is called before the first frame update
    void Start()
    {
        _playerItemHandler = GetComponent<PlayerItemHandler>();

        _playerItemHandler.ownItemsCountObservable.Subscribe(count =>
        {
            // At or above maxItemsSize plays, so 3 of 3 plays and 2 of 3 stops.
            PlaySweat(count >= _playerItemHandler.maxItemsSize);
        });
    }
    void PlaySweat(bool flag)
    {
        if (flag)
        {
            _sweat.Play();
        }
        else
        {
            _sweat.Stop();
        }
    }
}
