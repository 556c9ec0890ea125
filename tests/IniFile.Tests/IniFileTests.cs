/*
 * xUnit tests for IniFile. Each test writes a fresh ini file, loads it, and checks reads,
 * in-memory edits and what writeFile puts on disk. Parameters are key=value lines, and lists sit
 * between "[+name]" and "[name+]" marker lines.
 */
using System.Collections;
using System.IO;
using DRADEREX.File;
using Xunit;

namespace IniFileTests
{
	public class IniFileTests
	{
		private static string WriteIni(params string[] lines) 
		{
			// A random directory per call lets every test reuse the fixed name "test.ini" without
			// sharing files.
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, "test.ini");
			File.WriteAllLines(path, lines);
			return path;
		}

		[Fact]
		public void ReadParameter() 
		{
			IniFile ini = new IniFile(WriteIni("[db]", "host=alpha", "conn=Server=x;Password=y"));
			Assert.Equal("alpha", ini.readParameter("host"));
			// Everything after the first '=' is expected as the value, inner '=' included.
			Assert.Equal("Server=x;Password=y", ini.readParameter("conn"));
			// An absent key gives "", while an unreadable path gives "ERROR!".
			Assert.Equal("", ini.readParameter("user"));
			Assert.Equal("ERROR!", new IniFile(WriteIni() + ".missing").readParameter("host"));
		}

		[Fact]
		public void SetParameter() 
		{
			string path = WriteIni("[db]", "host=alpha", "port=5432");
			IniFile ini = new IniFile(path);
			ini.setParameter("host", "beta");
			ini.setParameter("user", "bob");
			ini.writeFile();
			// The changed key stays in place, and the new key is appended last.
			Assert.Equal(new[] { "[db]", "host=beta", "port=5432", "user=bob" }, File.ReadAllLines(path));
		}

		[Fact]
		public void WriteFileKeepsBackup() 
		{
			string path = WriteIni("a=1");
			File.WriteAllText(path + ".bak", "older");
			IniFile ini = new IniFile(path);
			ini.setParameter("a", "2");
			ini.writeFile();
			Assert.Equal(new[] { "a=2" }, File.ReadAllLines(path));
			// The older .bak content is expected to be replaced by the previous file contents.
			Assert.Equal(new[] { "a=1" }, File.ReadAllLines(path + ".bak"));
		}

		[Fact]
		public void ReadList() 
		{
			IniFile ini = new IniFile(WriteIni("host=alpha", "[+colors]", "red", "green", "[colors+]", "port=1"));
			Assert.Equal(new object[] { "red", "green" }, ini.ReadList("colors").ToArray());
			// An unknown list gives an empty list rather than null.
			Assert.Empty(ini.ReadList("sizes"));
		}

		[Fact]
		public void SetList() 
		{
			string path = WriteIni("host=alpha", "[+colors]", "red", "green", "[colors+]", "port=1");
			IniFile ini = new IniFile(path);
			ini.SetList("colors", new ArrayList { "blue" });
			ini.SetList("sizes", new ArrayList { "s", "m" });
			Assert.Equal(new object[] { "blue" }, ini.ReadList("colors").ToArray());
			Assert.Equal(new object[] { "s", "m" }, ini.ReadList("sizes").ToArray());
			ini.writeFile();
			// A new list is appended at the end with its marker lines.
			Assert.Equal(new[] { "host=alpha", "[+colors]", "blue", "[colors+]", "port=1", "[+sizes]", "s", "m", "[sizes+]" }, File.ReadAllLines(path));
		}
	}
}
