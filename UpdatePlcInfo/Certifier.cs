/*
 * Computes and checks certification keys for a PLC driver from a PLC id, a vendor name and a
 * driver name. Certifier holds these inputs plus an expected key once SetCertification or the
 * four-argument constructor has run. IsCertified and IsCertifiedByRaw recompute the key through
 * MakeCertificationKey and compare it with the stored one; both return false before inputs are set
 * or after ClearCertification. The vendor name picks the scheme: the PRODUCT_VENDOR_NAME value
 * gives an 8-character key from the driver name and PLC id, and any other name gives 8 hex digits
 * from a vendor-name checksum followed by 8 such characters. ConvertParameter, DriverName and
 * VendorName turn the raw inputs into the numbers and bytes those schemes use.
 */
using System;
using System.Text;

namespace UpdatePlcInfo
{
  public class Certifier
  {
    private const string PRODUCT_VENDOR_NAME = "Northwind Panel Works";

    /// <summary>
    /// Gates every public getter; the other fields are only read while this is true.
    /// </summary>
    private bool _isSet;
    private string _certificationKey;
    private uint _plcId;
    private string _vendorName;
    private string _driverName;

    public Certifier()
    {
      _isSet = false;
    }

    public Certifier( string certificationKey, uint plcId, string vendorName, string driverName )
    {
      SetCertification( certificationKey, plcId, vendorName, driverName );
    }

    public bool IsCertified
    {
      get
      {
        if( _isSet )
        {
          // The recomputed key is hex-encoded with Encode before the comparison, so the stored key
          // must be in that encoded form.
          return DoCertification( _certificationKey, _plcId, _vendorName, _driverName, false );
        }
        return false;
      }
    }

    public bool IsCertifiedByRaw
    {
      get
      {
        if( _isSet )
        {
          // Raw mode compares against the unencoded key, the same string CertificationKey returns.
          return DoCertification( _certificationKey, _plcId, _vendorName, _driverName, true );
        }
        return false;
      }
    }

    public string CertificationKey
    {
      get
      {
        if( _isSet )
        {
          // Returns the raw key, not the Encode form that IsCertified compares against; the stored
          // _certificationKey plays no part here.
          return MakeCertificationKey( _plcId, _vendorName, _driverName );
        }
        return null;
      }
    }

    public void SetCertification( string certificationKey, uint plcId, string vendorName, string driverName )
    {
      _certificationKey = certificationKey;
      _plcId = plcId;
      _vendorName = vendorName;
      _driverName = driverName;
      _isSet = true;
    }

    public void ClearCertification()
    {
      // Only the flag is cleared; the old field values remain but are ignored until the next
      // SetCertification.
      _isSet = false;
    }

    public static string Encode( string org )
    {
      // ML上で同期を取るときに不正文字を排除するためにHex表示にする。

      string dest = string.Empty;

      char[] chars = org.ToCharArray();
      foreach( char ch in chars )
      {
        // Each UTF-16 code unit becomes at least two uppercase hex digits, e.g. "A1" gives "4131";
        // code units above 0xFF give three or four digits, so the output is not always twice the
        // input length.
        dest += ( (ushort)ch ).ToString( "X02" );
      }

      return dest;
    }


    // 認証キーの生成を行う。
    private string MakeCertificationKey( uint plcId, string vendorName, string driverName )
    {
      string ret = null;
      // Exact, case-sensitive match; a null vendorName throws here.
      if( vendorName.Equals( PRODUCT_VENDOR_NAME ) )
      {
        ConvertParameter cp = new ConvertParameter( plcId );
        DriverName dn = new DriverName( driverName );
        ret = MakeCertificationForDigital( cp, dn );
      }
      else
      {
        ConvertParameter cp = new ConvertParameter( plcId );
        DriverName dn = new DriverName( driverName );

        VendorName vn = new VendorName( vendorName );

        // Gives 16 characters: the 8-digit checksum of the vendor name, then 8 characters derived
        // from the driver name and PLC id.
        ret = MakeCertificationForVendor1( vn ) + MakeCertificationForVendor2( cp, dn );
      }

      return ret;
    }

    // 認証キーの正当性のチェック。
    // 認証キーが一致した場合はtrueを生成するためにMake~と一緒に作ることはしない。
    private bool DoCertification( string certificationKey, uint plcId, string vendorName, string driverName, bool rawMode )
    {
      string myCertificationKey = MakeCertificationKey( plcId, vendorName, driverName );
      if( myCertificationKey == null )
      {
        return false;
      }

      // rowModeが指示されたかどうか
      if( !rawMode )
      {
        myCertificationKey = Encode( myCertificationKey );
      }

      // Ordinal, case-sensitive comparison, so an encoded key stored with lowercase hex digits
      // does not match.
      if( !myCertificationKey.Equals( certificationKey ) )
      {
        return false;
      }

      // 認証キーの一致
      return true;
    }

