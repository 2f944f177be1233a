using UnityEngine;

/// <summary>
///     A class that provides methods to get a pokemon's animation.
/// </summary>
public sealed class AnimationLoader
{
    public AnimationLoader()
    {
    }

    public static GUIAnimation Load(PokeName charName)
    {
        return LoadFile("face/" + charName + "/00");
    }

    public static GUIAnimation LoadShadow(PokeName charName)
    {
        return LoadFile("face/" + charName + "/11");
    }

    public static GUIAnimation LoadFile(string file)
    {
        return new GUIAnimation(ImageOrigin.Center, new string[] { file })
               {
                   FPS = 1,
               };
    }
}
