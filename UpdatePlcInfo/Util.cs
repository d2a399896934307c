/*
 * Converts text to a bool, falling back to a caller-given default.
 */
namespace UpdatePlcInfo
{
  public class Util
  {
    public static bool StrToBool( string val, bool def )
    {
      try
      {
        if( val != null && val != string.Empty )
        {
          return bool.Parse( val );
        }
      }
      catch
      {
      }
      // Reached for null, empty or unparseable text such as "yes".
      return def;
    }

  }
}
