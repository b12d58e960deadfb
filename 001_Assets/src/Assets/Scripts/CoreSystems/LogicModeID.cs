namespace SummerTime
{
	// The mode ids shared by the game's LogicControllers (UI pages, motor functions).
	public class LogicModeID
	{
		public const int Inactive = 0;
		public const int Active = 1;
		public const int Disabled = 2;
		public const int Into = 3;
		public const int OutOf = 4;
		public const int Actions = 5;
		public const int Activities = 6;
		public const int Interact = 7;
		public const int Gift = 8;
	}
}
