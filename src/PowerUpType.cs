/*
 * Lists the two power-up kinds: slowing time and doubling the score.
 */
using UnityEngine;
using DG.Tweening;

// a list of all the powerups types that are defined in the game

public enum PowerUpType
{
    SLOW_DOWN_TIME, DOUBLE_SCORE
}
