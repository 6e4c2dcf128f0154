/*
 * Holds one name and score pair for a high score entry.
 */
namespace Peldalor.GameObjects
{
    public class HighScore
    {
        public string Name { get; set; }
        public int Score { get; set; }

    }
}
