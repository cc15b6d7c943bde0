using UnityEngine;

/// <summary>
/// Plays its spawn effect once when the bottle item appears.
/// </summary>
public class BottleItemController : MonoBehaviour
{
    [SerializeField] ParticleSystem _spawnEffect;
    // Start is called before the first frame update
    void Start()
    {
        _spawnEffect.Play();
    }
}
