/*
 * Holds the sequencer policy in a static field that both the constructor and Policy write, so all
 * callers share one value and the last write wins. StopNow returns true only for Status.fail under
 * "Stop On Fail"; any other status or policy, null included, lets the sequence continue.
 */
namespace Agilent.SAFaultDetectives.TestLib
{
	/// <summary>
	/// Summary description for TestContrl.
	/// </summary>
	// This class contains Test Sequence Control Policy
	public class TestContrl
	{
		private static string m_sequencerPolicy;

		public TestContrl(string policy)
		{
			m_sequencerPolicy = policy;
		}

		public static string Policy
		{
			set { m_sequencerPolicy = value; }
			get { return m_sequencerPolicy; }
		}

		public static bool StopNow(int iStatus)
		{
			bool bStopNow = false;
			
			if (iStatus == (int)Status.fail)
			{
				switch(m_sequencerPolicy)
				{
					case "Continue On Fail":
						bStopNow = false;
						break;
					case "Stop On Fail":
						bStopNow = true;
						break;
					default:
						break;
				}
			}
			
			return bStopNow;
		}
	}
}
