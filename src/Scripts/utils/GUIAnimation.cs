using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Allows for an easy simulation of "video", since the texture changes in time.
/// </summary>
public sealed class GUIAnimation
{
    /// <summary>
    /// List with an image's each texture, to be combined.
    /// </summary>
    private readonly IList<Texture> _images;

    /// <summary>
    /// How to draw the image, adapting the texture's position accordingly.
    /// </summary>
    private readonly ImageOrigin _origin;

    /// <summary>
    /// Wanted FPS count.
    /// </summary>
    private int _fps;

    // ##############################
    // Variables used only for once animations
    // ##############################

    /// <summary>
    /// Has the animation started?
    /// </summary>
    private bool _oneTimeAnimationStarted;

    /// <summary>
    /// Index of the texture being drawn.
    /// </summary>
    private int _oneTimeAnimationIndex;

    /// <summary>
    /// Index created to make sure FPS is applied correctly.
    /// </summary>
    private int _oneTimeFPSControl;

    /// <summary>
    /// Creates a GUIAnimation object that contains each texture.
    /// </summary>
    /// <param name="origin">Where to set the texture's position.</param>
    /// <param name="files">Path to each resource.</param>
    public GUIAnimation(ImageOrigin origin, params string[] files)
    {
        // Default FPS is 1
        FPS = 1;

        // Init
        _images = new List<Texture>();
        _origin = origin;

        // Reset once-animation when creating
        ResetDrawOnce();

        foreach (string file in files)
        {
            var texture = Resources.Load<Texture>(file);

            // Trilinear texture filtering
            texture.filterMode = FilterMode.Trilinear;
            _images.Add(texture);
        }
    }

    ~GUIAnimation()
    {
        _images.Clear();
    }

    /// <summary>
    /// Gets first texture to be use to obtain the dimension of each one.
    /// </summary>
    public Texture FirstTex  { get { return _images[0]; } }

    /// <summary>
    /// Gets or sets the expected FPS to be drawn.
    /// Value for setter cannot be lower than zero.
    /// </summary>
    public int FPS
    {
        get { return _fps;  }
        set
        {
            if (value < 0)
            {
                value = 0;
            }

            _fps = value;
        }
    }

    /// <summary>
    /// Draws the current image in the sequence.
    /// </summary>
    /// <param name="position">Image's position.</param>
    /// <param name="alpha">Transparency.</param>
    /// <param name="scale">Whole scale number.</param>
    public void Draw(Vector2 position, float alpha, float scale = 1f)
    {
        var currentTextureIndex = _images.Count == 1 ?
                                  0 :
                                  ((int)(_fps * Time.time)) % _images.Count;
        var img = _images[currentTextureIndex];

        // Save GUI's initial values
        var initialColor = GUI.color;

        var newPos = GetAdaptedPos(img, position, _origin, scale);

        // Change alpha
        GUI.color = new Color(initialColor.r, initialColor.g, initialColor.b, alpha);

        // Draw, as usual
        GUI.DrawTexture(new Rect(newPos.x, newPos.y, scale * img.width, scale * img.height), img);

        // Return GUI to its initial values
        GUI.color = initialColor;
    }

    /// <summary>
    /// Play the animation only once, with FPS control.
    /// </summary>
    /// <param name="position">Drawing position.</param>
    /// <param name="alpha">Whole transparency.</param>
    /// <param name="scale">Image's scale.</param>
    /// <returns></returns>
    public bool DrawOnce(Vector2 position, float alpha, float scale = 1f)
    {
        Texture currentTexture;

        // Detect if this is the first call
        var result = true;

        // First call, return first texture
        if (!_oneTimeAnimationStarted)
        {
            _oneTimeAnimationStarted = true;
            currentTexture = _images[_oneTimeAnimationIndex];

            // Save current timer for index control
            _oneTimeFPSControl = ((int) (_fps * Time.time) % _images.Count);
        }

        // Not first call
        else
        {
            // We still haven't drawn the last one, so we can continue as usual
            if (_oneTimeAnimationIndex < _images.Count - 1)
            {
                // FPS control
                var localIndex = ((int) (_fps * Time.time) % _images.Count);

                // If we are at the wanted FPS, we can move forward
                if (localIndex != _oneTimeFPSControl)
                {
                    _oneTimeFPSControl = localIndex;
                    ++_oneTimeAnimationIndex;
                }
            }

            // Detect finish
            else
            {
                result = false;
            }

            // Return current texture
            currentTexture = _images[_oneTimeAnimationIndex];
        }

        // Save GUI's initial values
        var initialColor = GUI.color;

        var newPos = GetAdaptedPos(currentTexture, position, _origin, scale);

        // Change alpha
        GUI.color = new Color(initialColor.r, initialColor.g, initialColor.b, alpha);

        // Draw, as usual
        GUI.DrawTexture(new Rect(newPos.x, newPos.y, scale * currentTexture.width, scale * currentTexture.height), currentTexture);

        // Return GUI to its initial values
        GUI.color = initialColor;

        return result;
    }

    /// <summary>
    /// Detects whether once animation has already finished or not.
    /// </summary>
    /// <returns></returns>
    public bool FinishedOnceAnimation()
    {
        return _oneTimeAnimationIndex == _images.Count - 1;
    }

    /// <summary>
    /// Resets variables to be reused.
    /// </summary>
    public void ResetDrawOnce()
    {
        _oneTimeAnimationStarted = false;
        _oneTimeAnimationIndex = 0;
    }

    /// <summary>
    /// Gets new adapted position, considering origin's needs.
    /// </summary>
    /// <param name="img">Image whose position will be adapted.</param>
    /// <param name="position">Initial, wanted position.</param>
    /// <param name="origin">Origin type. Used to change the position returned.</param>
    /// <param name="scale">Texture's scale</param>
    /// <returns>The position adapted.</returns>
    public static Vector2 GetAdaptedPos(Texture img, Vector2 position, ImageOrigin origin, float scale)
    {
        if (origin == ImageOrigin.Corner)
        {
            return position;
        }

        var newX = position.x - img.width * scale / 2;
        var newY = position.y - img.height * scale / 2;

        return new Vector2(newX, newY);
    }
}
