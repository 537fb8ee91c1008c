/*
 * Writes prefixed log lines through Debug.WriteLine, which runs only in builds that define DEBUG.
 * IsEnable and Prefix are shared static fields, so changing either one affects every caller at
 * once.
 */
using System;
using System.Diagnostics;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    public class NavigatorLogger
    {
		public static void Add(string msg)
        {

			if (IsEnable)
				Debug.WriteLine(Prefix + ": " + msg);
		}

		public static void AddWarning(string msg)
        {
			if (IsEnable)
				Debug.WriteLine(Prefix + ".Warning: " + msg);
		}

		public static void AddError(string msg)
        {
			if (IsEnable)
				Debug.WriteLine(Prefix + ".Error: " + msg);
		}

		public static void AddCriticalError(string msg)
        {
			if (IsEnable)
				Debug.WriteLine(Prefix + ".CriticalError: " + msg);
		}

		public static void Add(Exception e, string msg)
        {
			if (IsEnable)
				Debug.WriteLine(Prefix + ".Exception: " + msg + " : " + e.ToString());
		}

		public static void MethodError(Exception e, string MethodName)
        {
			if (IsEnable)
				Debug.WriteLine(Prefix + ": " + "Error in " + MethodName + ": " + e.ToString());
		}

        /// <summary>
        /// Defaults to on; setting it to false silences all six methods without removing any calls.
        /// </summary>
        public static bool IsEnable = true;
        public static string Prefix = "FuelHistory library";
    }
}
