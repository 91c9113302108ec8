/*
 * Holds a shared static card array and count, which Update replaces together.
 */
using UnityEngine;

namespace CaldeLix
{
	public class Enviroment
	{
		public static HitCard[] listHitCard;
		public static int countHit;

        public Enviroment()
		{

		}

		public static void Update(HitCard[] l, int c)
		{
			listHitCard = l;
			countHit = c;
		}
    }
}
