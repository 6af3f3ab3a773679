using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// The play-by-play: each PlayCommentary queues a line (kind and the player number it names);
	/// Update lets one line finish before the next, dropping lines that waited too long so the
	/// commentary never lags behind the play.
	/// </summary>
	public class CommentaryManager
	{
		public struct Line
		{
			public CommentatorSoundType type;
			public int playerNO;
			public float queuedAt;
		}

		const float lineTime = 1.5f;
		const float maxWait = 3f;

		readonly Queue<Line> queue = new Queue<Line>();
		float playEnd;

		public bool m_bHomerun { get; set; }
		public Line? current { get; private set; }
		public int playedCount { get; private set; }

		public void PlayCommentary(CommentatorSoundType type, int playerNO = 0)
		{
			Line line;
			line.type = type;
			line.playerNO = playerNO;
			line.queuedAt = Time.realtimeSinceStartup;
			// openings and closings cut in: nothing said before them matters any more
			if (type == CommentatorSoundType.Openning || type == CommentatorSoundType.Closing)
				queue.Clear();
			queue.Enqueue(line);
		}

		public void Update()
		{
			float now = Time.realtimeSinceStartup;
			if (now < playEnd)
				return;
			current = null;
			while (queue.Count > 0)
			{
				Line line = queue.Dequeue();
				if (now - line.queuedAt > maxWait)
					continue;
				current = line;
				playEnd = now + lineTime;
				++playedCount;
				if (line.type == CommentatorSoundType.Homerun)
					m_bHomerun = false;
				break;
			}
		}

		public void Clear()
		{
			queue.Clear();
			current = null;
			playEnd = 0f;
		}
	}
}
