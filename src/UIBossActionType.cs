/*
 * Names four action kinds with explicit values from 1 to 4.
 */
using UnityEngine;

public enum UIBossActionType
{
    outEye = 1,
    stayIn = 2,
    move = 3,
    destroy = 4,

}
