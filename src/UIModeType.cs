/*
 * 
 * UIMode的配置文件
 * 
 */

/*
 * UIMode动态类型
 * 
 */

using UnityEngine;
using System;

[Serializable]
public enum UIModeType
{
    /// <summary>
    /// Numbering starts at 1, so an unset value of 0 is no mode.
    /// </summary>
    NormalShow = 1,
    TimeAdd = 2, //单独玩家固定次数加1
    TimeLimit = 3, //所有玩家总共的次数
}
