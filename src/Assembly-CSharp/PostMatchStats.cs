using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Boolean = System.Boolean;
using Integers = System.Int32;

public class PostMatchStats
{
	
	private readonly IDictionary<PokeName, Integers> _chars;
	private readonly IList<Integers> _balls;
	
	private PostMatchStats (IDictionary<PokeName, Integers> chars, IList<Integers> balls)
	{
		this._chars = chars;
		this._balls = balls;
	}

	~PostMatchStats ()
	{
		_chars.Clear ();
		_balls.Clear ();
	}

	public static PostMatchStats CompilePostMatchStats (IDictionary<PokeName, Integers> chars, IList<Integers> balls)
	{
		Assert.AreEqual (6, balls.Count);
		return new PostMatchStats (chars, balls);
	}

	public IList<PokeName> OccurredChars {
		get {
			return _chars.Keys.ToList ().AsReadOnly ();
		}
	}

	public Integers GetQuantity (PokeName name) {
		Assert.IsTrue (_chars.ContainsKey (name));
		return _chars[name];
	}

	public Integers Score {
		get {
			float mult;
			var premierChance = 64f;
			if (PremierBalls == premierChance) {
				mult = 1.5f;
			} else {
				mult = PremierBalls/premierChance;
			}
			var val = 100*PokeBalls + 200*GreatBalls + 300*UltraBalls + 500*MasterBalls + 1000*CherishBalls;
			return (int) (val*mult);
		}
	}

	public Integers PokeBalls { get { return _balls [0]; } }
	public Integers GreatBalls { get { return _balls [1]; } }
	public Integers UltraBalls { get { return _balls [2]; } }
	public Integers MasterBalls { get { return _balls [3]; } }
	public Integers PremierBalls { get { return _balls [4]; } }
	public Integers CherishBalls { get { return _balls [5]; } }

}
