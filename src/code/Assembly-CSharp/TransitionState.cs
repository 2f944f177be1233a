/*
 * Two-value enum, opened or closed, with missing-XML-doc warning 1591 suppressed.
 */
#pragma warning disable 1591

public enum TransitionState
{
    Opened,
    Closed,
}
