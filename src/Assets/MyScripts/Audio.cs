/*
 * Plays the game's music and sound effects through two AudioSource fields, one for background
 * tracks and one for effects, which outside code must assign before any play, stop or pitch call.
 * On first use of the class, the static constructor copies each clip out of ResourcesLoader's
 * music and effect tables into the static fields. PlayBackground and PlaySfx stop their source,
 * pick the clip that matches the requested enum value and start it. SelectAudioByBoard turns a
 * board type into one background track and hands it to PlayBackground.
 */
using System;
using UnityEngine;

/// <summary>
/// Auxiliar class that will control all the audio reproductions in the game.
///
/// External scripts can use this class to reproduce background or sfx.
///
/// In co-operation with <c> ResourcesLoader </c>.
/// </summary>
public static class Audio
{
    /// <summary>
    /// Source reference to reproduce background sounds.
    /// </summary>
    public static AudioSource BGPlayer;

    /// <summary>
    /// Source reference to reproduce sfx sounds.
    /// </summary>
    public static AudioSource SFXPlayer;

    /// <summary>
    /// References to music for preload.
    /// </summary>
    public static AudioClip Title,
        Tutorial,
        Level,
        Fairy,
        Wyvern,
        Water,
        Forest,
        Sky,
        Cave,
        Ghost,
        Dojo,
        Gts,
        Legend;
    
    /// <summary>
    /// References to sfx for preload.
    /// </summary>
    public static AudioClip SfxButtonClick,
        SfxBadMove,
        SfxBomb,
        SfxCaptured,
        SfxDexSelect,
        SfxEndGame,
        SfxMove,
        SfxBright;

    /// <summary>
    /// The runtime runs this once, before the first access to any Audio member, so
    /// ResourcesLoader.BGMusic and SfxMusic must already be filled by then. The clip references are
    /// taken at that moment, so replacing an entry in those tables later does not reach these
    /// fields.
    /// </summary>
    static Audio()
    {
        Title = ResourcesLoader.BGMusic[AudioFile.Title];
        Tutorial = ResourcesLoader.BGMusic[AudioFile.Tutorial];
        Level = ResourcesLoader.BGMusic[AudioFile.Level];
        Fairy = ResourcesLoader.BGMusic[AudioFile.Fairy];
        Wyvern = ResourcesLoader.BGMusic[AudioFile.Wyvern];
        Water = ResourcesLoader.BGMusic[AudioFile.Water];
        Forest = ResourcesLoader.BGMusic[AudioFile.Forest];
        Sky = ResourcesLoader.BGMusic[AudioFile.Sky];
        Cave = ResourcesLoader.BGMusic[AudioFile.Cave];
        Ghost = ResourcesLoader.BGMusic[AudioFile.Ghost];
        Dojo = ResourcesLoader.BGMusic[AudioFile.Dojo];
        Gts = ResourcesLoader.BGMusic[AudioFile.Gts];
        Legend = ResourcesLoader.BGMusic[AudioFile.Legend];

        SfxButtonClick = ResourcesLoader.SfxMusic[SfxFile.ButtonClick];
        SfxBadMove = ResourcesLoader.SfxMusic[SfxFile.BadMove];
        SfxBomb = ResourcesLoader.SfxMusic[SfxFile.Bomb];
        SfxCaptured = ResourcesLoader.SfxMusic[SfxFile.Captured];
        SfxDexSelect = ResourcesLoader.SfxMusic[SfxFile.DexSelect];
        SfxEndGame = ResourcesLoader.SfxMusic[SfxFile.EndGame];
        SfxMove = ResourcesLoader.SfxMusic[SfxFile.Move];
        SfxBright = ResourcesLoader.SfxMusic[SfxFile.Bright];
    }

    /// <summary>
    /// Change the pitch music, this will do that the song change your tempo.
    /// </summary>
    /// <param name="pitch">Pitch number tempo. </param>
    public static void ChangePitch(float pitch)
    {
        // Unity's AudioSource.pitch changes speed and pitch together, so 1 is the normal tempo and
        // 1.5 plays the track half again as fast. The value stays in effect until PlayBackground
        // resets it.
        BGPlayer.pitch = pitch;
    }

    /// <summary>
    /// Stop the background reproduction.
    /// </summary>
    public static void StopBg()
    {
        // This only halts the current clip and leaves it assigned, so calling BGPlayer.Play()
        // later starts it again from the beginning.
        BGPlayer.Stop();
    }

