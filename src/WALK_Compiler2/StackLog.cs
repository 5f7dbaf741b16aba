using System;
using System.IO;

namespace WALK_Compiler2
{
	/// <summary>
	/// Appends trace lines to WALK_Compiler2.log beside the executable.
	/// </summary>
	public static class StackLog
	{
		public static void SaveLog(string line)
		{
			string folder = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			File.AppendAllText(Path.Combine(folder, "WALK_Compiler2.log"), line + Environment.NewLine);
		}
	}
}
