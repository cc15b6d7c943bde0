/*
 * Holds up to maxItemsSize carried items. Items are picked up by touching "Item" triggers, dropped
 * one at a time from the end by LeaveItem, or all handed to a "Bottle" trigger's BottleController.
 * Each change pushes the new count through ownItemsCountObservable, sets the audio pitch and
 * refreshes a row of UI images built once in Start. DisplayItem indexes those images up to
 * maxItemsSize, so it depends on the slots Start created for that size.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class PlayerItemHandler : MonoBehaviour
{
    //プレイヤーが持っているアイテム
    [SerializeField]
    List<ItemInfo> _ownItems;
    /// <summary>
    /// Subject keeps no current value, so subscribers see only counts pushed after they subscribe.
    /// </summary>
    Subject<int> _ownItemsCount = new Subject<int>();

    public IObservable<int> ownItemsCountObservable => _ownItemsCount;
    public int maxItemsSize = 3;


    [SerializeField]
    GameObject _ownItemImageBase;
    List<Image> _ownItemImages = new List<Image>();
    [SerializeField]
    Canvas _ownItemsBox;

    #region sounds
    [Header("Sounds")]
    AudioSource _audioSource;
    [SerializeField]
    AudioClip _se_ItemPickUp;
    [SerializeField]
    AudioClip _se_ItemDrop;
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        _audioSource = GetComponent<AudioSource>();

        // One UI image slot per capacity entry; DisplayItem later shows or hides each one.
        for (int i = 0; i < maxItemsSize; i++)
        {
            var itemUiInstance = Instantiate(_ownItemImageBase);

            itemUiInstance.transform.SetParent(_ownItemsBox.transform);

            Image image = itemUiInstance.GetComponent<Image>();
            _ownItemImages.Add(image);
        }
        DisplayItem();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LeaveItem()
    {
        if (_ownItems.Count == 0) return;

        _ownItems.RemoveAt(_ownItems.Count - 1);
        // Pitch rises with the remaining count: two items left gives 1.2.
        _audioSource.pitch = 1f + _ownItems.Count / 10f;
        _audioSource.PlayOneShot(_se_ItemDrop);

        _ownItemsCount.OnNext(_ownItems.Count);

        DisplayItem();
    }


    void DisplayItem()
    {
        for (int i = 0; i < maxItemsSize; i++)
        {
            // Slots past the last held item are hidden; with one item, slots 1 and 2 hide.
            if (i > _ownItems.Count - 1)
            {
                _ownItemImages[i].enabled = false;
            }
            else
            {
                _ownItemImages[i].enabled = true;
                // Scale is weight over three, so weight 3 shows at full size and weight 1 at a
                // third.
                _ownItemImages[i].transform.localScale = Vector2.one * _ownItems[i].weight / 3f;
                _ownItemImages[i].sprite = _ownItems[i].itemSptite;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Item")
        {
            // A full inventory ignores the item, which stays in the scene.
            if (maxItemsSize <= _ownItems.Count) return;

            ItemController itemController = other.GetComponent<ItemController>();

            if (itemController == null) return;

            _ownItems.Add(itemController.itemInfo);
            _audioSource.PlayOneShot(_se_ItemPickUp);
            // Pitch follows the new count, so a third item gives 1.3.
            _audioSource.pitch = 1f + _ownItems.Count / 10f;
            _ownItemsCount.OnNext(_ownItems.Count);

            DisplayItem();

            // The picked object is destroyed only after its info was stored and the UI refreshed.
            Destroy(other.gameObject);
        }
        else if (other.tag == "Bottle")
        {
            Debug.Log("Bottle");
            if (_ownItems.Count == 0) return;

            other.GetComponent<BottleController>().PutIn(_ownItems);
            // The list given to PutIn is left as it is and a new empty list takes its place.
            _ownItems = new List<ItemInfo>();

            _ownItemsCount.OnNext(_ownItems.Count);

            DisplayItem();
        }
    }
}
