/*
 * Holds one record as numbered text columns split at commas. Column i is stored under integer key
 * i, so the keys always run from 0 to the count minus one. SetRecord replaces the columns and
 * AddRecord appends after them.
 */
using System;
using System.Collections;

namespace EditDriver
{
	// レコードを扱うクラス
	public class CsvRecord
	{
		protected Hashtable		m_ht;

		public CsvRecord()
		{
			m_ht = new Hashtable();
			m_ht.Clear();
		}

		public CsvRecord(string strRecord)
		{
			m_ht = new Hashtable();
			SetRecord(strRecord);
		}

		public int SetRecord(string strRecord)
		{
			m_ht.Clear();
			return AddRecord( strRecord );
		}

		/// <summary>
		/// Commas inside single or double quotes don't split, and each quote kind is literal inside
		/// the other. Quotes stay in the text, and inner fields are trimmed but the last is not.
		/// For example "a, 'b,c' ,d" gives "a", "'b,c'" and "d", and an empty string still adds one
		/// empty column.
		/// </summary>
		public int AddRecord(string strRecord)
		{
			// カンマ単位に分解
			int		i;
			bool	dblQuart,sglQuart;
			int		n = strRecord.Length;
			dblQuart = false;
			sglQuart = false;
			int iA = 0;

			int iCol = m_ht.Count;
			for( i=0;i<n;i++ )
			{
				if( strRecord[i]=='"' )
				{
					if(!sglQuart)
					{
						dblQuart = dblQuart ? false : true;
					}
				}
				else if( strRecord[i]=='\'' )
				{
					if(!dblQuart)
					{
						sglQuart = sglQuart ? false : true;
					}
				}
				else if( !dblQuart && !sglQuart && strRecord[i]==',' )
				{
					m_ht[iCol] = strRecord.Substring(iA,i-iA);
					m_ht[iCol] = ((string)m_ht[iCol]).Trim();
					iA = i+1;
					iCol++;
				}
			} 
			m_ht[iCol] = strRecord.Substring(iA);

			return m_ht.Count;
		}

		public int GetCols()
		{
			return m_ht.Count;
		}
		/// <summary>
		/// Returns null for an index with no column, as Hashtable does for a missing key.
		/// </summary>
		public virtual string this[int iCol]
		{
			get
			{
				return (string)m_ht[iCol];
			}
		}
		public virtual string[] Cols
		{
			get
			{
				string[] strArray = new string[m_ht.Count];
				for( int i = 0; i < m_ht.Count; i++ )
				{
					strArray[i] = (string)m_ht[i];
				}
				return strArray;

			}
		}
	};	// End of class CsvRecord
}	// End of namespace
