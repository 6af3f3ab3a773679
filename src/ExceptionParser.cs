/*
 * Formats an exception as its message, then its type, then a trimmed stack trace with one frame
 * per line.
 */
using System;
using System.Text;

public class ExceptionParser
{
	private Exception handler;

	public ExceptionParser(Exception ex)
	{
		handler = ex;
	}

	public override string ToString()
	{
		StringBuilder text = new StringBuilder();

		text.Append(string.Format("Exception Message : {0}", handler.Message));
		text.Append(Environment.NewLine);
		text.Append(string.Format("Exception Type : {0}", handler.GetType()));

		// Where the newline is two characters, splitting on each character gives empty entries
		// between them. Those entries contain no " in " and are skipped, but they still count
		// toward the depth limit.
		string[] lines = handler.StackTrace.Split(Environment.NewLine.ToCharArray());

		if (lines.Length > 0)
		{
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];

				    
				int markIndex = line.IndexOf(" in ");

				if (markIndex > 0) //For the StackTrace on Editor  
				{ 
					text.Append(Environment.NewLine);
					// Example: "  at A.B (Int32 x) [0x0] in F.cs:12" is cut at " in " and then at
					// "(", which leaves "  at A.B ".
					string demarche = line.Substring(0, markIndex);
					int padIndex = demarche.IndexOf("(");

					if (padIndex > 0)
					{
						text.Append(demarche.Substring(0, padIndex));
					}
					else
					{
						text.Append(demarche);
					}
				}

				// Stops after examining index 10, so at most 11 split lines are looked at.
				if (i >= 10) //Maximum exception depth  
				{
					break;
				}
			}
		}
		return text.ToString();
	}
}
