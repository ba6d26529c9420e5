using System;

namespace Agilent.SAFaultDetectives.TestLib
{
	/// <summary>
	/// Summary description for TestEnv.
	/// </summary>
	public class TestEnv
	{
		private static string m_envfilename = "";

		private static string m_startupPath = "";

		public TestEnv(string filename, string startupPath)
		{
			// The values are stored in static fields, so constructing an instance sets global
			// state, and the last construction wins.
			m_envfilename = filename;
			m_startupPath = startupPath;
		}

		public static string GetStartupPath()
		{
			return m_startupPath;
		}

		public static string GetEnvFileName()
		{
			return m_envfilename;
		}

		public static string GetEnvData(string requestedParameter)
		{
			string retvalue = null;

			string envfilename = GetEnvFileName();
			// A null or empty name (no TestEnv constructed yet) falls back to "env.txt" in the
			// working directory.
			if (envfilename == null || envfilename == "") envfilename = "env.txt";

			retvalue = TestUtils.ReadFileInfo(envfilename, requestedParameter); 
			return retvalue;
		}

		// Get the requested parameter from the env file
		// and compare it with the value in the expression (parameter = value)
		// When equal, will return true 
		// else return false
		public static bool IsEnvData(string expression)
		{
			bool bRetValue = false;
			string[] values;

			if (expression == null) throw new Exception("String value can not be null");

			values = expression.Split('=');
			string request = values[0].Trim();
			// An expression with no '=' throws IndexOutOfRange; a missing key gives null, which
			// never equals the target.
			string target = values[1].Trim();
			string retVal = GetEnvData(request);
			if (target == retVal) bRetValue = true;
			
			return bRetValue;
		}
	}
}
