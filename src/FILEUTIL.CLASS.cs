using System;
using System.Collections;
using System.IO;

namespace Agilent.SAFaultDetectives.TestLib
{
	/// <summary>
	/// Helper methods for files and directories.
	/// </summary>
	public class FileUtils
	{
		#region Contructors

		public FileUtils()
		{
		}

		#endregion

		#region static Methods

		/// <summary>
		/// Create directory. The method will check whether the directory 
		/// has already been created.
		/// </summary>
		/// <param name="dir">Complete directory path that needs to be created</param>
		public static void CreateDir(string dir)
		{
			// Directory.CreateDirectory also builds any missing parent folders.
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
		}



		/// <summary>
		/// Create a text file
		/// </summary>
		/// <param name="textFile"></param>
		/// <returns></returns>
		public static FileStream CreateTextFile(string textFile)
		{
			// FileMode.Create truncates an existing file; the caller owns and must close the
			// returned stream.
			FileStream fileStream = new FileStream(textFile, FileMode.Create);
			return fileStream;
		}

		/// <summary>
		/// Write a given file to the FileStream
		/// </summary>
		/// <param name="fileStream"></param>
		/// <param name="data"></param>
		public static void WriteText(FileStream fileStream, string data)
		{
			string Filename;
			// A stream that cannot write is closed and reopened for append, so the line is added
			// after the file's existing content.
			if (!fileStream.CanWrite)
			{
				Filename = fileStream.Name;
				fileStream.Close();
				fileStream = new FileStream(Filename, FileMode.Append);
			}

			StreamWriter streamWriter = new StreamWriter(fileStream);
			streamWriter.WriteLine(data);
			// Closing the writer also closes the stream, so the caller's stream cannot be reused
			// after this call.
			streamWriter.Close();
		}

		/// <summary>
		/// Write a set of data to a file
		/// </summary>
		/// <param name="fileStream">Reference to a given file</param>
		/// <param name="data">A set of data to be written to a given file</param>
		public static void WriteText(FileStream fileStream, string[] data)
		{
			string Filename;
			if (!fileStream.CanWrite)
			{
				Filename = fileStream.Name;
				fileStream.Close();
				fileStream = new FileStream(Filename, FileMode.Append);
			}

			StreamWriter streamWriter = new StreamWriter(fileStream);
			for (int j = 0; j < data.Length; j++)
				streamWriter.WriteLine(data[j]);
			streamWriter.Close();

		}

		/// <summary>
		/// Writes the header line, then one line per index formatted through colFormat with {0} to
		/// {3} taking the four columns' values.
		/// </summary>
		public static void WriteText(FileStream fileStream, string colDescription, 
			string colFormat, Array arrayDataCol1, Array arrayDataCol2, 
			Array arrayDataCol3, Array arrayDataCol4)
		{
			string Filename;
			int len = arrayDataCol1.Length;
			// All four columns must match in length or nothing is written; the check runs before
			// any stream is reopened or writer made, so none is left open when it throws.
			if (arrayDataCol1.Length != arrayDataCol2.Length)
				throw new Exception(string.Format("Error not same size array {0}, {1}", arrayDataCol1, arrayDataCol2));
			if (arrayDataCol1.Length != arrayDataCol3.Length)
				throw new Exception(string.Format("Error not same size array {0}, {1}", arrayDataCol1, arrayDataCol3));
			if (arrayDataCol1.Length != arrayDataCol4.Length)
				throw new Exception(string.Format("Error not same size array {0}, {1}", arrayDataCol1, arrayDataCol4));

			if (!fileStream.CanWrite)
			{
				Filename = fileStream.Name;
				fileStream.Close();
				fileStream = new FileStream(Filename, FileMode.Append);
			}

			StreamWriter streamWriter = new StreamWriter(fileStream);
			streamWriter.WriteLine(colDescription);
			for (int i = 0; i < len; i++)
				streamWriter.WriteLine(colFormat, arrayDataCol1.GetValue(i), 
											arrayDataCol2.GetValue(i), 
											arrayDataCol3.GetValue(i), 
											arrayDataCol4.GetValue(i));
			streamWriter.Close();
		}


		/// <summary>
		/// Creates the specified file to create the file and 
		/// writes the specified data to the file.
		/// </summary>
		/// <param name="textFilename">For the text file to write to.</param>
		/// <param name="data">For the data to write to the file.</param>
		public static void Write(string textFilename, string[] data)
		{
			// Truncates any existing file; FileShare.Read lets others read it while it is being
			// written.
			FileStream fileStream = new FileStream(textFilename, FileMode.Create, 
				FileAccess.Write, FileShare.Read);
			StreamWriter streamWriter = new StreamWriter(fileStream);
			for (int j = 0; j < data.Length; j++)
				streamWriter.WriteLine(data[j]);
			streamWriter.Close();
			fileStream.Close();
		}

		/// <summary>
		/// Reads the specified file.
		/// </summary>
		/// <param name="fileName">For the text file to read.</param>
		/// <returns>For the array of strings that represent the data.</returns>
		public static ArrayList ReadFile(string fileName)
		{
			ArrayList oArray = new ArrayList();
			FileStream fileStream = null;

			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);

