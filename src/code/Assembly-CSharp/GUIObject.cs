/// <summary>
/// A contract for any type that exposes one parameterless void OnGUI method for callers to invoke.
/// </summary>
public interface GUIObject
{
    void OnGUI();
}
