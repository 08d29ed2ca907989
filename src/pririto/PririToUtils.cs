using UnityEngine;
using System;

namespace pririto
{
	public class PririToUtils
	{
		public PririToUtils () {}
		
		/// <summary>
		/// Extends an integer array based on the last two numbers in the table and the index required
		/// eg: { 0, 1, 3, 8} 9 would generate 38 ( ((8-3) * (9-4+1)) +8 )
		/// </summary>
		/// <param name="table">
		/// A <see cref="System.Int32[]"/>
		/// </param>
		/// <param name="index">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <returns>
		/// A <see cref="System.Int32"/>
		/// </returns>
		public static int ExtendIntegerTable(int[] table, int index)
		{
			if (index < table.Length)
			{
				return table[index];
			}
			return ((table[table.Length-1]-table[table.Length-2])*(index-table.Length+1)) + table[table.Length-1];
		}
	}
}
