/*
 * Dialog outcomes: yes, no, rated, remind, declined, or closed, numbered from zero.
 */
using UnityEngine;

public enum AndroidDialogResult  {

    YES,
    NO,
    RATED,
    REMIND,
    DECLINED,
    CLOSED

}
