using System;
using System.Collections;
using DRADEREX.File;

namespace DRADEREX.Example
{
	/// <summary>
	/// Prints a parameter and a list of an Ini file, sets both and writes the file back.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args) 
		{
			if (args.Length < 4) 
			{
				Console.WriteLine("usage: example <file.ini> <parameter> <value> <list> [<entry>...]");
				return 1;
			}
			IniFile ini = new IniFile(args[0]);
			Console.WriteLine(args[1] + " = " + ini.readParameter(args[1]));
			Console.WriteLine(args[3] + ": " + string.Join(", ", ini.ReadList(args[3]).ToArray()));

			ini.setParameter(args[1], args[2]);
			ini.SetList(args[3], new ArrayList(args[4..]));
			ini.writeFile();

			//writeFile leaves a missing file unwritten
			if (System.IO.File.Exists(args[0])) 
			{
				Console.Write(System.IO.File.ReadAllText(args[0]));
			}
			return 0;
		}// end of Main
	}
}
