/*
 * Places collectable items at random points in the stage rectangle. Item assets are loaded from
 * Resources. _preWarmSize items are placed at start whatever the game state, then _instanceSize
 * more every _interval seconds while isGame is true. Each spawned object gets its sprite, its
 * ItemInfo and a trigger collider.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RandomItemDispencer : MonoBehaviour
{
    [SerializeField] float _interval = 1f;
    [SerializeField] int _instanceSize = 1;
    [SerializeField] int _preWarmSize = 4;
    [SerializeField] List<ItemInfo> _itemList;
    [SerializeField] GameObject _stageItemBase;
    [SerializeField] StageInfo _stageInfo;
    [SerializeField] GameObject _stageBottle;
    // Start is called before the first frame update
    void Start()
    {
        // The loaded assets replace the inspector list, which must end up non-empty or the index
        // draw below throws.
        _itemList = Resources.LoadAll<ItemInfo>("Prefabs/ItemInfo").ToList();
        for (int i = 0; i < _preWarmSize; i++)
        {
            RandomInstantiate();
        }
        StartCoroutine(RandomInstantiateCoroutine());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void RandomInstantiate()
    {
        //init item
        var item = _itemList[Random.Range(0, _itemList.Count)];

        //Instantiate item
        Vector2 pos;
        // Points within 2 units of the bottle are drawn again. Part of the stage must lie farther
        // out than that for the loop to finish.
        do
        {
            pos = _stageInfo.stagePosition + new Vector2(Random.Range(-_stageInfo.stageWidth / 2, _stageInfo.stageWidth / 2), Random.Range(-_stageInfo.stageHeight / 2, _stageInfo.stageHeight / 2));
        }
        while (Vector2.Distance(pos, _stageBottle.transform.position) <= 2);
        var newItem = Instantiate(_stageItemBase, pos, Quaternion.identity);
        var controller = newItem.GetComponent<ItemController>();
        controller.spriteRenderer.sprite = item.itemSptite;
        controller.itemInfo = item;
        // As a trigger, the collider reports overlaps without pushing other bodies.
        newItem.AddComponent<PolygonCollider2D>().isTrigger = true;
    }

    IEnumerator RandomInstantiateCoroutine()
    {
        while (true)
        {
            //GameIsPlaying Check
            if(!GameManager.isGame)
            {
                // The coroutine waits instead of stopping, so spawning resumes once isGame turns
                // true.
                yield return new WaitForSeconds(_interval);
                continue;
            }

            for (int i = 0; i < _instanceSize; i++)
            {
                RandomInstantiate();
            }

            yield return new WaitForSeconds(_interval);
        }
    }
}
