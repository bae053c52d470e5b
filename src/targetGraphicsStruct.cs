/*
 * Pairs a UI image with a press color and a start color hidden from the Inspector.
 */
using UnityEngine.UI;

using UnityEngine;
[System.Serializable]
public struct targetGraphicsStruct { 
    public Image targetGraphic;

    [HideInInspector]
    public Color startColor;
    public Color pressColor;
}
