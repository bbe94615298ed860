/*
 * Serializable slot record whose constructor zeroes Index and Num; Active stays false.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ItemSlot
{
    public int Index;
    public int Num;
    public bool Active;
    public ItemSlot()
    {
        Index = 0;
        Num = 0;
    }
}