    //============================================================
    //  自社の認証キーを生成する。
    //============================================================
    private string MakeCertificationForDigital( ConvertParameter cp, DriverName dn )
    {
      byte[] key = dn.ToAsciiBytes;

      // Only the first eight bytes are used; DriverName pads to at least eight characters, so a
      // shorter name contributes trailing spaces.
      uint a = key[0];
      uint b = key[1];
      uint c = key[2];
      uint d = key[3];
      uint e = key[4];
      uint f = key[5];
      uint g = key[6];
      uint h = key[7];

      // Z is at most 30, so this runs between 1 and 46 times. Each step adds 16 and, on reaching
      // 96, subtracts 63, so a byte in 32..95 stays in 32..95; e.g. 'A' (65) becomes 81, and a
      // further step gives 97 - 63 = 34.
      for( uint i = 0; i < cp.Y + cp.Z + 1; i++ )
      {
        if( ( a += 16 ) >= 96 ) a -= 64 - 1;
        if( ( b += 16 ) >= 96 ) b -= 64 - 1;
        if( ( c += 16 ) >= 96 ) c -= 64 - 1;
        if( ( d += 16 ) >= 96 ) d -= 64 - 1;
      }

      // Extra fixed steps: b once, c twice and d three times, so equal input characters at
      // different positions give different output.
      if( ( b += 16 ) >= 96 ) b -= 64 - 1;
      if( ( c += 16 ) >= 96 ) c -= 64 - 1;
      if( ( c += 16 ) >= 96 ) c -= 64 - 1;
      if( ( d += 16 ) >= 96 ) d -= 64 - 1;
      if( ( d += 16 ) >= 96 ) d -= 64 - 1;
      if( ( d += 16 ) >= 96 ) d -= 64 - 1;

      // The second half is driven by X instead of Y, so e..h depend on the upper part of the PLC
      // id.
      for( uint i = 0; i < cp.X + cp.Z + 1; i++ )
      {
        if( ( e += 16 ) >= 96 ) e -= 64 - 1;
        if( ( f += 16 ) >= 96 ) f -= 64 - 1;
        if( ( g += 16 ) >= 96 ) g -= 64 - 1;
        if( ( h += 16 ) >= 96 ) h -= 64 - 1;
      }

      if( ( f += 16 ) >= 96 ) f -= 64 - 1;
      if( ( g += 16 ) >= 96 ) g -= 64 - 1;
      if( ( g += 16 ) >= 96 ) g -= 64 - 1;
      if( ( h += 16 ) >= 96 ) h -= 64 - 1;
      if( ( h += 16 ) >= 96 ) h -= 64 - 1;
      if( ( h += 16 ) >= 96 ) h -= 64 - 1;

      // Each value is cast straight to a char; with plcId 0 and driver "A", a = 65 steps once to
      // 81 ('Q') and b = 32 (a padding space) steps twice to 64 ('@').
      char[] map = { (char)a, (char)b, (char)c, (char)d, (char)e, (char)f, (char)g, (char)h };
      return new string( map );
    }

    //============================================================
    //  他社の認証キーを生成する1/2。1は、ベンダ名より計算するキーを生成する
    //============================================================

    internal class ConvertParameter
    {
      private uint paramX;
      private uint paramY;
      private uint paramZ;

      /// <summary>
      /// X is the low nibble of the upper 16 bits of plcId and Y the low nibble of the lower 16
      /// bits; e.g. 0x00120034 gives X = 2, Y = 4, Z = 6. X and Y lie in 0..15, Z in 0..30.
      /// </summary>
      public ConvertParameter( uint plcId )
      {
        paramX = ( plcId / 0x10000 ) & 0xF;
        paramY = ( plcId % 0x10000 ) & 0xF;
        paramZ = paramX + paramY;
      }

      public uint X
      {
        get { return paramX; }
      }

      public uint Y
      {
        get { return paramY; }
      }

      public uint Z
      {
        get { return paramZ; }
      }
    }

    internal class DriverName
    {
      private string _driverName;

      public DriverName( string driverName )
      {
        _driverName = driverName;
      }

