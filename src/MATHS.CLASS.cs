using System;

namespace Agilent.SAFaultDetectives.TestLib
{
	/// <summary>
	/// Provides common math functions.
	/// </summary>
	public class Maths
	{

		public Maths()
		{
		}

		#region Decibels

		/// <summary>
		/// Convert a volts-squared quantity to dBm
		/// </summary>
		/// <returns>dBm quantity</returns>
		public static double TenLog10(double dValue)
		{
			// Zero or negative input has no logarithm, so a message is written to the console and
			// the negated ConstValue.NA is returned instead of throwing.
			if(dValue <= 0.0)
			{
				Console.WriteLine(string.Format("'TenLog10()'- Calculate logarithm of a zero or negative value: {0}", dValue.ToString()));
				return(-Convert.ToDouble(ConstValue.NA));
			}
			else
				return(10.0 * Math.Log10(dValue));
		}
		
		/// <summary>
		/// Convert a volts quantity to dB
		/// </summary>
		/// <returns>dB quantity</returns>
		public static double TwentyLog10(double dValue)
		{
			// Same zero or negative guard as TenLog10 and the same negated ConstValue.NA result.
			if(dValue <= 0.0)
			{
				Console.WriteLine(string.Format("'TwentyLog10()'- Calculate logarithm of a zero or negative value: {0}", dValue.ToString()));
				return(-Convert.ToDouble(ConstValue.NA));
			}
			else
				return(20.0 * Math.Log10(dValue));
		}

		/// <summary>
		/// Convert a volts-squared quantity to dBm
		/// </summary>
		/// <returns>dBm quantity</returns>
		public static double MagSqTodBm(double dValue)
		{
			if(dValue <= 0.0)
			{
				Console.WriteLine(string.Format("'MagSqTodBm()'- Calculate logarithm of a zero or negative value: {0}", dValue.ToString()));
				return(-Convert.ToDouble(ConstValue.NA));
			}
			else
				return(10.0 * Math.Log10(dValue) + 10.0);
		}

		#endregion

		/// <summary>
		/// Find the minimum value in an array
		/// </summary>
		/// <param name="aValues">set of values</param>
		/// <returns>minimum value in 'aValues'</returns>
		public static double FindMinValue(double[] aValues)
		{
			// An empty array throws IndexOutOfRangeException here; a null array throws
			// NullReferenceException.
			double dMin = aValues[0];

			for (int i = 0; i < aValues.Length; i++)
			{						
				if(dMin > aValues[i])
				{
					dMin = aValues[i];
				}
			}
			return(dMin);
		}
		/// <summary>
		/// Find the maximum value in an array
		/// </summary>
		/// <param name="aValues">set of values</param>
		/// <returns>maximum value in 'aValues'</returns>
		public static double FindMaxValue(double[] aValues)
		{		
			// An empty array throws IndexOutOfRangeException here.
			double dMax = aValues[0];

			for (int i = 0; i < aValues.Length; i++)
			{							
				if(dMax < aValues[i])
				{
					dMax = aValues[i];
				}
			}
			return(dMax);
		}

		/// <summary>
		/// Find the average of set of values.
		/// </summary>
		/// <param name="aValues">set of values</param>
		/// <returns>average of 'aValues'</returns>
		public static double FindAverageValue(double[] aValues)
		{
			double sum = 0.0;

			try
			{		

				for (int i = 0; i < aValues.Length; i++)
				{
					sum += aValues[i];
				}						
								
				// Through SafeDivide an empty array yields 0 rather than NaN, and so does a zero
				// sum; {2, 4} gives 3.
				return SafeDivide(sum, aValues.Length);			
				
			}
			catch (Exception)
			{
				throw;
			}
		}


