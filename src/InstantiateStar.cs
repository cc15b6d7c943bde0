/*
 * A stand-alone bottle driven by the Space key. Each press drops a random item from the list above
 * this object, records it locally, and recomputes a local water level and colour without touching
 * GameManager. The water rises by moving the sprite rather than scaling it.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class InstantiateStar : MonoBehaviour
{
    [SerializeField] GameObject _bottleItemBase;
    [SerializeField] List<ItemInfo> _itemInfoList;
    [SerializeField] SpriteRenderer _water;
    float _initialWaterLevel;
    float _waterLevel;
    float _elementAll;
    float _elementRed;
    float _elementBlue;
    float _elementGreen;
    List<ItemInfo> _currentItemList = new List<ItemInfo>();
    void Start()
    {
        // The starting height is kept so the rise is measured from it.
        _initialWaterLevel = _water.transform.position.y;
        UpdateBottle();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            var item = _itemInfoList[Random.Range(0, _itemInfoList.Count)];
            _currentItemList.Add(item);
            var newItem = Instantiate(_bottleItemBase, transform.position + Vector3.up * 3 + new Vector3(Random.Range(-1f, 1f), 0f, 0f), Quaternion.identity);
            newItem.GetComponent<SpriteRenderer>().sprite = item.itemSptite;
            newItem.AddComponent<PolygonCollider2D>();
            UpdateBottle();
        }
    }

    void UpdateBottle()
    {
        // Channels start at 1, so _elementAll is at least 3 and the divisions below stay finite.
        _waterLevel = 0f;
        _elementRed = 1f;
        _elementBlue = 1f;
        _elementGreen = 1f;
        _currentItemList.ForEach(info =>
        {
            _waterLevel += info.weight;
            _elementRed += info.red;
            _elementBlue += info.blue;
            _elementGreen += info.green;
        });
        _elementAll = _elementRed + _elementBlue + _elementGreen;
        _water.transform.DOMoveY(_initialWaterLevel + _waterLevel * 0.05f, 0.3f);
        // Each channel is its share of the total plus 0.3. An empty bottle gives about 0.63 in
        // each channel. Totals of 5, 1 and 3 (sum 9) give (0.86, 0.41, 0.63).
        _water.DOColor(new Color(_elementRed / _elementAll + 0.3f, _elementGreen / _elementAll + 0.3f, _elementBlue / _elementAll + 0.3f, 0.4f), 0.5f);
    }
}
