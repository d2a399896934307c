/*
 * Turns command-line arguments into a mode, option flags and up to four named values. The
 * constructor runs AnalizeArgs once, and the read-only properties then expose the results. When
 * IsValid is false, ErrorArg holds the reason: a usage or error message from the resources, or the
 * argument that could not be placed. Options live in a Hashtable keyed by lowercase letters. That
 * table, the mode and prevOption together decide where each following bare word goes.
 */
using System;
using System.Collections;

namespace UpdatePlcInfo
{
  public class WakeupParam
  {
    private bool _isOk;
    private ProcessingMode _mode;
    private string _errArg;
    private string _protocolDir;
    private string _driverName;
    private string _fileName;
    private string _langName;
    private Hashtable _options;

    public WakeupParam( string[] args )
    {
      _isOk = false;
      _mode = ProcessingMode.DIRECT_MODE;
      _errArg = null;
      _protocolDir = null;
      _driverName = null;
      _fileName = null;
      _langName = null;
      _options = new Hashtable();

      // With no arguments the usage text is produced, with the namespace filled in twice, and
      // IsValid stays false.
      if( args.Length == 0 )
      {
        _errArg = string.Format(
          UpdatePlcInfo.Resources.ConstValue.UsageMessage
          ,GetType().Namespace
          ,GetType().Namespace
        );
        return;
      }

      _isOk = AnalizeArgs( args );
    }

    public bool IsValid
    {
      get { return _isOk; }
    }

    public bool IsRebuild
    {
      get { return _options.Contains( "r" ); }
    }

    public bool IsSelectLang
    {
      get { return _options.Contains( "l" ); }
    }

    public bool IsLoadDriverList
    {
      get { return _options.Contains( "f" ); }
    }

    public bool IsDirectMode
    {
      get { return _mode == ProcessingMode.DIRECT_MODE; }
    }

    public bool IsFileMode
    {
      get { return _mode == ProcessingMode.FILE_MODE; }
    }

    public string ErrorArg
    {
      get { return _errArg; }
    }

    public string ProtocolDir
    {
      get { return _protocolDir; }
    }

    public string DriverName
    {
      get { return _driverName; }
    }

    public string FileName
    {
      get { return _fileName; }
    }

    public string LanguageName
    {
      get { return _langName; }
    }

    public bool IsConsoleMode
    {
      get { return _options.Contains( "c" ); }
    }

    /// <summary>
    /// Also true when -f or -rebuild was given, because both of those set q themselves.
    /// </summary>
    public bool IsQuietMode
    {
      get { return _options.Contains( "q" ); }
    }

    public bool IsGovernLogFileMode
    {
      get { return _options.Contains( "nl" ); }
    }

    public bool IsGovernStatusFileMode
    {
      get { return _options.Contains( "ns" ); }
    }


