/*
 * Five item kinds; their order fixes underlying values zero through four.
 */
using UnityEngine;

public enum ItemType
{
    Konpeito,
    Star,
    Moon,
    Ribbon,
    Heart
}
