/*
 * Holds the player's bottle across scene loads. Each poured item is added to GameManager's shared
 * item list and gets a spawned physics sprite, a sound and its score. The shared water level and
 * colour are then rebuilt from the whole list and tweened onto the water sprite. The bottle's tint
 * comes from the theme colour at start. When TitleScene loads, both objects are destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BottleController : MonoBehaviour
{
    [SerializeField] GameObject bottle;
    [SerializeField] SpriteRenderer _themeBottle;
    [SerializeField] GameObject _bottleItemBase;
    [SerializeField] SpriteRenderer _water;
    [SerializeField] float _waterLevelIntensity = 0.05f;
    [SerializeField] ScoreManager _scoreManager;
    [Header("Sounds")]
    AudioSource _audioSource;
    [SerializeField] AudioClip _se_PutIn;
    [SerializeField] float _putInInterval = 0.1f;
    void Start()
    {
        SceneManager.sceneLoaded += SceneLoaded;
        // The static list outlives scenes, so it is reset here to keep items from an earlier game
        // out of the totals.
        GameManager.currentItemList = new List<ItemInfo>();
        _audioSource = GetComponent<AudioSource>();
        // Dividing each channel by the largest scales the brightest channel to 1. For example,
        // theme 6, 2, 3 gives (1, 0.33, 0.5).
        float max = maxElement(GameManager.themeRed, GameManager.themeGreen, GameManager.themeBlue);
        _themeBottle.DOColor(new Color(GameManager.themeRed / max, GameManager.themeGreen / max, GameManager.themeBlue / max, 0.8f), 0f);
        DontDestroyOnLoad(this.gameObject);
        DontDestroyOnLoad(bottle.gameObject);
        UpdateBottle();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PutIn(List<ItemInfo> items)
    {
        StartCoroutine(PutInCoroutine(items));
    }

    IEnumerator PutInCoroutine(List<ItemInfo> items)
    {
        foreach (ItemInfo item in items)
        {
            GameManager.currentItemList.Add(item);
            // Each item spawns 3 units above the bottle, offset by -1..1 in x and 0..1 in y. It is
            // parented to the persistent bottle so it follows it.
            var newItem = Instantiate(_bottleItemBase, bottle.transform.position + Vector3.up * 3 + new Vector3(Random.Range(-1f, 1f), Random.Range(0f, 1f), 0f), Quaternion.identity);
            newItem.transform.SetParent(bottle.transform);
            newItem.GetComponent<SpriteRenderer>().sprite = item.itemSptite;
            // The collider is added after the sprite is set, so its polygon is built from that
            // sprite's outline.
            newItem.AddComponent<PolygonCollider2D>();
            _audioSource.PlayOneShot(_se_PutIn);
            _scoreManager.AddScore(item.score);
            // Items drop _putInInterval apart, and the totals are recomputed once after the last
            // item.
            yield return new WaitForSeconds(_putInInterval);
        }
        UpdateBottle();
    }

    void UpdateBottle()
    {
        // Channels start at 1 so max is never zero and an empty bottle is white. One item with red
        // 4, green 0, blue 2 gives (5, 1, 3), coloured (1, 0.2, 0.6). A total weight of 10 with
        // intensity 0.05 scales the water to 1.5 in Y.
        GameManager.waterLevel = 0f;
        GameManager.elementRed = 1f;
        GameManager.elementBlue = 1f;
        GameManager.elementGreen = 1f;
        GameManager.currentItemList.ForEach(info =>
        {
            GameManager.waterLevel += info.weight;
            GameManager.elementRed += info.red;
            GameManager.elementBlue += info.blue;
            GameManager.elementGreen += info.green;
        });
        GameManager.elementAll = GameManager.elementRed + GameManager.elementBlue + GameManager.elementGreen;
        float max = maxElement(GameManager.elementRed, GameManager.elementBlue, GameManager.elementGreen);
        _water.transform.DOScaleY(1 + GameManager.waterLevel * _waterLevelIntensity, 0.5f);
        _water.DOColor(new Color(GameManager.elementRed / max, GameManager.elementGreen / max, GameManager.elementBlue / max, 0.8f), 0.5f);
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

    void SceneLoaded(Scene nextScene, LoadSceneMode mode)
    {
        Debug.Log(nextScene.name);
        if(nextScene.name == "TitleScene")
        {
            // The handler is removed from the static event before destruction so it is not called
            // on a destroyed object.
            SceneManager.sceneLoaded -= SceneLoaded;
            Destroy(bottle);
            Destroy(this.gameObject);
        }
    }
}
