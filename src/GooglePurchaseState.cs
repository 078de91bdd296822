/*
 * Purchase states: purchased 0, canceled 1, refunded 2, with explicit numbers.
 */
using UnityEngine;

public enum GooglePurchaseState {
    PURCHASED = 0,
    CANCELED = 1,
    REFUNDED = 2
}
