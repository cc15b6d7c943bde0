using UnityEngine;

/// <summary>
/// A stage item that removes itself after its lifetime runs out.
/// </summary>
public class ItemController : MonoBehaviour
{
    public ItemInfo itemInfo;
    public SpriteRenderer spriteRenderer { get; private set; }
    [SerializeField] float _lifeTime = 10f;
    [SerializeField] ParticleSystem _spawnEffect;
    private void Awake()
    {
        // Cached in Awake so the dispenser can set the sprite right after Instantiate, before
        // Start runs.
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
    // Start is called before the first frame update
    void Start()
    {
        _spawnEffect.Play();
    }

    // Update is called once per frame
    void Update()
    {
        _lifeTime -= Time.deltaTime;
        if (_lifeTime < 0)
        {
            Destroy(this.gameObject);
        }
    }
}
