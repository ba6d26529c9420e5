/*
 * Writes, appends, formats, reads, copies and removes text files in a fresh station folder, with
 * each step reading the files that earlier steps left.
 */
using System;
using System.Collections;
using System.IO;
using Xunit;
using Agilent.SAFaultDetectives.TestLib;

public class FileTests
{
	[Fact]
	public void FilesAreWrittenReadCopiedAndRemoved()
	{
		string root = Station.Make();
		string dir = root + @"\files\";
		FileUtils.CreateDir(dir + @"sub\");
		FileUtils.WriteText(FileUtils.CreateTextFile(dir + "a.txt"), "one");
		// A read-only stream is still accepted, and the read-back below expects these two lines
		// after 'one'.
		FileUtils.WriteText(new FileStream(dir + "a.txt", FileMode.Open, FileAccess.Read), new string[] {"two", "three"});
		// After the header line the format runs row by row across the four arrays, giving '1 a 3
		// c' and then '2 b 4 d'.
		FileUtils.WriteText(FileUtils.CreateTextFile(dir + "t.log"), "F A B C", "{0} {1} {2} {3}",
			new int[] {1, 2}, new string[] {"a", "b"}, new int[] {3, 4}, new string[] {"c", "d"});
		// One array is longer than the others, so this call throws.
		Assert.Throws<Exception>(() => FileUtils.WriteText(FileUtils.CreateTextFile(dir + "x.log"), "", "",
			new int[] {1}, new int[] {1, 2}, new int[] {1}, new int[] {1}));
		FileUtils.Write(dir + @"sub\b.txt", new string[] {"x", "", "  y "});

		Assert.Equal(new object[] {"one", "two", "three"}, FileUtils.ReadFile(dir + "a.txt").ToArray());
		Assert.Equal(new object[] {"F A B C", "1 a 3 c", "2 b 4 d"}, FileUtils.ReadFile(dir + "t.log").ToArray());
		Assert.Equal(new object[] {"x", "", "y"}, FileUtils.ReadFile(dir + @"sub\b.txt").ToArray());
		// Without the flag, lines come back trimmed with the blank one kept; with true the blank
		// line is dropped.
		Assert.Equal(new object[] {"x", "y"}, FileUtils.ReadFile(dir + @"sub\b.txt", true).ToArray());
		Assert.Equal("x" + Environment.NewLine + Environment.NewLine + "  y " + Environment.NewLine, FileUtils.ReadTextFile(dir + @"sub\b.txt"));
		Assert.Equal("Could not open file to read.", Assert.Throws<Exception>(() => FileUtils.ReadTextFile(dir + "none.txt")).Message);
		Assert.Contains("File Not Found", Assert.Throws<Exception>(() => FileUtils.ReadFile(dir + "none.txt")).Message);

		string copy = root + @"\copy\";
		FileUtils.CopyDirectory(new DirectoryInfo(dir), copy, true);
		// Only .txt names in the top folder are listed, so neither t.log nor sub\b.txt appears.
		Assert.Equal(new object[] {"a.txt"}, FileUtils.GetAllTextFilesFromDirectory(copy).ToArray());
		Assert.Equal(new object[] {"x", "y"}, FileUtils.ReadFile(copy + @"sub\b.txt", true).ToArray());
		FileUtils.CopyDirectory(new DirectoryInfo(root + @"\files"), root + @"\copy2", true);
		Assert.Equal(new object[] {"x", "y"}, FileUtils.ReadFile(root + @"\copy2\sub\b.txt", true).ToArray());
		Assert.Equal(new object[] {"a.txt"}, FileUtils.GetAllTextFilesFromDirectory(root + @"\copy2\").ToArray());
		FileUtils.RemoveFile(copy + "a.txt");
		// Removing a file that is not there raises no error.
		FileUtils.RemoveFile(copy + "none.txt");
		Assert.Empty(FileUtils.GetAllTextFilesFromDirectory(copy));
	}
}
