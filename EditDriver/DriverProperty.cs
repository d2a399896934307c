/*
 * Keeps a process-wide registry of loaded drivers keyed by numeric ID. For each distinct driver
 * file name it builds one dynamic module of P/Invoke declarations, and the per-ID DriverAPIs
 * wrappers call that module through reflection. CreateDriver must succeed for an ID before the
 * indexer, DriverAPIs, NewGUI or InQuiry act on it; until then they return null, do nothing or
 * return UInt32.MaxValue. Property reads first try the names handled in this class, then fall
 * through to the driver, and PropertyConvert turns the result into a typed value; writes always
 * reach the driver as text. ReleaseDriver unregisters an ID but leaves its module cached for
 * reuse.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverProperty: IDriverProperty
	{
		/// <summary>
		/// Maps the lowercased driver file name to its ModuleBuilder. The table is static, so every
		/// instance shares it, and an entry is removed only when its Build returns false.
		/// </summary>
		protected static Hashtable m_htModule;
		/// <summary>
		/// Maps DriverID to its IDriverAPIs wrapper. An entry exists only after the driver's
		/// CreateDriver returned 0, and ReleaseDriver removes it.
		/// </summary>
		protected static Hashtable m_htDriverAPIs;

		public DriverProperty() : base()
		{
			// The first instance creates the tables and later instances reuse them, so
			// registrations outlive the instance that made them.
			if( m_htModule == null ) m_htModule = new Hashtable();
			if( m_htDriverAPIs == null ) m_htDriverAPIs = new Hashtable();
		}

		public virtual object this[uint DriverID, string strKey]
		{
			get{
				if( !IsDriverAPIs( DriverID ) ) return null;

				object o = null;
				// The switch matches the lowered key, so it ignores case, but the driver lookup
				// and PropertyConvert below receive strKey as given.
				string strLowKey = strKey.ToLower( CultureInfo.InvariantCulture );
				switch( strLowKey )
				{	// inside key
					case "[driver,summary]":
					case "[node,summary]":
					case "[sio,summary]":
					case "[lan,summary]":
					case "[gmu,summary]":
					// Summary keys return whatever GetPropertySummary yields, null included, and
					// never reach the driver; the hook receives the lowered key.
					case "[usb,summary]":	return GetPropertySummary(DriverID, strLowKey );

					// For name and makername, a null from the overridable getter, which is what
					// the base versions here return, falls through to the driver with the original
					// key.
					case "name":			o = GetPropertyName( DriverID );				break;
					case "makername":		o = GetPropertyMakerName( DriverID );			break;
				}
				if( o != null ) return o;

				// driver library local key
				o = this.DriverAPIs(DriverID)[strKey];
				// A missing value and a failed read in the driver wrapper both arrive here as
				// null.
				if( o == null ) return null;

				// Conversion exceptions are not caught here and reach the caller, for example a
				// FormatException from non-numeric text or an OverflowException from a value too
				// large.
				return PropertyConvert( true, strKey, o );
			}
			set{
				// Writes to an unregistered ID are dropped without any error.
				if( !IsDriverAPIs( DriverID ) ) return;
				// PropertyConvert turns null into an empty string and any other value into its
				// ToString text before the driver sees it.
				this.DriverAPIs(DriverID)[strKey] = PropertyConvert( false, strKey, value );
			}
		}
		/// <summary>
		/// Overridable hook. The base version yields null, so summary keys read as null unless a
		/// subclass supplies them.
		/// </summary>
		public virtual object GetPropertySummary( uint DriverID, string strKey )
		{
			return null;
		}
		/// <summary>
		/// Hook for the name key; returning null lets the read fall through to the driver.
		/// </summary>
		public virtual object GetPropertyName( uint DriverID )
		{
			return null;
		}
		public virtual object GetPropertyMakerName( uint DriverID )
		{
			return null;
		}
		/// <summary>
		/// On a read, a few exact keys are parsed as base-10 numbers. For example, "8" under
		/// deviceitemsize becomes byte 8, while "300" overflows a byte and throws. These
		/// comparisons are case-sensitive, unlike the switch in the indexer.
		/// </summary>
		public virtual object PropertyConvert( bool bGet, string strKey, object o )
		{
			object oRetobj = null;

			if( bGet ) 
			{
				if( o == null ) return null;
				// Keys containing @bool@ go through Convert.ToBoolean, which accepts only True or
				// False in any letter case; every key not listed here keeps the driver's string.
				if( strKey == "id" ) oRetobj = Convert.ToUInt32( o.ToString(), 10);
				else if( strKey == "stringmode" ) oRetobj = Convert.ToByte( o.ToString(), 10);
				else if( strKey == "deviceitemsize" ) oRetobj = Convert.ToByte( o.ToString(), 10);
				else if( strKey == "systemdeviceinfo" ) oRetobj = Convert.ToByte( o.ToString(), 10);
				else if( strKey == "[node],"+"model" ) oRetobj = Convert.ToUInt16( o.ToString(), 10);
				else if( strKey.IndexOf("@bool@") >= 0 )	oRetobj = Convert.ToBoolean( o.ToString() );
				else return o;	// string type
			}
			else
			{
				// On a write the key is ignored and every value becomes text.
				if( o == null ) return "";
				return o.ToString();
			}
			return oRetobj;
		}
		/// <summary>
		/// Returns UInt32.MaxValue when the ID is already registered or Build returns false;
		/// otherwise it returns the driver's own CreateDriver code. Only a code of 0 registers the
		/// ID.
		/// </summary>
		public virtual uint CreateDriver(uint DriverID, string DriverName)
		{
			if( m_htDriverAPIs.Contains( DriverID ) ) return UInt32.MaxValue;
			// The lowered name serves only as the cache key, so names that differ only in case
			// share one module.
			string strLow = DriverName.ToLower( CultureInfo.InvariantCulture );

			if( !m_htModule.Contains(strLow) )
			{
				// Indexes found in the lowered copy also apply to DriverName, because invariant
				// lowercasing maps each character to exactly one character.
				int nfind = strLow.LastIndexOf(".");
				// the module keeps the path's own case (a file system may tell cases apart)
				string strModuleFile = (nfind != -1 ) ? DriverName.Substring( 0, nfind - 3 ) : DriverName;
				// Traced: for drv\abcxyz.dll the dot sits at index 10, so Substring(0, 7) keeps
				// drv\abc. The module name becomes abc and the file becomes drv\abc.w32. A name
				// without a dot keeps all of its text and just gains .w32, and a dot at an index
				// below 3 makes Substring throw.
				nfind = strModuleFile.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
				// The part after the last separator is used only to name the assembly and the
				// module.
				string strModuleName = ( nfind != -1 ) ? strModuleFile.Substring( nfind + 1) : strModuleFile;
				strModuleFile += ".w32";

				AssemblyName nameAssy = new AssemblyName();
				nameAssy.Name = strModuleName + "_ASM";
				AssemblyBuilder assy;
				// The dynamic assembly is run-only and lives in the current application domain, so
				// nothing is written to disk.
				assy = System.Threading.Thread.GetDomain().DefineDynamicAssembly( nameAssy, AssemblyBuilderAccess.Run);
				// The module is cached before Build so that Build can fill it; if Build returns
				// false, the entry is removed again and the next call retries.
				m_htModule[strLow] = assy.DefineDynamicModule( strModuleName + "_MOD");
				// build
				if( !Build( (ModuleBuilder)(m_htModule[strLow]), strModuleFile ) )
				{
					m_htModule.Remove( strLow );
					return UInt32.MaxValue;
				}
			}

			// Each registration gets its own wrapper, and with it its own driver handle, even when
			// several IDs share one module. Subclasses can change the wrapper type through
			// NewDriverAPIsHelper.
			IDriverAPIs oDrv = NewDriverAPIsHelper();
			// This is the first call into the library file, so a missing or mismatched library
			// fails here, wrapped in the TargetInvocationException that MethodInfo.Invoke raises,
			// rather than in Build.
			uint nret = oDrv.CreateDriver( (ModuleBuilder)(m_htModule[strLow]) );

			// On a non-zero code the wrapper is discarded, but the module stays cached.
			if( nret == 0U ) m_htDriverAPIs[DriverID] = oDrv;

			return nret;
		}
		protected virtual IDriverAPIs NewDriverAPIsHelper()
		{
			return new DriverAPIs();
		}
		/// <summary>
		/// The driver's own release code is discarded, so any registered ID gets 0 back.
		/// </summary>
		public virtual uint ReleaseDriver(uint DriverID)
		{
			if( !m_htDriverAPIs.Contains( DriverID ) ) return UInt32.MaxValue;

			((IDriverAPIs)m_htDriverAPIs[DriverID]).ReleaseDriver();
			// Once the entry is removed, DriverAPIs and IsDriverAPIs treat the ID as unknown, and
			// CreateDriver may register it again using the cached module.
			m_htDriverAPIs[DriverID] = null;
			m_htDriverAPIs.Remove( DriverID );
			return 0U;
		}
		public virtual IDriverAPIs DriverAPIs(uint DriverID)
		{
			// Returns null for an unregistered ID, so callers must check the result.
			if( !m_htDriverAPIs.Contains( DriverID ) ) return null;
			return ( IDriverAPIs) m_htDriverAPIs[DriverID];
		}
		public virtual bool IsDriverAPIs(uint DriverID)
		{
			return m_htDriverAPIs.Contains( DriverID );
		}
		/// <summary>
		/// Returns null for a group outside 1 to 1023 or one that isn't decimal. For example, "5"
		/// gives a control, while "0", "1024" or "abc" give null. A null Group converts to 0 and so
		/// also gives null.
		/// </summary>
		public virtual IDriverControl NewGUI(uint DriverID, string Group)
		{
			DriverControl oDrv = null;
			uint nGroup = 0U;
			// The hosts name the bit and word groups (Def); the controls take their decimal group bits.
			Group = Group == Def.EDIT_GP_GUIBITDEVICE ? "1" : Group == Def.EDIT_GP_GUIWORDDEVICE ? "2" : Group;
			try
			{
				nGroup = Convert.ToUInt32( Group );
				if( nGroup == 0U || nGroup > 1023U ) return null;
				oDrv = new DeviceControl();
			}
			catch( Exception )
			{
				return null;
			}

			if( oDrv != null )
			{
				// The control is still created for an unregistered DriverID, and its DriverAPIs is
				// then null.
				oDrv.DriverAPIs = this.DriverAPIs( DriverID );
				// The control receives the mapped text, so a Def bit group arrives as "1" and not
				// as the host's name.
				oDrv.Group      = Group;
			}
			return oDrv;
		}
		public virtual uint InQuiry( uint DriverID, string Key )
		{
			// Uses the same UInt32.MaxValue convention as ReleaseDriver for unknown IDs; otherwise
			// it returns the driver's code.
			if( !m_htDriverAPIs.Contains( DriverID ) ) return UInt32.MaxValue;
			return ((IDriverAPIs)m_htDriverAPIs[DriverID]).InQuiry( Key );
		}
		// Building
		protected virtual bool Build( ModuleBuilder mod, string DllFileName )
		{
			// Each declaration below uses cdecl, Unicode strings and a uint return. Its name and
			// parameter list must match what DriverAPIs looks up with GetMethod and passes through
			// Invoke. Only the library path is recorded here; the file is not opened.
			MethodBuilder mb;

			#region CreateDriver
			// CreateDriver is the only entry point that takes no handle. Its single pointer
			// receives the handle, which every other entry point takes as its first uint.
			mb = mod.DefinePInvokeMethod("CreateDriver", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(IntPtr) }, CallingConvention.Cdecl, CharSet.Unicode);
			// PreserveSig keeps the uint return as the raw driver code instead of turning it into
			// an exception.
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region ReleaseDriver
			mb = mod.DefinePInvokeMethod("ReleaseDriver", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint) }, CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region EnumPropertyCount
			// The two IntPtr arguments are addresses of outputs that the caller pins: the count
			// and the maximum key length, which DriverAPIs uses to size later buffers.
			mb = mod.DefinePInvokeMethod("EnumPropertyCount",	DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(string), typeof(IntPtr)/* count */, typeof(IntPtr)/* max length*/},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region EnumProperty
			// With CharSet.Unicode the StringBuilder is passed as a writable wide-character buffer
			// with a capacity set by the caller, and the ushort that follows carries that
			// capacity.
			mb = mod.DefinePInvokeMethod("EnumProperty",	DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(string), typeof(uint)/* index */, typeof(StringBuilder), typeof(ushort)},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region GetDefaultProperty
			mb = mod.DefinePInvokeMethod("GetDefaultProperty",	DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(string), typeof(StringBuilder), typeof(ushort)},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region EnumConnectTypeCount
			// Same shape as EnumPropertyCount but without the group; DriverAPIs reads the maximum
			// here through a 16-bit location.
			mb = mod.DefinePInvokeMethod("EnumConnectTypeCount", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(IntPtr)/* count */, typeof(IntPtr)/* max length */},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region EnumConnectType
			mb = mod.DefinePInvokeMethod("EnumConnectType", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(uint)/* index */, typeof(StringBuilder), typeof(ushort), typeof(IntPtr)},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region StringToDeviceItem
			// The two bool flags use the default P/Invoke bool marshaling, a 4-byte Win32 BOOL.
			mb = mod.DefinePInvokeMethod("StringToDeviceItem", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(string), typeof(IntPtr), typeof(ushort), typeof(bool)/*is bit*/, typeof(bool)/*float extend*/},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region DeviceItemToString
			mb = mod.DefinePInvokeMethod("DeviceItemToString", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(IntPtr), typeof(StringBuilder), typeof(ushort), typeof(bool)/*is bit*/},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region IsSystemDeviceItem_UINT32
			// Entries ending in _UINT32 return a code that DriverAPIs maps to a bool, with 0
			// meaning true.
			mb = mod.DefinePInvokeMethod("IsSystemDeviceItem_UINT32", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(IntPtr)/*unit32*/},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region GetDeviceItemFromOffset
			// The offset is a signed int, so negative offsets pass through unchanged.
			mb = mod.DefinePInvokeMethod("GetDeviceItemFromOffset", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(IntPtr), typeof(int)/*offset*/,
							 typeof(IntPtr)/*dest item*/, typeof(uint)	/*size*/, typeof(byte)/*access size*/},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region GetFirstAddress
			mb = mod.DefinePInvokeMethod("GetFirstAddress", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(IntPtr), 
							 typeof(IntPtr)	/*dest type*/, typeof(byte)/*access size*/},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region GetLastAddress
			mb = mod.DefinePInvokeMethod("GetLastAddress", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(IntPtr), 
							 typeof(IntPtr)	/*dest type*/, typeof(byte)/*access size*/},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region IsSameDeviceType_UINT32
			mb = mod.DefinePInvokeMethod("IsSameDeviceType_UINT32", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(IntPtr)/*unit32*/, typeof(IntPtr)/*unit32*/},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());	
			#endregion
			#region CompareDeviceItem
			// The offset pointer addresses a 64-bit long on the managed side.
			mb = mod.DefinePInvokeMethod("CompareDeviceItem", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(IntPtr), typeof(IntPtr)/*unit32*/, typeof(IntPtr)/*offset*/,
							 typeof(byte)/*access size*/ },
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());	
			#endregion
			#region GetDeviceItemArray
			// The byte count of the output array is declared as a uint, so it can exceed the
			// 16-bit sizes used for single items.
			mb = mod.DefinePInvokeMethod("GetDeviceItemArray", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(IntPtr), typeof(uint)/*count*/, typeof(IntPtr)/*unit32*/,
							 typeof(uint)/*size*/, 	typeof(ushort)/*interval*/, typeof(byte)/*access size*/ },
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region GetDeviceItemArraySize
			mb = mod.DefinePInvokeMethod("GetDeviceItemArraySize", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(uint), typeof(uint)/*unit32*/, typeof(uint)/*unit32*/,
							 typeof(ushort)/*interval*/, typeof(byte)/*access size*/ },
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region GetDeviceMapHeader
			// Pairs with GetDeviceMapHeaderSize below: DriverAPIs asks for the two lengths first,
			// then passes buffers one character larger, with those capacities.
			mb = mod.DefinePInvokeMethod("GetDeviceMapHeader", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(IntPtr),
							 typeof(StringBuilder),	typeof(ushort)/* first size*/,
							 typeof(StringBuilder),	typeof(ushort)/* second size*/,
							typeof(IntPtr)/*rows*/,
							typeof(byte)/*access size*/, typeof(byte)/*head*/ },
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region GetDeviceBitMap
			// Writes one 64-bit entry per line at the given address and the line text into the
			// StringBuilder; DriverAPIs always sends the final copy byte as 0.
			mb = mod.DefinePInvokeMethod("GetDeviceBitMap", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(IntPtr),typeof(uint), typeof(uint)/*count*/, typeof(IntPtr),
							 typeof(StringBuilder),	typeof(ushort)/* size*/, 
							typeof(byte)/*access size*/, typeof(byte)/*copy*/ },
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region DeviceMapToDeviceItem
			// The final head byte of this entry, of DeviceItemToDeviceMap and of
			// GetDeviceMapHeaderSize is always sent as 0 by DriverAPIs.
			mb = mod.DefinePInvokeMethod("DeviceMapToDeviceItem", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(IntPtr),typeof(uint), typeof(uint)/*row*/,
							 typeof(IntPtr),	typeof(ushort)/* size*/, 
							typeof(byte)/*access size*/, typeof(byte)/*head*/ },
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region DeviceItemToDeviceMap
			mb = mod.DefinePInvokeMethod("DeviceItemToDeviceMap", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(IntPtr),typeof(IntPtr), typeof(IntPtr)/*row*/,
							typeof(byte)/*access size*/, typeof(byte)/*head*/ },
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region GetDeviceMapHeaderSize
			mb = mod.DefinePInvokeMethod("GetDeviceMapHeaderSize", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(IntPtr), typeof(IntPtr),
							 typeof(IntPtr)/*column size*/,
							typeof(byte)/*access size*/, typeof(byte)/*head*/ },
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region GetProperty
			// GetProperty takes its capacity as a uint, unlike the ushort capacities of the
			// enumeration entries.
			mb = mod.DefinePInvokeMethod("GetProperty", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(string),typeof(StringBuilder), typeof(uint)},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region SetProperty
			// SetProperty passes both key and value as wide strings and has no output buffer.
			mb = mod.DefinePInvokeMethod("SetProperty", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(string), typeof(string)},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region GetPropertySize
			// The single IntPtr is the address of a 16-bit size that the caller pins.
			mb = mod.DefinePInvokeMethod("GetPropertySize", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(string),typeof(IntPtr)},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region GetDefaultAddress
			mb = mod.DefinePInvokeMethod("GetDefaultAddress", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(ushort), typeof(byte)/*type*/, typeof(IntPtr)/*device item*/, typeof(ushort)/*length*/},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			#region InQuiry
			mb = mod.DefinePInvokeMethod("InQuiry", DllFileName,
				MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.PinvokeImpl,
				CallingConventions.Standard,
				typeof(uint),// return type
				new Type[] { typeof(uint), typeof(string)/*first line key string*/},
				CallingConvention.Cdecl, CharSet.Unicode);
			mb.SetImplementationFlags(MethodImplAttributes.PreserveSig | mb.GetMethodImplementationFlags());
			#endregion
			// Completes the module's global methods so they can be found and invoked. A second
			// call on the same module would throw, which is why the cache runs Build only once per
			// module.
			mod.CreateGlobalFunctions();
			// Reaching this point always returns true; a failure in a definition call surfaces as
			// an exception instead.
			return true;
		}
	}
}
