/*
 * Declares entry points of the native nmsssa library that hold numbers behind long handles, plus
 * TorraLorByte, which stores one byte through them. A holder gets its handle on construction,
 * reads and writes through it, and releases it in its finalizer; a handle of 0 means none. Beside
 * the native copy it keeps an XOR-masked shadow in m_value. Once any native call throws, m_bIsExc
 * stays set and all later reads and writes use only the shadow. The sp holders have no add or
 * subtract.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace TORRALOR
{
	public static class CTorraLorWrapper
	{
		/// <summary>
		/// All entries use cdecl. ctsvar and ctsvarsp return the handle that every other entry
		/// takes, and rlsvar and rlsvarsp are the calls the finalizer makes on it.
		/// </summary>
		[DllImport ("nmsssa", EntryPoint="ctsvar", CallingConvention = CallingConvention.Cdecl)]
		public static extern long ctsvar(int type);
		[DllImport ("nmsssa", EntryPoint="setnvl", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool setnvl(long hHandle, long value);
		[DllImport ("nmsssa", EntryPoint="getnvl", CallingConvention = CallingConvention.Cdecl)]
		public static extern long getnvl(long hHandle);
		[DllImport ("nmsssa", EntryPoint="nvlad", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool nvlad(long hHandle, long value);
		[DllImport ("nmsssa", EntryPoint="nvlsu", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool nvlsu(long hHandle, long value);
		
		[DllImport ("nmsssa", EntryPoint="setfvl", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool setfvl(long hHandle, float value);
		[DllImport ("nmsssa", EntryPoint="getfvl", CallingConvention = CallingConvention.Cdecl)]
		public static extern float getfvl(long hHandle);
		[DllImport ("nmsssa", EntryPoint="fvlad", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool fvlad(long hHandle, float value);
		[DllImport ("nmsssa", EntryPoint="fvlsu", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool fvlsu(long hHandle, float value);
		
		[DllImport ("nmsssa", EntryPoint="setdvl", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool setdvl(long hHandle, double value);
		[DllImport ("nmsssa", EntryPoint="getdvl", CallingConvention = CallingConvention.Cdecl)]
		public static extern double getdvl(long hHandle);
		[DllImport ("nmsssa", EntryPoint="dvlad", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool dvlad(long hHandle, double value);
		[DllImport ("nmsssa", EntryPoint="dvlsu", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool dvlsu(long hHandle, double value);
		
		[DllImport ("nmsssa", EntryPoint="rlsvar", CallingConvention = CallingConvention.Cdecl)]
		public static extern void rlsvar(long hHandle);
		
		[DllImport ("nmsssa", EntryPoint="ctsvarsp", CallingConvention = CallingConvention.Cdecl)]
		public static extern long ctsvarsp(int type);
		[DllImport ("nmsssa", EntryPoint="setnvlsp", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool setnvlsp(long hHandle, long value);
		[DllImport ("nmsssa", EntryPoint="getnvlsp", CallingConvention = CallingConvention.Cdecl)]
		public static extern long getnvlsp(long hHandle);
		[DllImport ("nmsssa", EntryPoint="setfvlsp", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool setfvlsp(long hHandle, float value);
		[DllImport ("nmsssa", EntryPoint="getfvlsp", CallingConvention = CallingConvention.Cdecl)]
		public static extern float getfvlsp(long hHandle);
		[DllImport ("nmsssa", EntryPoint="setdvlsp", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool setdvlsp(long hHandle, double value);
		[DllImport ("nmsssa", EntryPoint="getdvlsp", CallingConvention = CallingConvention.Cdecl)]
		public static extern double getdvlsp(long hHandle);
		[DllImport ("nmsssa", EntryPoint="rlsvarsp", CallingConvention = CallingConvention.Cdecl)]
		public static extern void rlsvarsp(long hHandle);
		
		/// <summary>
		/// XOR with the same constant undoes itself: getXorValue(getXorValue(x)) == x for any x, so
		/// this one function both masks and unmasks.
		/// </summary>
		public static long getXorValue(long value)
		{
			return value ^ 2154768063195136021L;
		}

		// Secure-variable data type the TorraLor* holders create their handle with; the values are those of NM_SECUREVAR_TYPE.
		public enum E_NMSS_SV_DATA_TYPE { NMSS_SV_SHORT = (int)NM_SECUREVAR_TYPE.S_SHORT, NMSS_SV_INT = (int)NM_SECUREVAR_TYPE.S_INT, NMSS_SV_LONG = (int)NM_SECUREVAR_TYPE.S_LONG, NMSS_SV_FLOAT = (int)NM_SECUREVAR_TYPE.S_FLOAT, NMSS_SV_DOUBLE = (int)NM_SECUREVAR_TYPE.S_DOUBLE }
		/// <summary>
		/// These overloads cast the enum to the int that the native entry expects.
		/// </summary>
		public static long ctsvar(E_NMSS_SV_DATA_TYPE type) { return ctsvar((int)type); }
		public static long ctsvarsp(E_NMSS_SV_DATA_TYPE type) { return ctsvarsp((int)type); }
	}
	
	public class TorraLorByte
	{
		/// <summary>
		/// 0 means there is no native handle, because creation threw or the finalizer has released
		/// it.
		/// </summary>
		private long m_handle = 0;
		
		/// <summary>
		/// Masked and cut to its low byte. Because XOR works bit by bit, unmasking and casting back
		/// to byte still recovers the stored byte.
		/// </summary>
		private byte m_value = 0;
		private bool m_bIsSp = false;
		/// <summary>
		/// Set on the first exception from a native call and never cleared.
		/// </summary>
		private bool m_bIsExc = false;
		
		public TorraLorByte()
		{
			create(false);
		}
		public TorraLorByte(bool bIsSp)
		{
			create(bIsSp);
		}
		
		private void create(bool bIsSp)
		{
			m_bIsSp = bIsSp;
			try
			{
				// Type code 1 is passed as a raw int rather than through E_NMSS_SV_DATA_TYPE.
				m_handle = m_bIsSp ? CTorraLorWrapper.ctsvarsp(1) : CTorraLorWrapper.ctsvar(1);
			}
			catch (Exception e)
			{
				m_bIsExc = true;
				m_handle = 0;
			}
		}
		
		~TorraLorByte()
		{
			// Exceptions from the release call are swallowed so the finalizer never throws.
			if (m_handle != 0)
			{
				try
				{
					if (m_bIsSp)
						CTorraLorWrapper.rlsvarsp(m_handle);
					else
						CTorraLorWrapper.rlsvar(m_handle);
				}
				catch (Exception e) {}
				m_handle = 0;
			}
		}
		
		public byte get()
		{
			if (m_handle == 0 || m_bIsExc)
			{
				// Unmasks the shadow, e.g. after set(200) this returns 200.
				return (byte)CTorraLorWrapper.getXorValue(m_value);
			}
			
			try
			{
				// With a working handle the native value is returned and the shadow is ignored;
				// the long is cut to its low byte.
				return m_bIsSp ? (byte)CTorraLorWrapper.getnvlsp(m_handle) : (byte)CTorraLorWrapper.getnvl(m_handle);
			}
			catch (Exception e)
			{
                m_bIsExc = true;
                return (byte)CTorraLorWrapper.getXorValue(m_value);
			}
		}
		
		public bool set(byte value)
		{
			// The shadow is updated before the native write, so it stays current even if that
			// write throws.
			m_value = (byte)CTorraLorWrapper.getXorValue(value);
			if (m_handle == 0 || m_bIsExc)
			{
				// With no usable handle only the shadow is written, and the call still reports
				// success.
				return true;
			}
			
			try
			{
				return m_bIsSp ? CTorraLorWrapper.setnvlsp(m_handle, value) : CTorraLorWrapper.setnvl(m_handle, value);
			}
			catch (Exception e)
			{
                m_bIsExc = true;
                return true;
			}
		}
		
		public bool add(byte value)
		{
			// Sp holders return false and change nothing, not even the shadow.
			if (m_bIsSp)
			{
				return false;
			}
			
			// The arithmetic wraps modulo 256 because the cast keeps only the low byte: with 250
			// stored, add(10) leaves 4 in the shadow.
			m_value = (byte)CTorraLorWrapper.getXorValue(CTorraLorWrapper.getXorValue(m_value) + value);
			if (m_handle == 0 || m_bIsExc)
			{
				return true;
			}
			
			try
			{
				// The native call's own result is returned as is.
				return CTorraLorWrapper.nvlad(m_handle, value);
			}
			catch (Exception e)
			{
                m_bIsExc = true;
                return true;
			}
		}
		
		public bool sub(byte value)
		{
			if (m_bIsSp)
			{
				return false;
			}
			
			// It wraps the same way in the other direction: with 3 stored, sub(5) leaves 254.
			m_value = (byte)CTorraLorWrapper.getXorValue(CTorraLorWrapper.getXorValue(m_value) - value);
			if (m_handle == 0 || m_bIsExc)
			{
				return true;
			}
			
			try
			{
				return CTorraLorWrapper.nvlsu(m_handle, value);
			}
			catch (Exception e)
			{
                m_bIsExc = true;
                return true;
			}
		}
	}
}
