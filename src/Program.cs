/// <summary>
/// Entry point: creates the game, runs its loop, and disposes it afterward.
/// </summary>
internal class Program
{
	private static void Main(string[] args)
	{
		using var game = new Peldalor.Game1();

		game.Run();
	}
}
