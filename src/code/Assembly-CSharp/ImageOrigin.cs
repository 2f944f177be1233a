/*
 * Two values, Corner (0) and Center (1). An unassigned ImageOrigin field defaults to Corner.
 */
#pragma warning disable 1591

public enum ImageOrigin
{
    Corner,
    Center,
}
