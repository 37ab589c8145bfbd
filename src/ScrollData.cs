/*
 * Serializable data holder for one card's texture, name, money, count and level.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollData
{
    public Texture2D cardTexture;
    public string etcName = "test";
    public int etcMoneyType = 0;
    public int etcMoney = 0;
    public int etcCount = 0;
    public int etcLevel = 0;
}