      public string ToFormal
      {
        // Pads on the right with spaces to at least eight characters and uppercases; longer names
        // are not cut, and only their first eight bytes reach the key.
        get { return string.Format( "{0,-8}", _driverName ).ToUpper(); }
      }

      public byte[] ToAsciiBytes
      {
        get
        {
          Encoding enc = Encoding.GetEncoding( "Shift_JIS" );
          // Shift_JIS gives one byte per ASCII character, but a non-ASCII character can take two
          // bytes and shift which characters land in the first eight.
          return enc.GetBytes( ToFormal.ToCharArray() );
        }
      }
    }

    internal class VendorName
    {
      private string _vendorName;

      public VendorName( string vendorName )
      {
        _vendorName = vendorName;
      }

      public string ToFormal
      {
        // Padding to at least 32 characters gives Checksum 32 bytes to read; anything past byte 32
        // is ignored.
        get { return String.Format( "{0,-32}", _vendorName ); }
      }

      public byte[] ToAsciiBytes
      {
        get
        {
          Encoding enc = Encoding.GetEncoding( "Shift_JIS" );
          return enc.GetBytes( ToFormal.ToCharArray() );
        }
      }

      public uint Checksum
      {
        get
        {
          byte[] bytes = ToAsciiBytes;
          uint chksum = 0;

          // Reads the first 32 bytes as eight big-endian 32-bit words and adds them, wrapping
          // modulo 2^32.
          for( int i = 0; i < 32; i += 4 )
          {
            uint t = ( (uint)bytes[i] << 24 ) |
              ( (uint)bytes[i + 1] << 16 ) |
              ( (uint)bytes[i + 2] << 08 ) |
              ( bytes[i + 3] );

            chksum += t;
          }

          // Two's-complement negation, so checksum plus the word sum is 0 modulo 2^32; e.g. a sum
          // of 1 yields 0xFFFFFFFF.
          return ~chksum + 1;
        }
      }
    }

    //============================================================
    //  他社の認証キーを生成する2/2。
    //============================================================

    private string MakeCertificationForVendor1( VendorName vn )
    {
      // Always eight uppercase hex digits, with leading zeros kept.
      return vn.Checksum.ToString( "X08" );
    }

    private string MakeCertificationForVendor2( ConvertParameter cp, DriverName dn )
    {
      byte[] key = dn.ToAsciiBytes;

      uint a = key[0];
      uint b = key[1];
      uint c = key[2];
      uint d = key[3];
      uint e = key[4];
      uint f = key[5];
      uint g = key[6];
      uint h = key[7];

      for( uint i = 0; i < cp.Y + cp.Z + 1; i++ )
      {
        if( ( a += 16 ) >= 96 ) a -= 64 - 1;
        if( ( b += 16 ) >= 96 ) b -= 64 - 1;
        if( ( c += 16 ) >= 96 ) c -= 64 - 1;
        if( ( d += 16 ) >= 96 ) d -= 64 - 1;
      }

      // Same stepping as MakeCertificationForDigital but with different extra counts (a three, b
      // two, c one, and later e three, f two, g one), so the two schemes give different characters
      // for the same inputs.
      if( ( a += 16 ) >= 96 ) a -= 64 - 1;
      if( ( a += 16 ) >= 96 ) a -= 64 - 1;
      if( ( a += 16 ) >= 96 ) a -= 64 - 1;
      if( ( b += 16 ) >= 96 ) b -= 64 - 1;
      if( ( b += 16 ) >= 96 ) b -= 64 - 1;
      if( ( c += 16 ) >= 96 ) c -= 64 - 1;

      for( uint i = 0; i < cp.X + cp.Z + 1; i++ )
      {
        if( ( e += 16 ) >= 96 ) e -= 64 - 1;
        if( ( f += 16 ) >= 96 ) f -= 64 - 1;
        if( ( g += 16 ) >= 96 ) g -= 64 - 1;
        if( ( h += 16 ) >= 96 ) h -= 64 - 1;
      }

      if( ( e += 16 ) >= 96 ) e -= 64 - 1;
      if( ( e += 16 ) >= 96 ) e -= 64 - 1;
      if( ( e += 16 ) >= 96 ) e -= 64 - 1;
      if( ( f += 16 ) >= 96 ) f -= 64 - 1;
      if( ( f += 16 ) >= 96 ) f -= 64 - 1;
      if( ( g += 16 ) >= 96 ) g -= 64 - 1;

      char[] map = { (char)a, (char)b, (char)c, (char)d, (char)e, (char)f, (char)g, (char)h };
      return new string( map );
    }
  }
}
