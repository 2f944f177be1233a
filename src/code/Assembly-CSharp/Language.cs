/*
 * Two values, English (0) and Portuguese (1). An unassigned Language field defaults to English.
 */
#pragma warning disable 1591

public enum Language
{
    English,
    Portuguese
}
