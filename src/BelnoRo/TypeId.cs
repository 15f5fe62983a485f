/*
 * Declares byte constants in two sets: Kind0 to Kind16 hold 0 to 16 and Sub0 to Sub3 hold 0 to 3.
 * The sets overlap, so a stored byte alone does not show which set it came from.
 */
namespace BelnoRo
{
	public class TypeId
	{
		public const byte Kind0 = 0;
		public const byte Kind1 = 1;
		public const byte Kind2 = 2;
		public const byte Kind3 = 3;
		public const byte Kind4 = 4;
		public const byte Kind5 = 5;
		public const byte Kind6 = 6;
		public const byte Kind7 = 7;
		public const byte Kind8 = 8;
		public const byte Kind9 = 9;
		public const byte Kind10 = 10;
		public const byte Kind11 = 11;
		public const byte Kind12 = 12;
		public const byte Kind13 = 13;
		public const byte Kind14 = 14;
		public const byte Kind15 = 15;
		public const byte Kind16 = 16;
		public const byte Sub0 = 0;
		public const byte Sub1 = 1;
		public const byte Sub2 = 2;
		public const byte Sub3 = 3;
	}
}
