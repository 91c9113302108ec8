using CodeStage.AntiCheat.ObscuredTypes;
using System;
using CaldeLix;

namespace Lieng
{
	/// <summary>
	/// Base for computer opponents; subclasses pick a HitType from the given hand and store it for
	/// CurrentHit.
	/// </summary>
	public abstract class AIBase
	{
		// Methods
		public abstract HitType Hit(ObscuredVector3 bais);

		public AIBase(Enviroment env, int index)
		{
			_env = env;
			_index = index;
		}

		// Properties
		public HitType CurrentHit => _currentHit;

		// Fields
		protected static Enviroment _env;
		protected int _index;
		protected HitType _currentHit;
		protected static Random rd = new Random();
	}
}