		/// <summary>
		/// Find the mean value of an array.
		/// </summary>
		/// <param name="aValues">set of values</param>
		/// <returns>mean value of 'aValues'</returns>
		public static double FindMeanValue(double[] aValues)
		{
			double runningSum = FindSumValue(aValues);
			// Unlike FindAverageValue, an empty array gives 0/0 = NaN here.
			return runningSum / aValues.Length;
		}

		/// <summary>
		/// Find the standard deviation of an array.
		/// </summary>
		/// <param name="aValues">set of values</param>
		/// <returns>standard deviation of 'aValues'</returns>
		public static double FindStdDeviation(double[] aValues)
		{			
			double dStdDev = 0;
			double dAvg = 0;
			double dRunningSum = 0;
			int n = 0;

			try
			{
				n = aValues.Length;
            
				// An empty array returns 0 rather than dividing by zero.
				if (n == 0)
				{
					return dStdDev;
				}
            
				dAvg = FindAverageValue(aValues);
				for (int i = 0; i < n; i++)
				{
					dRunningSum += Math.Pow((aValues[i] - dAvg), 2);
				}
            
				dStdDev = Math.Sqrt(SafeDivide(dRunningSum, n));
			}
			catch (Exception)
			{
				throw;
			}
			return dStdDev;
		}

		/// <summary>
		/// Find the sum value in a series of number.
		/// </summary>
		/// <param name="aValues">set of values</param>
		/// <returns>sum of 'aValues'</returns>
		public static double FindSumValue(double[] aValues)
		{
			double sum = 0;

			for (int i = 0; i < aValues.Length; i++)
			{
				sum += aValues[i];
			}

			return sum;
		}

		/// <summary>
		/// This function will divide 'value1' by 'value2' and check the 
		/// dividend for '0' amd 'value2' for Devide By Zero error.
		/// </summary>
		/// <param name="value1">numerated</param>
		/// <param name="value2">denumerated</param>
		/// <returns>value1/value2</returns>
		private static double SafeDivide(double value1, double value2)
		{
			double dResult = 0.0;
		
			try
			{
				// Returns 0 when either value is zero, so a zero divisor gives 0 instead of
				// Infinity or NaN.
				if (!((value1 == 0.0) || (value2 == 0.0)))
				{
					dResult = value1 / value2;
				}
			}
			catch
			{
			}
		
			return dResult;
		}

		public static string GetStringValueFromASCII(double dValue)
		{
			// Rounds to the nearest whole number; anything outside 0..255 throws
			// OverflowException, so 65.0 gives "A".
			byte iTemp = Convert.ToByte(Convert.ToDecimal(dValue));
			char cTemp = Convert.ToChar(iTemp);
			string sValue = cTemp.ToString();
			return sValue;
		}

		#region Conversion to/from Base Units

