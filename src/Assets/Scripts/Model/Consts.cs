/*
 * Shared float constants, read as Consts.Pi without needing an instance.
 */
using UnityEngine;

public class Consts : MonoBehaviour
{
    public const float Pi = 3.14159265f;
    public const float GoldenRatio = 1.618034f;
}