    /// <summary>
    /// Walks the arguments once, left to right. Each bare word is bound to the option just before
    /// it, or otherwise to the next free positional slot. After the walk, checks that the required
    /// values are present for the chosen mode. Returns false at the first problem and leaves the
    /// reason in _errArg.
    /// </summary>
    private bool AnalizeArgs( string[] args )
    {
      // Holds the last single-letter option seen. A bare word right after -f or -l becomes that
      // option's value.
      string prevOption = string.Empty;

      foreach( string arg in args )
      {
        if( arg.StartsWith( "-" ) )
        {
          // Matches on the prefix without regard to case, so -REBUILD counts. This branch does not
          // change prevOption.
          if( arg.ToLower().StartsWith( "-rebuild" ) )
          {
            if( !_options.Contains( "r" ) )
            {
              _options.Add( "r", true );
              // The indexer is used instead of Add, so an earlier -q does not cause an error. A -q
              // that comes after -rebuild or -f, however, is reported as a duplicate.
              _options["q"] = true;
            }
            else
            {
              _errArg = UpdatePlcInfo.Resources.ConstValue.Argument_R_Overlap;
              return false;
            }
          }
          else
          {
            // Drops the leading dash and lowercases the rest. A lone "-" gives an empty option and
            // falls to the illegal-argument branch.
            string option = arg.Substring( 1, arg.Length - 1 ).ToLower();

            if( option.Equals( "f" ) )
            {
              if( !_options.Contains( option ) )
              {
                _options.Add( option, true );
                _mode = ProcessingMode.FILE_MODE;
                _options["q"] = true;
              }
              else
              {
                _errArg = UpdatePlcInfo.Resources.ConstValue.Argument_F_Overlap;
                return false;
              }
            }
            else if( option.Equals( "c" )
              && !prevOption.Equals( "f" ) && !prevOption.Equals( "l" ) )
            {
              // Reached only when -c does not directly follow -f or -l. In that position it is
              // treated as an illegal argument, because the previous option still awaits its
              // value.
              if( !_options.Contains( option ) )
              {
                _options.Add( option, true );
              }
              else
              {
                _errArg = UpdatePlcInfo.Resources.ConstValue.Argument_C_Overlap;
                return false;
              }
            }
            else if( option.Equals( "q" )
              && !prevOption.Equals( "f" ) && !prevOption.Equals( "l" ) )
            {
              if( !_options.Contains( option ) )
              {
                _options.Add( option, true );
              }
              else
              {
                _errArg = UpdatePlcInfo.Resources.ConstValue.Argument_Q_Overlap;
                return false;
              }
            }
            else if( option.Equals( "l" )
              && !prevOption.Equals( "f" ) )
            {
              if( !_options.Contains( option ) )
              {
                _options.Add( option, true );
              }
              else
              {
                _errArg = UpdatePlcInfo.Resources.ConstValue.Argument_L_Overlap;
                return false;
              }
            }
            else if( option.Equals( "nl" ) )
            {
              if( !_options.Contains( option ) )
              {
                _options.Add( option, true );
              }
              else
              {
                _errArg = UpdatePlcInfo.Resources.ConstValue.Argument_NL_Overlap;
                return false;
              }
            }
            else if( option.Equals( "ns" ) )
            {
              if( !_options.Contains( option ) )
              {
                _options.Add( option, true );
              }
              else
              {
                _errArg = UpdatePlcInfo.Resources.ConstValue.Argument_NS_Overlap;
                return false;
              }
            }
            else
            {
              // Also reached by -c, -q or -l when they stand where the value of -f or -l is
              // expected.
              _errArg = string.Format( UpdatePlcInfo.Resources.ConstValue.IllegalArgument, arg );
              return false;
            }

            prevOption = option;
          }
        }
        // Option以外
        else
        {
          // Example: for "-f list.txt dir", list.txt becomes the file name and dir the protocol
          // directory. Clearing prevOption stops a later word from being taken as a second file
          // name.
          if( prevOption.Equals( "f" ) && _fileName == null )
          {
            _fileName = arg;
            prevOption = string.Empty;

            // ファイルモードの場合は、ドライバ名指定有り
            if( _driverName != null )
            {
              // Catches a driver name given before the file. The check after the loop catches one
              // given after it.
              _errArg = UpdatePlcInfo.Resources.ConstValue.ExistDriverNameOnFileMode;
              return false;
            }
          }
          else if( prevOption.Equals( "l" ) && _langName == null )
          {
            _langName = arg;
            prevOption = string.Empty;
          }
          else if(!prevOption.Equals("f")
               && !prevOption.Equals( "l") 
               && _protocolDir == null)
          {
            // Bare words not bound to -f or -l fill the protocol directory first and then the
            // driver name.
            _protocolDir = arg;
          }
          else if(!prevOption.Equals("f")
               && !prevOption.Equals("l")
               && _driverName == null)
          {
            _driverName = arg;
          }
          else
          {
            // A third positional word, or a second value for -l, fails with the raw argument
            // itself as the error text.
            _errArg = arg;
            return false;
          }
        }
      }

      // host_001
      if( _protocolDir == null )
      {
        // Required in every mode, including rebuild.
        _errArg = UpdatePlcInfo.Resources.ConstValue.NothingProtocolDirectory;
        return false;
      }

      // host_002
      if( IsSelectLang && _langName == null )
      {
        _errArg = UpdatePlcInfo.Resources.ConstValue.NothingLangName;
        return false;
      }

      // host_007
      if( !IsRebuild )
      {
        // 直接指定モード時
        if( IsDirectMode )
        {
          // Rebuild mode skips both the driver and the file checks below.
          if( _driverName == null )
          {
            _errArg = UpdatePlcInfo.Resources.ConstValue.NothingDriverName;
            return false;
          }
        }
        // ファイル指定モード時
        else
        {
          if( _fileName == null )
          {
            _errArg = UpdatePlcInfo.Resources.ConstValue.NothingFileName;
            return false;
          }
          // ファイル名の後にドライバ名指定有り
          if( _driverName != null )
          {
            _errArg = UpdatePlcInfo.Resources.ConstValue.ExistDriverNameOnFileMode;
            return false;
          }
        }
      }

      // Example: "dir drv -l ja -nl" is valid in direct mode, with the options l and nl set and
      // the language ja.
      return true;
    }
  }
}
