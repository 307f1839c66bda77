/*
 * Six screen anchor points for placing an ad, from top centre to bottom-right corners.
 */
using UnityEngine;

public enum AdsPosition {
    Top,
    Bottom,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight
}