				StreamReader sr = new StreamReader(fileStream);
				// Peek returns -1 at end of file, so reading stops after the last line and an
				// empty file yields an empty list.
				while(sr.Peek() != -1)
				{
					string aLine = sr.ReadLine();
					oArray.Add(aLine.Trim());
				}
			}
			catch (FileNotFoundException)
			{
				throw new Exception(string.Format("{0}: File Not Found", fileName));
			}
			finally
			{
				if (fileStream != null)
					fileStream.Close();
			}
			return oArray;
		}

		/// <summary>
		/// Reads the specified file.
		/// </summary>
		/// <param name="fileName">For the text file to read.</param>
		/// <returns>For the array of strings that represent the data.</returns>
		public static ArrayList ReadFile(string fileName, bool removeBlankLine)
		{
			ArrayList oArray = new ArrayList();
			FileStream fileStream = null;

			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				StreamReader sr = new StreamReader(fileStream);
				while(sr.Peek() != -1)
				{
					string aLine = sr.ReadLine();
					// With removeBlankLine, empty and whitespace-only lines are both dropped.
					if (!removeBlankLine || aLine.Trim() != "")
						oArray.Add(aLine.Trim());
				}
			}
			catch (FileNotFoundException)
			{
				throw new Exception(string.Format("{0}: File Not Found", fileName));
			}
			finally
			{
				if (fileStream != null)
					fileStream.Close();
			}
			return oArray;
		}

		/// <summary>
		/// Read the contents of a file.
		/// 
		/// NOTE: This method can be used to read XML files as well.
		/// </summary>
		/// <param name="filename">File name to the file that is to be read.</param>
		/// <returns>A string containing the contents of the file. This can be XML string.</returns>

		public static string ReadTextFile(string filename)
		{
			string sText = "";
			StreamReader reader = null;

			try
			{
				reader = System.IO.File.OpenText(filename);
				sText = reader.ReadToEnd();
			}
			catch
			{
				// Every failure, including file not found, becomes this one message and the
				// original exception is dropped.
				throw new Exception ("Could not open file to read.");
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}

			return sText;
		}

		/// <summary>
		/// Delete a file
		/// </summary>
		/// <param name="path"></param>
		public static void RemoveFile(string path)
		{
			// Check if the file exists first
			if (File.Exists(path))
			{
				FileInfo tmpFile = new FileInfo(path);
				tmpFile.Delete();
			}
		}

		/// <summary>
		/// Copies the specified directory to the specified path
		/// </summary>
		/// <param name="diStart">
		/// Source directory
		/// </param>
		/// <param name="destPath">
		/// Destination directory
		/// </param>
		/// <param name="recursive">
		/// true: copies all sub-directories within the source directory, false: 
		/// just copies the files in the specified source directory, not the 
		/// sub-directories
		/// </param>
		public static void CopyDirectory(DirectoryInfo diStart, string destPath, bool recursive)
		{
			string tmpDestPath = "";
			string tmpDestFile = "";
			string tmpSrcFile = "";
			if (!destPath.EndsWith("\\")) destPath += "\\";
            
			if (!Directory.Exists(destPath))
				Directory.CreateDirectory(destPath);
            
			try
			{
				FileSystemInfo[] fsiArray = diStart.GetFileSystemInfos();
				for (int i = 0; i < fsiArray.Length; i++)
				{
					FileSystemInfo fsiEntry = fsiArray[i];
					if (fsiEntry.GetType() == typeof(DirectoryInfo))
					{
						if (recursive)
						{
							// destPath ends in a backslash (see the top), so names join cleanly.
							tmpDestPath = string.Format("{0}{1}\\",destPath, fsiEntry.Name);
							DirectoryInfo diNext = new DirectoryInfo(string.Format("{0}\\{1}\\", diStart.FullName, fsiEntry.Name));
							CopyDirectory(diNext, tmpDestPath, recursive);
						}
					}
					else
					{
						tmpDestFile = destPath + fsiEntry.Name;
						// The entry's own full name, so diStart needs no trailing backslash.
						tmpSrcFile = fsiEntry.FullName;
						// The true argument overwrites files already at the destination.
						System.IO.File.Copy(tmpSrcFile, tmpDestFile, true);
					}
				}
			}
			catch (Exception ex)
			{
				// Only the message is kept; the original exception type and stack trace are lost.
				throw new Exception(string.Format("The process failed: {0}", ex.Message));
			}
		}
	

		/// <summary>
		/// Retrieve text file names from the directory path. This assumes 
		/// that the results for each measurement is a text file format
		/// </summary>
		/// <param name="dirPath">Directory path</param>
		/// <returns>List of all text file names in the selected directory</returns>
		public static ArrayList GetAllTextFilesFromDirectory(string dirPath)
		{
			ArrayList fileNames = new ArrayList();
			DirectoryInfo di = new DirectoryInfo(dirPath);
			FileInfo file;
			// The "*.txt" pattern is matched by Windows and can also return extensions that only
			// start with ".txt".
			FileInfo[] fileArray = di.GetFiles("*.txt");

			for (int i = 0; i < fileArray.Length; i++)
			{
				file = fileArray[i];
				fileNames.Add(file.Name);
			}
			return fileNames;
		}
		#endregion
	}
}
