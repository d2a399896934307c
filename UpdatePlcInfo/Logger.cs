/*
 * Writes timestamped log lines and "driver,status" lines to two files in dir, each named after the
 * namespace. Each file is created, or truncated if present, only when its flag is false, and every
 * writing method checks the same flag. The Start and End calls set a nesting level meant to be
 * used in the order StartDriver, StartLanguage, EndLanguage, EndDriver.
 */
using System;
using System.IO;

namespace UpdatePlcInfo
{
	public class Logger
	{
		private int _numIndent;

		private bool _noLog = true;
		private bool _noStatus = true;

		private StreamWriter _writer;
		private StreamWriter _statusWriter;

		public Logger( string dir, bool noLog, bool noStatus )
		{
			_noLog =  noLog;
			_noStatus =  noStatus;
			if ( !noLog )
			{
				// The namespace here is "UpdatePlcInfo", so the log goes to dir\UpdatePlcInfo.log;
				// FileMode.Create replaces any previous run's file.
				string logName = string.Format( @"{0}\{1}.log", dir, GetType().Namespace );
				FileStream fs = File.Open( logName, FileMode.Create );
				_writer = new StreamWriter( fs );
			}

			if ( !noStatus )
			{
				string statusName = string.Format( @"{0}\{1}.sts", dir, GetType().Namespace );
				FileStream statusStream = File.Open( statusName, FileMode.Create );
				_statusWriter = new StreamWriter( statusStream );
			}

		}

		public void Close()
		{
			// Each writer exists only when its flag was false, so the same flag guards each Close.
			if ( !_noLog ) _writer.Close();
			if ( !_noStatus ) _statusWriter.Close();
		}

		/// <summary>
		/// The caption is written before the level changes, so it uses the outer level;
		/// StartLanguage sets 2, EndLanguage returns to 1, StartDriver sets 1 and EndDriver returns
		/// to 0.
		/// </summary>
		public void StartLanguage( string langName )
		{
			if ( !_noLog )
			{
				Put( string.Format( "{0}={1}", Resources.ConstValue.CaptionLanguage, langName ) );
				_numIndent = 2;
			}
		}

		public void StartDriver( string driverName )
		{
			if ( !_noLog )
			{
				Put( string.Format( "{0}={1}", Resources.ConstValue.CaptionDriver, driverName ) );
				_numIndent = 1;
			}
		}

		public void EndLanguage()
		{
			if ( !_noLog )
			{
				_numIndent = 1;
			}
		}

		public void EndDriver()
		{
			if ( !_noLog )
			{
				_numIndent = 0;
			}
		}

		public void Put( string text )
		{
			if ( !_noLog )
			{
				_writer.WriteLine( string.Format( "{0} {1}{2}", DateAndTime, Indent, text ) );
			}
		}

		public void PutStatus( string driverName, StatusCode status )
		{
			if ( !_noStatus )
			{
				// The status is written as the enum member name from ToString, after the driver
				// name and a comma.
				_statusWriter.WriteLine( string.Format( "{0},{1}", driverName, status.ToString() ) );
			}
		}

		private string DateAndTime
		{
			get
			{
				// Local time on a 24-hour clock, to the second.
				return string.Format( "{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now );
			}
		}

		private string Indent
		{
			get
			{
				string ind = string.Empty;
				for ( int i=0; i<_numIndent; i++ )
				{
				}

				return ind;
			}
		}

	}

}
