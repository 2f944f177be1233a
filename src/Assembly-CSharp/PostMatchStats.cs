/*
 * Wraps one match's per-name counts and six ball counts. It can only be created through
 * CompilePostMatchStats, which asserts via NUnit that the list holds six entries; the ball
 * properties read indexes 0 to 5, and Score weights them. The given collections are stored without
 * copying, and the finalizer clears them.
 */
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;

public class PostMatchStats
{
	
	private readonly IDictionary<PokeName, int> _chars;
	private readonly IList<int> _balls;
	
	private PostMatchStats (IDictionary<PokeName, int> chars, IList<int> balls)
	{
		this._chars = chars;
		this._balls = balls;
	}

	~PostMatchStats ()
	{
		_chars.Clear ();
		_balls.Clear ();
	}

	public static PostMatchStats CompilePostMatchStats (IDictionary<PokeName, int> chars, IList<int> balls)
	{
		Assert.AreEqual (6, balls.Count);
		return new PostMatchStats (chars, balls);
	}

	public IList<PokeName> OccurredChars {
		get {
			return _chars.Keys.ToList ().AsReadOnly ();
		}
	}

	public int GetQuantity (PokeName name) {
		Assert.IsTrue (_chars.ContainsKey (name));
		return _chars[name];
	}

	/// <summary>
	/// The premier count scales the total: 32 gives 0.5, so 10 PokeBalls alone score 1000 * 0.5 =
	/// 500, while exactly 64 gives 1.5.
	/// </summary>
	public int Score {
		get {
			float mult;
			var maxPremier = 64f;
			if (PremierBalls == maxPremier) {
				mult = 1.5f;
			} else {
				mult = PremierBalls/maxPremier;
			}
			var val = 100*PokeBalls + 200*GreatBalls + 300*UltraBalls + 500*MasterBalls + 1000*CherishBalls;
			return (int) (val*mult);
		}
	}

	public int PokeBalls { get { return _balls [0]; } }
	public int GreatBalls { get { return _balls [1]; } }
	public int UltraBalls { get { return _balls [2]; } }
	public int MasterBalls { get { return _balls [3]; } }
	public int PremierBalls { get { return _balls [4]; } }
	public int CherishBalls { get { return _balls [5]; } }

}
