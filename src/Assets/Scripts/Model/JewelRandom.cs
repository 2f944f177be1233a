using System;
using System.Collections.Generic;
using System.Linq;
using Random = System.Random;
using NUnit.Framework;

public class JewelRandom
{
    /// <summary>
    /// Fields.
    /// </summary>
    private static Random _random = new Random(123);

    /// <summary>
    /// Returns a random character from dictionary.
    /// </summary>
    /// <returns>A random character from dictionary.</returns>
    public static PokeName RandomChar(List<PokeName> charNames)
    {
        // An empty list makes Between(0, -1) fail its assertion.
        var idx = Between(0, charNames.Count - 1);
        return charNames[idx];
    }

    /// <summary>
    /// Shuffle the list.
    /// </summary>
    /// <param name="listInit">List to shuffle.</param>
    /// <returns>Shuffle list</returns>
    public static IList<T> Shuffle<T>(IList<T> listInit)
    {
        // Shuffles a copy, so the caller's list keeps its order.
        IList<T> list = new List<T>(listInit);
        var n = list.Count;
        while (n > 1)
        {
            n--;
            // Includes n so an element may stay in place; this keeps every order equally likely.
            var k = _random.Next(n + 1);
            var value = list[k];
            list[k] = list[n];
            list[n] = value;
        }

        return list;
    }

    /// <summary>
    /// Returns a random piece: mostly a common character, sometimes an explosion character, rarely a rare one.
    /// </summary>
    /// <returns>The index of the piece on the board.</returns>
    public static short RandomCharacter()
    {
        const short commonCharAmount = Board.CharactersQuantity;
        
        short randResult;
        var first = _random.NextDouble();
        // Three bands: up to CommonPieceProbability gives a common piece, up to 299/300 one of
        // five explosion pieces, and the last 1/300 one of three rare pieces.
        if (first <= Board.CommonPieceProbability)
        {
            randResult = (short)Between(0, commonCharAmount - 1);
        }
        else if (first > Board.CommonPieceProbability && first <= 0.99666666666666666666666666666667)
        {
            var index = Between(0, 4);
            switch (index)
            {
                case 0:
                    randResult = Board.VoltorbNumber;
                    break;
                case 1:
                    randResult = Board.ElectrodeNumber;
                    break;
                case 2:
                    randResult = Board.RegiceNumber;
                    break;
                case 3:
                    randResult = Board.RegirockNumber;
                    break;
                default:
                    randResult = Board.RegisteelNumber;
                    break;
            }
        }
        else
        {
            var index = Between(0, 2);
            switch (index)
            {
                case 0:
                    randResult = Board.MewNumber;
                    break;
                case 1:
                    randResult = Board.CelebiNumber;
                    break;
                default:
                    randResult = Board.JirachiNumber;
                    break;
            }
        }

        return randResult;
    }

    /// <summary>
    /// Null seeds from the system default and is not repeatable; a value replays the same sequence
    /// for every caller, since the generator is shared.
    /// </summary>
    public static void ChangeSeed(int? seed)
    {
        if (!seed.HasValue)
        {
            _random = new Random();
        }
        else
        {
            _random = new Random(seed.Value);
        }
    }

    /// <summary>
    /// Returns a value between start and end.
    /// </summary>
    /// <param name="start">Start of the interval.</param>
    /// <param name="end">End of the interval (inclusive).</param>
    /// <returns>A number between start and end </returns>
    public static int Between(int start, int end)
    {
        Assert.LessOrEqual(start, end);
        // Next excludes its bound, so adding one makes end inclusive: Between(2, 5) calls Next(4),
        // giving 0..3, then 2..5.
        return _random.Next(end - start + 1) + start;
    }
}
