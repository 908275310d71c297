/*
 * Provides callbacks for the Aspose Words and PDF libraries that show each warning in a message
 * box, and one that aborts Words document loading after a time limit.
 */
using System;
using System.Net.Mail;
using System.Windows.Forms;
using System.Net.Mail;
using System.Drawing;
using Point = System.Drawing.Point;
using System.Text.Json;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using Font = System.Drawing.Font;


namespace RenbeRix
{
	public class HandleLogWarning : Aspose.Words.IWarningCallback
	{
		public void Warning(Aspose.Words.WarningInfo info)
		{
			MessageBox.Show(info.Description);
		}
	}
	public class TimeoutLoadingCallback : Aspose.Words.Loading.IDocumentLoadingCallback
	{
		/// <summary>
		/// Timing starts when the callback is constructed, not when loading begins.
		/// </summary>
		private readonly System.Diagnostics.Stopwatch __stopwatch;
		private readonly double __maxDuration;
		public TimeoutLoadingCallback(double maxDurationSeconds)
		{
			__maxDuration = maxDurationSeconds;
			__stopwatch = System.Diagnostics.Stopwatch.StartNew();
		}

		public void Notify(Aspose.Words.Loading.DocumentLoadingArgs args)
		{
			// Checked on each loading notification; with 30 seconds, the first notification after
			// 30.5 seconds throws and aborts the load.
			if (__stopwatch.Elapsed.TotalSeconds > __maxDuration)
			{
				__stopwatch.Stop();
				throw new OperationCanceledException("Loading Timed Out.");
			}
		}
	}

	public class HandleLogWarning1 : Aspose.Pdf.IWarningCallback
	{
		public Aspose.Pdf.ReturnAction Warning(Aspose.Pdf.WarningInfo warning)
		{
			MessageBox.Show(warning.WarningMessage);
			// Continue lets PDF processing go on after the user dismisses each warning.
			return Aspose.Pdf.ReturnAction.Continue;
		}
	}
}
