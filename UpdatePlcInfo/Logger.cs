using System;
using System.IO;

namespace UpdatePlcInfo
{
	public class Logger
	{
		private int _numIndent;

		private bool _logMode = true;
		private bool _stsMode = true;

		private StreamWriter _writer;
		private StreamWriter _writer2;

		public Logger( string dir, bool logMode, bool stsMode )
		{
			_logMode =  logMode;
			_stsMode =  stsMode;
			if ( !logMode )
			{
				string logName = string.Format( @"{0}\{1}.log", dir, GetType().Namespace );
				FileStream fs = File.Open( logName, FileMode.Create );
				_writer = new StreamWriter( fs );
			}

			if ( !stsMode )
			{
				string logName2 = string.Format( @"{0}\{1}.sts", dir, GetType().Namespace );
				FileStream fs2 = File.Open( logName2, FileMode.Create );
				_writer2 = new StreamWriter( fs2 );
			}

		}

		public void Close()
		{
			if ( !_logMode ) _writer.Close();
			if ( !_stsMode ) _writer2.Close();
		}

		public void StartLanguage( string langName )
		{
			if ( !_logMode )
			{
				Put( string.Format( "{0}={1}", Resources.ConstValue.CaptionLanguage, langName ) );
				_numIndent = 2;
			}
		}

		public void StartDriver( string driverName )
		{
			if ( !_logMode )
			{
				Put( string.Format( "{0}={1}", Resources.ConstValue.CaptionDriver, driverName ) );
				_numIndent = 1;
			}
		}

		public void EndLanguage()
		{
			if ( !_logMode )
			{
				_numIndent = 1;
			}
		}

		public void EndDriver()
		{
			if ( !_logMode )
			{
				_numIndent = 0;
			}
		}

		public void Put( string text )
		{
			if ( !_logMode )
			{
				_writer.WriteLine( string.Format( "{0} {1}{2}", DateAndTime, Indent, text ) );
			}
		}

		public void PutStatus( string driverName, StatusCode status )
		{
			if ( !_stsMode )
			{
				_writer2.WriteLine( string.Format( "{0},{1}", driverName, status.ToString() ) );
			}
		}

		private string DateAndTime
		{
			get
			{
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
