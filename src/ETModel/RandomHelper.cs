/*
 * Supplies integers from one shared Random that is seeded once from the clock, and Random returns
 * a value from min inclusive up to max exclusive.
 */
using System;

namespace ETModel
{
	public static class RandomHelper
	{
		private static readonly Random ran = new Random(RandomSeed());

		public static int Random(int min, int max)
		{
            return ran.Next(min, max);
        }
		
		static int RandomSeed()
        {
            long tick = DateTime.Now.Ticks;
            Random rand = new Random((int)(tick & 0xffffffffL) | (int)(tick >> 32));
            return rand.Next();
        }
    }
}