    /// <summary>
    /// Play a background with the normal pitch.
    /// </summary>
    /// <param name="file">AudioFile enumerator</param>
    public static void PlayBackground(AudioFile file)
    {
        if (BGPlayer != null)
        {
            // The source is stopped before the clip is swapped and its pitch is reset to 1, so a
            // tempo set by ChangePitch never carries over into the next track.
            BGPlayer.Stop();
            BGPlayer.pitch = 1f;
        }

        switch (file)
        {
            case AudioFile.Title:
                BGPlayer.clip = Title;
                break;
            case AudioFile.Tutorial:
                BGPlayer.clip = Tutorial;
                break;
            case AudioFile.Fairy:
                BGPlayer.clip = Fairy;
                break;
            case AudioFile.Level:
                BGPlayer.clip = Level;
                break;
            case AudioFile.Wyvern:
                BGPlayer.clip = Wyvern;
                break;
            case AudioFile.Water:
                BGPlayer.clip = Water;
                break;
            case AudioFile.Forest:
                BGPlayer.clip = Forest;
                break;
            case AudioFile.Sky:
                BGPlayer.clip = Sky;
                break;
            case AudioFile.Cave:
                BGPlayer.clip = Cave;
                break;
            case AudioFile.Ghost:
                BGPlayer.clip = Ghost;
                break;
            case AudioFile.Dojo:
                BGPlayer.clip = Dojo;
                break;
            case AudioFile.Gts:
                BGPlayer.clip = Gts;
                break;
            case AudioFile.Legend:
                BGPlayer.clip = Legend;
                break;
            // Any AudioFile value without a case above, such as a cast integer, lands here after
            // the previous track was already stopped, so the music stays silent.
            default:
                throw new ArgumentOutOfRangeException();
        }

        BGPlayer.Play();
    }

    /// <summary>
    /// Play music by board type.
    /// </summary>
    /// <param name="boardType">Board type.</param>
    public static void SelectAudioByBoard(BoardType boardType)
    {
        // Several boards share one track; for example Volcano, RockHead, Desert and Cave all play
        // the Cave music. Title, Tutorial and Level are never chosen from here.
        switch (boardType)
        {
            case BoardType.Starters:
            case BoardType.MistyTerrain:
            case BoardType.EeveeDex:
                PlayBackground(AudioFile.Fairy);
                break;
            case BoardType.PowerPlant:
            case BoardType.MetalHeroes:
                PlayBackground(AudioFile.Gts);
                break;
            case BoardType.Volcano:
            case BoardType.RockHead:
            case BoardType.Desert:
            case BoardType.Cave:
                PlayBackground(AudioFile.Cave);
                break;
            case BoardType.BraveBirds:
            case BoardType.City:
                PlayBackground(AudioFile.Sky);
                break;
            case BoardType.Dojo:
            case BoardType.IceCavern:
                PlayBackground(AudioFile.Dojo);
                break;
            case BoardType.BugContest:
            case BoardType.Forest:
            case BoardType.Safari:
                PlayBackground(AudioFile.Forest);
                break;
            case BoardType.Riverside:
            case BoardType.Ocean:
                PlayBackground(AudioFile.Water);
                break;
            case BoardType.WyvernHill:
            case BoardType.Ruins:
            case BoardType.AncientPower:
                PlayBackground(AudioFile.Wyvern);
                break;
            case BoardType.LegendTeams:
            case BoardType.SuperLegends:
                PlayBackground(AudioFile.Legend);
                break;
            case BoardType.SpookyMansion:
            case BoardType.InnerPower:
                PlayBackground(AudioFile.Ghost);
                break;
            // A board type with no case throws before PlayBackground is reached, so whatever track
            // is playing keeps playing.
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Play a sfx sound.
    /// </summary>
    /// <param name="sfx">Sfx music</param>
    public static void PlaySfx(SfxFile sfx)
    {
        if (SFXPlayer != null)
        {
            // Stopping first means a new effect cuts off any effect still sounding, because one
            // source plays one clip at a time.
            SFXPlayer.Stop();
        }

        switch (sfx)
        {
            case SfxFile.ButtonClick:
                SFXPlayer.clip = SfxButtonClick;
                break;
            case SfxFile.BadMove:
                SFXPlayer.clip = SfxBadMove;
                break;
            case SfxFile.Bomb:
                SFXPlayer.clip = SfxBomb;
                break;
            case SfxFile.Captured:
                SFXPlayer.clip = SfxCaptured;
                break;
            case SfxFile.DexSelect:
                SFXPlayer.clip = SfxDexSelect;
                break;
            case SfxFile.EndGame:
                SFXPlayer.clip = SfxEndGame;
                break;
            case SfxFile.Move:
                SFXPlayer.clip = SfxMove;
                break;
            case SfxFile.Bright:
                SFXPlayer.clip = SfxBright;
                break;
            // An unknown SfxFile value throws after the previous effect has already been stopped.
            default:
                throw new ArgumentOutOfRangeException();
        }

        SFXPlayer.Play();
    }
}