		/// <summary>
		/// Convert a value from its base units to another unit space (i.e. a value of .000000025 Henries can be converted to 25 nH)
		/// 
		/// NOTE: This method assumes the following base units:
		/// Hertz, Volts, Ohms, Amps, Seconds, Henries, %, deg
		/// </summary>
		/// <param name="dBaseValue">base value in Hertz, Volts, Ohms, Amps, Seconds, Henries, %, deg</param>
		/// <param name="sUnits">Units to convert to.</param>
		/// <returns>The underscaled value.</returns>
		public static double ConvertFromBaseUnits(double dBaseValue, string sUnits)
		{
			// Only the first character chooses the scale, so any unit beginning with a known
			// prefix letter is scaled; 2.5e-8 with "nH" gives 25. An empty or null unit string
			// throws.
			double dValue = dBaseValue;

			switch (sUnits[0])
			{
				case 'f':
					dValue = dBaseValue * 1e+15;
					break;
				case 'p':
					dValue = dBaseValue * 1e+12;
					break;
				case 'n':
					dValue = dBaseValue * 1e+09;
					break;
				case 'u':
					dValue = dBaseValue * 1e+06;
					break;
				case 'm':
					// "mho" starts with 'm' but is not milli, so it is returned unchanged; "min"
					// converts seconds to minutes, 120 giving 2.
					if (sUnits == "mho")
					{
						// do not convert mho
						break;
					}
					else if (sUnits == "min")
					{
						dValue = dBaseValue / 60.0;
					}
					else
					{
						dValue = dBaseValue * 1000.0;
					}
					break;
				case 'k':
				case 'K':
					dValue = dBaseValue * 0.001;
					break;
				case 'M':
					dValue = dBaseValue * 0.000001;
					break;
				case 'G':
					dValue = dBaseValue * 0.000000001;
					break;
				case 'T':
					dValue = dBaseValue * 0.000000000001;
					break;
				case 'P':
					dValue = dBaseValue * 0.000000000000001;
					break;
				case 'E':
					dValue = dBaseValue * 0.000000000000000001;
					break;
				// Bare 'h' and 'd' are not prefixes; only the exact strings "hr" and "day"
				// convert, 7200 s giving 2 hr. Other units are returned unchanged.
				case 'h':
					if (sUnits == "hr")
					{
						dValue = dBaseValue / 60.0 / 60.0;
					}
					break;
				case 'd':
					if (sUnits == "day")
					{
						dValue = dBaseValue / 60.0 / 60.0 / 24.0;
					}
					break;
			}
			return dValue;
		}

		/// <summary>
		/// Convert a value to base units from a speciifc unit space (i.e. a value of 25nH can be converted ot .000000025 Henries)
		/// 
		/// NOTE: This method assumes the following base units:
		/// Hertz, Volts, Ohms, Amps, Seconds, Henries, %, deg
		/// </summary>
		/// <param name="dValue">Value to be converted.</param>
		/// <param name="sUnits">Units for the value in question.</param>
		/// <returns>Value in base units</returns>
		public static double ConvertToBaseUnits(double dValue, string sUnits)
		{
			double dBaseUnits = dValue;

			// Inverse of ConvertFromBaseUnits, selected by the first character: 25 with "nH" gives
			// 2.5e-8.
			switch (sUnits[0])
			{
				case 'f':
					dBaseUnits = dValue * 0.000000000000001;
					break;
				case 'p':
					dBaseUnits = dValue * 0.000000000001;
					break;
				case 'n':
					dBaseUnits = dValue * 0.000000001;
					break;
				case 'u':
					dBaseUnits = dValue * 0.000001;
					break;
				case 'm':
					// As in ConvertFromBaseUnits, "mho" is not milli and is returned unchanged.
					if (sUnits == "mho")
					{
						// do not convert mho
						break;
					}
					else if (sUnits == "min")
					{
						dBaseUnits = dValue * 60.0;
					}
					else
					{
						dBaseUnits = dValue * 0.001;
					}
					break;
				case 'k':
				case 'K':
					dBaseUnits = dValue * 1000.0;
					break;
				case 'M':
					dBaseUnits = dValue * 1000000.0;
					break;
				case 'G':
					dBaseUnits = dValue * 1000000000.0;
					break;
				case 'T':
					dBaseUnits = dValue * 1000000000000.0;
					break;
				case 'P':
					dBaseUnits = dValue * 1000000000000000.0;
					break;
				case 'E':
					dBaseUnits = dValue * 1000000000000000000.0;
					break;
				// "Hz" starts with 'H', which is no prefix, so it is left unscaled, as is every
				// other unit not handled.
				case 'H':
					if (sUnits == "Hz")
					{
						dBaseUnits = dValue;
					}
					break;
				case 'h':
					if (sUnits == "hr")
					{
						dBaseUnits = dValue * 60.0 * 60.0;
					}
					break;
				case 'd':
					if (sUnits == "day")
					{
						dBaseUnits = dValue * 60.0 * 60.0 * 24.0;
					}
					break;
			}
			return dBaseUnits;
		}

		#endregion

	}
}
