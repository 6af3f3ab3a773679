/*
 * Holds one team's runs per inning in a fixed array; each accessor subtracts one, so inning 1 is
 * index 0 and innings outside 1..size throw.
 */
namespace Match
{
	/// <summary>
	/// Runs of one team per inning. Innings are 1-based (1..size).
	/// </summary>
	public class ScoreBoard
	{
		readonly int[] scores;

		public ScoreBoard(int size)
		{
			scores = new int[size];
		}

		public int size { get { return scores.Length; } }

		public int total
		{
			get { int sum = 0; foreach (int s in scores) sum += s; return sum; }
		}

		public int GetScore(int inning)
		{
			return scores[inning - 1];
		}

		public void SetScore(int inning, int score)
		{
			scores[inning - 1] = score;
		}

		public void AddScore(int inning, int value)
		{
			scores[inning - 1] += value;
		}

		public void Reset()
		{
			for (int i = 0; i < scores.Length; ++i) scores[i] = 0;
		}

		public ScoreBoard Clone()
		{
			ScoreBoard board = new ScoreBoard(scores.Length);
			// The copy owns a separate array, so edits to one board never reach the other.
			scores.CopyTo(board.scores, 0);
			return board;
		}
	}
}
