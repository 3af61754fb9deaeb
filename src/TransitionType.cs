/*
 * Names the side a CustomUIPanel enters from and leaves toward in ActivatePanel.
 */
using UnityEngine;

public enum TransitionType
{
    FROM_RIGHT_TO_LEFT, FROM_LEFT_TO_RIGHT, FROM_UP_TO_DOWN, FROM_DOWN_TO_UP
}
