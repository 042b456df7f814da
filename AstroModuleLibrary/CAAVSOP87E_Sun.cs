using System;

namespace AstroModuleLibrary
{
	/// <summary>
	/// Each member evaluates the same coefficient table with VSOP87; the plain form goes through
	/// Calculate and the DASH form through Calculate_Dash, so each X/Y/Z pair must keep using one
	/// table for both.
	/// </summary>
	internal class CAAVSOP87E_Sun
	{
		/// <summary>
		/// Return Type: double
		/// </summary>
		public static double X(double JD)
		{


			//Return the result
			return VSOP87.Calculate(JD, VSOP87E_SUN.g_VSOP87E_X_SUN,
				VSOP87E_SUN.g_VSOP87E_X_SUN.Length, false);
		}
		/// <summary>
		/// Return Type: double
		/// </summary>
		public static double X_DASH(double JD)
		{


			//Return the result
			return VSOP87.Calculate_Dash(JD, VSOP87E_SUN.g_VSOP87E_X_SUN, VSOP87E_SUN.g_VSOP87E_X_SUN.Length);
		}
		/// <summary>
		/// Return Type: double
		/// </summary>
		public static double Y(double JD)
		{


			//Return the result
			return VSOP87.Calculate(JD, VSOP87E_SUN.g_VSOP87E_Y_SUN,
				VSOP87E_SUN.g_VSOP87E_Y_SUN.Length, false);
		}
		/// <summary>
		/// Return Type: double
		/// </summary>
		public static double Y_DASH(double JD)
		{


			//Return the result
			return VSOP87.Calculate_Dash(JD, VSOP87E_SUN.g_VSOP87E_Y_SUN, VSOP87E_SUN.g_VSOP87E_Y_SUN.Length);
		}
		/// <summary>
		/// Return Type: double
		/// </summary>
		public static double Z(double JD)
		{


			//Return the result
			return VSOP87.Calculate(JD, VSOP87E_SUN.g_VSOP87E_Z_SUN,
				VSOP87E_SUN.g_VSOP87E_Z_SUN.Length, false);
		}
		/// <summary>
		/// Return Type: double
		/// </summary>
		public static double Z_DASH(double JD)
		{


			//Return the result
			return VSOP87.Calculate_Dash(JD, VSOP87E_SUN.g_VSOP87E_Z_SUN, VSOP87E_SUN.g_VSOP87E_Z_SUN.Length);
		}
	}

}
